using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DestroyAfter2Seconds());
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Removes this object two seconds after it starts.
    /// </summary>
    IEnumerator DestroyAfter2Seconds() {
        yield return new WaitForSeconds(2f);
        Destroy(this.gameObject);
    }
}

using UnityEngine;

/// <summary>
/// Destroys whatever enters this object's trigger, with no tag or layer check.
/// </summary>
public class GarbageCollection : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        Destroy(col.gameObject);
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;
public class ToWin : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Only the object tagged "Player" triggers the load. Other collisions are ignored.
        if (col.gameObject.tag == "Player")
        {
            Debug.Log("Loading Next Level");
            // The scene name must match a scene in the build settings exactly.
            SceneManager.LoadScene("winscreen");
        }
    }

}

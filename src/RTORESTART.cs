using UnityEngine;
using UnityEngine.SceneManagement;


public class rtorestart : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if( Input.GetKey( KeyCode.R )){
          // Loads build index 0, the first scene in the build settings.
          SceneManager.LoadScene(0);
        }
    }
}

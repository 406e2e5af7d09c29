/*
 * Loads the scene at build index 1 when Startgame is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour
{
    public void Startgame ()
    {
        SceneManager.LoadScene(1);
    }
}

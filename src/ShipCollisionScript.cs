using UnityEngine;

/// <summary>
/// Passes the ship's hits on to the game manager by the tag of what hit it.
/// </summary>
public class ShipCollisionScript : MonoBehaviour
{
    public GameObject gameManager;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Wave")
        {
            gameManager.GetComponent<GameManagerScript>().TakeDamageFromWaves();
        }
        else if (col.gameObject.tag == "Bubble")
        {
            gameManager.GetComponent<GameManagerScript>().TakeDamageFromBubbles();
            Destroy(col.gameObject);
        }
        else if (col.gameObject.tag == "BashFish")
        {
            gameManager.GetComponent<GameManagerScript>().TakeDamageFromBashFish();
            Destroy(col.gameObject);
        }
    }
}

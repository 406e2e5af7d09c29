using UnityEngine;

/// <summary>
/// Flies along its own up axis, which FireHarpoon turns toward the pointer, and hurts the kraken it hits.
/// </summary>
public class HarpoonScript : MonoBehaviour
{
    public float HarpoonSpeed = 10.0f;
    private GameObject gameManager;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager");
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.up * Time.deltaTime * HarpoonSpeed);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Kraken")
        {
            gameManager.GetComponent<GameManagerScript>().KrakenTakeDamageFromHarpoon();
            Destroy(this.gameObject);
        }
    }
}

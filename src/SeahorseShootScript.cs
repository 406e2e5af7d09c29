using UnityEngine;

public class SeahorseShootScript : MonoBehaviour
{
    public GameObject AggressiveBubblePrefab;
    public float SpawnBubbleEveryThisSeconds = 2.0f;
    // Start is called before the first frame update
    void Start()
    {
        // Fires first after 1 second, then every SpawnBubbleEveryThisSeconds. The interval is read
        // once here, so later changes to the field have no effect.
        InvokeRepeating("ShootAtPlayer", 1.0f, SpawnBubbleEveryThisSeconds);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void ShootAtPlayer()
    {
        Debug.Log("Should Spawn Bubble");
        // Spawns at the seahorse's own position with no rotation.
        Instantiate(AggressiveBubblePrefab, gameObject.transform.position , Quaternion.identity);
    }
}

using UnityEngine;

public class FireLaser : MonoBehaviour
{
    public GameObject laserPrefab;

    private Transform laserSpawn;


    // Start is called before the first frame update
    void Start()
    {
        // Only finds a direct child named "laserSpawn".
        laserSpawn = transform.Find("laserSpawn");
    }

    // Update is called once per frame
    void Update()
    {
        CheckInput();
    }

    void CheckInput()
    {
        // GetKeyDown fires once per press, so holding Space gives one laser.
        if (Input.GetKeyDown(KeyCode.Space)) {
            Fire();
        }
    }

    void Fire()
    {
        Instantiate(laserPrefab, laserSpawn.position, laserSpawn.rotation);
    }
}

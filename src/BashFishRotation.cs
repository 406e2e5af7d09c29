/*
 * Turns this object once, on spawn, to face the object named "Player"; it does not turn again
 * afterward.
 */
using UnityEngine;

public class BashFishRotation : MonoBehaviour
{
    private Vector3 direction;
    private Vector3 MousePosition;

    private GameObject player;

    void Start()
    {
        player = GameObject.Find("Player");

        direction = player.transform.position - this.gameObject.transform.position;
        direction.Normalize();
        // Atan2 gives the direction's angle; the extra 90 degrees offsets it, so a player straight
        // above (0,1) gives 180.
        Quaternion rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 90);
        this.gameObject.transform.rotation = rotation;
    }
    void Update()
    {
    }
}

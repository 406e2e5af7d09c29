/*
 * Fires harpoon prefabs toward the mouse while the left button is held, with a cooldown counted in
 * frames. Firing sets cooldown to 0. From the next frame, a reload adds one per frame until
 * cooldownMax lets the player fire again.
 */
using UnityEngine;

public class FireHarpoon : MonoBehaviour
{
    public GameObject Harpoon;
    private GameObject HarpoonSpawn;
    private bool readyToReload;
    private Vector3 MousePosition;
    private int cooldown = 60;
    public int cooldownMax = 30;
    private bool CanFire;

    // Start is called before the first frame update
    void Start()
    {
        HarpoonSpawn = GameObject.Find("HarpoonSpawn");
        readyToReload = false;
        CanFire = true;
    }

    // Update is called once per frame
    void Update()
    {
        MousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        CheckIfCanFire();
        CheckInput();
        if (readyToReload)
        {
            ReloadHarpoon();
        }
    }

    void CheckInput()
    {
        if (Input.GetMouseButton(0) && CanFire) {
            Vector2 direction = MousePosition - gameObject.transform.position;
            direction.Normalize();
            // Atan2 gives the angle from the x axis, and subtracting 90 turns the prefab's up axis
            // toward the cursor.
            Quaternion rotationQuat = Quaternion.Euler(0,0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90);
            Instantiate(Harpoon, HarpoonSpawn.transform.position, rotationQuat);
            CanFire = false;
            cooldown = 0;
        }
    }

    void CheckIfCanFire()
    {
        // This check runs before input, so the reload starts the frame after a shot. With
        // cooldownMax 30, a shot in frame F allows the next one in frame F+31.
        if (cooldown == 0)
        {
            readyToReload = true;
        }
    }

    void ReloadHarpoon()
    {
        cooldown += 1;
        if (cooldown >= cooldownMax)
        {
            readyToReload = false;
            CanFire = true;
        }
    }
}

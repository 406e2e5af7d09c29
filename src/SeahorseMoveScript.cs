using UnityEngine;

public class SeahorseMoveScript : MonoBehaviour
{
   
    public float SeahorseSpeed = 1.0f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Moves in local space, so a rotated seahorse drifts along its own down axis, at
        // SeahorseSpeed units per second.
        transform.Translate(Vector3.down * Time.deltaTime * SeahorseSpeed);
    }
}

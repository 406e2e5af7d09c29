using UnityEngine;

public class WaveMoveScript : MonoBehaviour
{
    public GameObject gameManager;
    public float SpeedOfWave = 5.0f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Frame-rate independent: SpeedOfWave units per second, down the wave's local axis.
        transform.Translate(Vector3.down * Time.deltaTime * SpeedOfWave);
    }
}

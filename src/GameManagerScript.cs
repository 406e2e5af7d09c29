/*
 * Holds the shared battle state, ship durability and kraken health, and reacts to it every frame.
 * Other scripts call the public damage methods, which subtract the configured amounts. Update
 * loads the lose scene at zero durability, swaps the player's ship sprite by durability band and
 * loads the next phase scene once kraken health passes a threshold. It also spawns a wave in any
 * lane whose flag is set, and the kraken scripts call the lane spawns directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManagerScript : MonoBehaviour
{
    public bool SpawnWaveLane1;
    public bool SpawnWaveLane2;
    public bool SpawnWaveLane3;
    public GameObject[] WavePrefabs;
    public GameObject SingleWavePrefab;
    public Transform WaveSpawnLocationObject;
    public int ShipDurability = 2000;
    public int KrakenHealth = 10000;
    public int DamageTakenFromWaves = 500;
    public int DamageTakenFromEnemyRam = 100;
    public int DamageDealtByHarpoon = 150;
    public int DamageTakenFromBubble = 100;
    public int DamageTakenFromBashFish = 100;
    public int SwitchToPhase2AtThisHealth = 7000;
    public int SwitchToPhase3AtThisHealth = 3000;
    public Sprite[] ShipSprites;
    private GameObject player;

    private void Awake()
    {
        // Loads the sprites in the Resources folder "ships". Update reads indexes 1 to 3, so at
        // least four must be found.
        ShipSprites = Resources.LoadAll<Sprite>("ships");
    }

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        SpawnWaveLane1 = false;
        SpawnWaveLane2 = false;
        SpawnWaveLane3 = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (ShipDurability <= 0)
        {
            SceneManager.LoadScene("losescreen");
        }

        // Sprite 1 covers durability 1500 to 1001, sprite 2 covers 1000 to 501 and sprite 3 covers
        // 500 and below; above 1500 the sprite is left alone. For example, two wave hits take 2000
        // to 1000, which picks sprite 2.
        if (ShipDurability <= 1500 && ShipDurability > 1000)
        {
            player.GetComponent<SpriteRenderer>().sprite = ShipSprites[1];
        }
        else if (ShipDurability <= 1000 && ShipDurability > 500)
        {
            player.GetComponent<SpriteRenderer>().sprite = ShipSprites[2];
        }
        else if (ShipDurability <= 500)
        {
            player.GetComponent<SpriteRenderer>().sprite = ShipSprites[3];
        }

        CheckForPhaseChange();
        if (SpawnWaveLane1)
        {
            SpawnWaveInLane1();
        }
        if (SpawnWaveLane2)
        {
            SpawnWaveInLane2();
        }
        if (SpawnWaveLane3)
        {
            SpawnWaveInLane3();
        }
    }

    void CheckDeath()
    {
        if (ShipDurability <= 0)
        {
            Debug.Log("PlayerHasLost");
        }
    }

    public void TakeDamageFromWaves()
    {
        ShipDurability -= DamageTakenFromWaves;
        // CheckDeath only logs a message; Update loads the lose scene.
        CheckDeath();
    }

    public void SpawnWaveInLane1()
    {
        Debug.Log(SingleWavePrefab);
        Instantiate(SingleWavePrefab, new Vector3(WaveSpawnLocationObject.position.x, WaveSpawnLocationObject.position.y, WaveSpawnLocationObject.position.z), Quaternion.identity);
        // Clearing the flag means a set flag spawns exactly one wave.
        SpawnWaveLane1 = false;
    }
    public void SpawnWaveInLane2()
    {
        // Lanes sit 3.6 units apart on x from the spawn point: lane 1 at offset 0, lane 2 at 3.6
        // and lane 3 at 7.2.
        Instantiate(SingleWavePrefab, new Vector3(WaveSpawnLocationObject.position.x + (3.6f), WaveSpawnLocationObject.position.y, WaveSpawnLocationObject.position.z), Quaternion.identity);
        SpawnWaveLane2 = false;
    }

    public void SpawnWaveInLane3()
    {
        Debug.Log(SingleWavePrefab);
        Instantiate(SingleWavePrefab, new Vector3(WaveSpawnLocationObject.position.x + (7.2f), WaveSpawnLocationObject.position.y, WaveSpawnLocationObject.position.z), Quaternion.identity);
        SpawnWaveLane3 = false;
    }

    void CheckForPhaseChange()
    {
        // Phase 3 is tested first, so health at or below SwitchToPhase3AtThisHealth goes straight
        // to Phase3. With the defaults, 20 harpoon hits take 10000 to 7000 and load Phase2.
        if (KrakenHealth <= SwitchToPhase3AtThisHealth)
        {
            Debug.Log("TO PHASE 3");
            GoToPhase3Scene();
        }
        else if (KrakenHealth <= SwitchToPhase2AtThisHealth)
        {
            Debug.Log("TO PHASE 2");
            GoToPhase2Scene();
        }
    }

    public void GoToPhase2Scene()
    {
        SceneManager.LoadScene("Phase2");
    }
    public void GoToPhase3Scene()
    {
        SceneManager.LoadScene("Phase3");
    }

    public void KrakenTakeDamageFromHarpoon()
    {
        KrakenHealth -= DamageDealtByHarpoon;
        Debug.Log(KrakenHealth);
    }

    public void TakeDamageFromBubbles()
    {
        ShipDurability -= DamageTakenFromBubble;
        Debug.Log("bubble hit" + ShipDurability);
    }

    public void TakeDamageFromBashFish()
    {
        ShipDurability -= DamageTakenFromBashFish;
    }
}

/*
 * Runs a looping attack cycle for a boss section: each step waits, asks the GameManagerScript on
 * gameManager to spawn a wave in a random lane, and sometimes adds a tentacle or enemies. Steps
 * chain through Invoke and coroutines, with currentWavesThrown shared between them. After a set of
 * waves the cycle pauses for TimeBetweenSetOfWaves, resets the counter and starts again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WavesSection3 : MonoBehaviour
{
    public GameObject gameManager;
    public GameObject TentacleAttack;
    public Transform[] PossibleTentacleSpawn;
    public GameObject SeahorseEnemy;
    public GameObject BashFishEnemy;
    public Transform[] PossibleEnemySpawn;

    /// <summary>
    /// Compared against the int counter, so with 8 the waves numbered 0 through 7 are thrown before
    /// the pause.
    /// </summary>
    public float NumberOfWavesInEachWave = 8;
    public float TimeBetweenSetOfWaves = 3;
    public float BossIsVulnerableTime = 2;

    public float TimeBetweenEachWave = 1;
    
    /// <summary>
    /// Counts waves in the current set; it sets tentacle and enemy spacing and goes back to zero
    /// after each pause.
    /// </summary>
    int currentWavesThrown = 0;
    // Start is called before the first frame update
    void Start()
    {
        InvokeWave();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void InvokeWave()
    {
        Invoke("AttackPattern", TimeBetweenEachWave);
    }
    void AttackPattern()
    {
        // Only one branch runs per call, because the counter does not change between the two
        // checks.
        if (currentWavesThrown < NumberOfWavesInEachWave)
        {
            StartCoroutine(WaitASecond());
        }
        if (currentWavesThrown >= NumberOfWavesInEachWave)
        {
            StartCoroutine(SpawnNewWave());
        }
    }


    IEnumerator WaitASecond()
    {
        yield return new WaitForSeconds(TimeBetweenEachWave);
        // The integer Random.Range leaves out its maximum, so this gives 1, 2 or 3.
        int whichLaneIsWaveInFront = Random.Range(1, 4);
        if (whichLaneIsWaveInFront == 1)
        {
            gameManager.GetComponent<GameManagerScript>().SpawnWaveInLane1();
        }
        else if (whichLaneIsWaveInFront == 2)
        {
            gameManager.GetComponent<GameManagerScript>().SpawnWaveInLane2();
        }
        else if (whichLaneIsWaveInFront == 3)
        {
            gameManager.GetComponent<GameManagerScript>().SpawnWaveInLane3();
        }
        
        // Counts 0, 2, 4 and 6 add a tentacle and counts 0, 3 and 6 add enemies, so 0 and 6 get
        // both.
        if (currentWavesThrown % 2 == 0)
        {
            SpawnTentacle();
        }
        if (currentWavesThrown % 3 == 0)
        {
            SpawnEnemies();
        }
        currentWavesThrown += 1;
        Invoke("AttackPattern", 1.0f);
    }
    IEnumerator SpawnNewWave()
    {
        yield return new WaitForSeconds(TimeBetweenSetOfWaves);
        currentWavesThrown = 0;
        Invoke("AttackPattern", TimeBetweenEachWave);
    }
    public void SpawnTentacle()
    {
        // The index runs from 0 to 3, so the array needs at least four entries, as does
        // PossibleEnemySpawn below.
        Vector3 TentacleSpawn = PossibleTentacleSpawn[Random.Range(0, 4)].transform.position;
        Instantiate(TentacleAttack, TentacleSpawn, Quaternion.identity);
    }
    public void SpawnEnemies()
    {
        Vector3 PossibleEnemySpawnPosition = PossibleEnemySpawn[Random.Range(0, 4)].transform.position;
        Instantiate(SeahorseEnemy, PossibleEnemySpawnPosition, Quaternion.identity);
        Vector3 PossibleEnemySpawnPosition1 = PossibleEnemySpawn[Random.Range(0, 4)].transform.position;
        Instantiate(BashFishEnemy, PossibleEnemySpawnPosition1, Quaternion.identity);
    
    }
}

/*
 * Adds enemy spawns to the tentacle wave loop. Each wave asks the game manager for a wave in a
 * random lane. It adds a tentacle when the count before the increment is even, and a seahorse plus
 * a bash fish when the count is a multiple of three. In a default set of eight, counts 0 and 6
 * bring all three, counts 2 and 4 bring tentacles only and count 3 brings enemies only. After the
 * set, the loop pauses for TimeBetweenSetOfWaves and restarts from zero.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
public class KrakenPhase2point5 : MonoBehaviour
{
    public float NumberOfWavesInEachWave = 8;
    public float TimeBetweenSetOfWaves = 3;
    public float BossIsVulnerableTime = 2;
    public float TimeBetweenEachWave = 1;
    public GameObject gameManager;
    public GameObject TentacleAttack;
    public Transform[] PossibleTentacleSpawn;
    public GameObject SeahorseEnemy;
    public GameObject BashFishEnemy;
    /// <summary>
    /// Like PossibleTentacleSpawn, this is read with Random.Range(0, 4), so it needs four entries
    /// and later ones are not used.
    /// </summary>
    public Transform[] PossibleEnemySpawn;
    private int currentWavesThrown = 0;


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
        // The counter is unchanged between the tests, so only one branch runs.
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
        int whichLane = UnityEngine.Random.Range(1, 4);
        if(whichLane == 1)
        {
            gameManager.GetComponent<GameManagerScript>().SpawnWaveInLane1();
        }
        else if (whichLane == 2)
        {
            gameManager.GetComponent<GameManagerScript>().SpawnWaveInLane2();
        }
        else if (whichLane == 3)
        {
            gameManager.GetComponent<GameManagerScript>().SpawnWaveInLane3();
        }
        if(currentWavesThrown % 2 == 0)
        {
            SpawnTentacle();
        }
        if(currentWavesThrown % 3 == 0)
        {
            SpawnEnemies();
        }
        currentWavesThrown += 1;
        Invoke("AttackPattern", 1);
    }

    IEnumerator SpawnNewWave()
    {
        yield return new WaitForSeconds(TimeBetweenSetOfWaves);
        currentWavesThrown = 0;
        Invoke("AttackPattern", TimeBetweenEachWave);
    }
    public void SpawnTentacle()
    {
        Vector3 TentacleSpawn = PossibleTentacleSpawn[UnityEngine.Random.Range(0, 4)].transform.position;
        Instantiate(TentacleAttack, TentacleSpawn, Quaternion.identity);
    }
    public void SpawnEnemies()
    {
        Vector3 SeahorseSpawn = PossibleEnemySpawn[UnityEngine.Random.Range(0, 4)].transform.position;
        Instantiate(SeahorseEnemy, SeahorseSpawn, Quaternion.identity);
        // This point is picked separately from the seahorse's point, so both enemies can appear at
        // the same spot.
        Vector3 BashFishSpawn = PossibleEnemySpawn[UnityEngine.Random.Range(0, 4)].transform.position;
        Instantiate(BashFishEnemy, BashFishSpawn, Quaternion.identity);
    }
}

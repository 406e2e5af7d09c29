/*
 * Runs a repeating boss attack loop. AttackPattern either fires one wave after a delay or, once
 * the counter reaches NumberOfWavesInEachWave, pauses and resets the counter. Each fired wave asks
 * the game manager to spawn in a random lane and adds tentacles and enemies on some counts. Each
 * step schedules the next with Invoke, so the loop continues on its own after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KrakenPhase3Script : MonoBehaviour
{
    public float NumberOfWavesInEachWave = 8;
    public float TimeBetweenSetOfWaves = 3;
    public float BossIsVulnerableTime = 2;
    public float TimeBetweenEachWave = 1;
    private int currentWavesThrown = 0;
    public GameObject gameManager;

    public GameObject TentacleAttack;
    public Transform[] PossibleTentacleSpawn;

    public GameObject SeahorseEnemy;
    public GameObject BashFishEnemy;
    public Transform[] PossibleEnemySpawn;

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
        // The second test reads the counter before the coroutine changes it, so only one branch
        // runs per call.
        if(currentWavesThrown < NumberOfWavesInEachWave)
        {
            StartCoroutine(WaitASecond());
        }if(currentWavesThrown >= NumberOfWavesInEachWave)
        {
            StartCoroutine(SpawnNewWave());
        }
    }

  IEnumerator WaitASecond()
  {
      yield return new WaitForSeconds(TimeBetweenEachWave);
    // Integer Range excludes the upper bound, giving 1, 2 or 3 for the three lanes.
    int randomWaveSpawn = Random.Range(1, 4);

        if(randomWaveSpawn == 1)
        {
            gameManager.GetComponent<GameManagerScript>().SpawnWaveInLane1();
        }else if (randomWaveSpawn == 2)
        {
            gameManager.GetComponent<GameManagerScript>().SpawnWaveInLane2();
        }else if(randomWaveSpawn == 3)
        {
            gameManager.GetComponent<GameManagerScript>().SpawnWaveInLane3();
        }

        //Spawn Stuff
        if(currentWavesThrown % 2 == 0)
        {
            SpawnTentacle();
        }    

        if (currentWavesThrown % 3 == 0)
        {
            SpawnEnemies();
        }

        currentWavesThrown++;
        // The next wave comes one second from now plus TimeBetweenEachWave inside WaitASecond.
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
        //Pick a random spawn center
        Vector3 tentacleSpawnPos = PossibleTentacleSpawn[Random.Range(0, 4)].transform.position;
        //Instantiate the tentacle
        Instantiate(TentacleAttack, tentacleSpawnPos, Quaternion.identity);
    }

    public void SpawnEnemies()
    {
        //pick spawn center

        Vector3 enemySpawnLocation = PossibleEnemySpawn[Random.Range(0, 4)].transform.position;
        //spawn object

        Instantiate(SeahorseEnemy, enemySpawnLocation, Quaternion.identity);

        //pick another spawn center

        Vector3 enemySpawnLocation2 = PossibleEnemySpawn[Random.Range(0, 4)].transform.position;
        Instantiate(BashFishEnemy, enemySpawnLocation2, Quaternion.identity);
    }
}

/*
 * Runs the same timed wave loop as the first phase, asking the game manager for waves in random
 * lanes and pausing between sets. It also spawns a tentacle attack on every other wave. The
 * counter is tested before it is incremented, so tentacles come with waves 0, 2, 4 and 6 of each
 * default set of eight.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
public class KrakenPhase2Script : MonoBehaviour
{
    public float NumberOfWavesInEachWave = 8;
    public float TimeBetweenSetOfWaves = 3;
    public float BossIsVulnerableTime = 2;
    public float TimeBetweenEachWave = 1;
    public GameObject gameManager;
    public GameObject TentacleAttack;
    /// <summary>
    /// Read with Random.Range(0, 4), so it needs at least four spawn points, and only the first
    /// four are used.
    /// </summary>
    public Transform[] PossibleTentacleSpawn;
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
        // Only one branch runs per call, because nothing changes the counter between the tests.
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
        currentWavesThrown += 1;
        // This fixed one-second delay comes on top of the TimeBetweenEachWave wait inside the next
        // coroutine.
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
}

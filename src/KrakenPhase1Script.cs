/*
 * Runs the kraken's first-phase attack loop by asking the game manager for waves in random lanes.
 * Invoke and coroutines chain AttackPattern: each call spawns one wave until
 * NumberOfWavesInEachWave is reached, then the loop pauses for TimeBetweenSetOfWaves, resets the
 * count and starts again. With the defaults, waves land at 2, 4 and so on up to 16 seconds, and
 * the next set begins at 22.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
public class KrakenPhase1Script : MonoBehaviour
{
    public float NumberOfWavesInEachWave = 8;
    public float TimeBetweenSetOfWaves = 3;
    public float BossIsVulnerableTime = 2;
    public float TimeBetweenEachWave = 1;
    public GameObject gameManager;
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
        // Nothing changes the counter between the two tests, so exactly one branch runs.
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
        // Integer Range leaves out the upper bound, which gives lanes 1 to 3.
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
        currentWavesThrown += 1;
        Invoke("AttackPattern", 1);
    }

    IEnumerator SpawnNewWave()
    {
        yield return new WaitForSeconds(TimeBetweenSetOfWaves);
        currentWavesThrown = 0;
        Invoke("AttackPattern", TimeBetweenEachWave);
    }
}

/*
 * Plays the example's scenes frame by frame and checks the game's timing, damage and scene changes
 * against counted frames and positions. Open loads a scene by name and plays one frame, since a
 * load takes effect only at a frame's end and the scene's Start methods wait for the next one.
 * Fight then lets the ship outlast any hit, and Quiet removes the kraken so that only what the
 * test flags or creates appears. Play and Seen run 60 frames for each second, and Seen gathers
 * every object alive after any frame, so Named can count short-lived clones over a whole span.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes through the engine stand-in, as the example does.</summary>
public class GameTests
{
    /// <summary>
    /// Console output, including what Debug.Log prints, lands here for tests to search.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        Console.SetOut(log);
        SceneManager.BuildOrder = Program.Scenes;
        // xUnit makes a new instance for each test, so this runs before every one and releases
        // input an earlier test left held.
        Input.SetMouseButton(0, false);
        Input.SetKey(KeyCode.Space, false);
        Input.SetKey(KeyCode.R, false);
    }

    static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>Opens a fight whose ship outlasts any number of hits.</summary>
    static void Fight(string scene)
    {
        Open(scene);
        Manager.ShipDurability = int.MaxValue;
    }

    /// <summary>Opens a fight without its attacker, so that only the test spawns anything.</summary>
    static void Quiet(string scene)
    {
        Open(scene);
        Object.Destroy(GameObject.Find("Kraken"));
        // This frame still runs the kraken's Start and Update once, as removal happens at the
        // frame's end, and timers it schedules are dropped with it.
        Engine.Frame();
    }

    static void Play(float seconds) => Seen(seconds);

    /// <summary>Plays the frames and returns every object that was in the scene after any of them.</summary>
    static HashSet<GameObject> Seen(float seconds)
    {
        var seen = new HashSet<GameObject>();
        for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
        {
            Engine.Frame();
            seen.UnionWith(Object.FindObjectsOfType<Transform>().Select(t => t.gameObject));
        }
        return seen;
    }

    static GameObject[] Named(string name, IEnumerable<GameObject> objects = null) =>
        (objects ?? Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)).Where(o => o.name == name).ToArray();

    static GameManagerScript Manager => GameObject.Find("GameManager").GetComponent<GameManagerScript>();

    static string Scene => SceneManager.GetActiveScene().name;

    static string ShipSprite => GameObject.Find("Player").GetComponent<SpriteRenderer>().sprite.name;

    /// <summary>Asserts that the object heads along its own down axis (the way it moves) at the ship.</summary>
    static void AssertHeadsAtShip(GameObject o)
    {
        Vector3 heading = o.transform.rotation * Vector3.down;
        Vector3 toShip = GameObject.Find("Player").transform.position - o.transform.position;
        toShip.Normalize();
        // A zero 2D cross product puts the heading on the line to the ship, and a positive dot
        // product rules out pointing away; heading (0, -1) with the ship straight below gives 0
        // and 1.
        Assert.Equal(0, heading.x * toShip.y - heading.y * toShip.x, 3);
        Assert.True(heading.x * toShip.x + heading.y * toShip.y > 0);
    }

    [Fact]
    public void TheStartButtonLoadsTheFirstFight()
    {
        Open("menu");
        foreach (Buttons button in Object.FindObjectsOfType<Buttons>()) button.Startgame();
        Engine.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Phase1", Scene);
    }

    [Fact]
    public void RLoadsTheMenu()
    {
        Open("losescreen");
        Engine.Frame();
        Assert.Equal("losescreen", Scene);
        // R reads as just pressed for one frame only, as the engine clears key-downs at each
        // frame's end.
        Input.SetKey(KeyCode.R, true);
        Engine.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void HarpoonsFlyWhereTheyWereAimed()
    {
        Open("Phase1");
        // Through the camera's fixed mapping, pixel (700, 500) is world (5, 3.33), up and right of
        // the ship at (0, -3.5).
        Input.mousePosition = new Vector3(700, 500);
        Input.SetMouseButton(0, true);
        Play(0.3f);
        Vector3 flown = Named("Harpoon(Clone)").Single().transform.position - GameObject.Find("HarpoonSpawn").transform.position;
        Vector3 aim = Camera.main.ScreenToWorldPoint(Input.mousePosition) - GameObject.Find("Player").transform.position;
        Assert.Equal(0, flown.x * aim.y - flown.y * aim.x, 3);
        Assert.True(flown.x > 0.5f && flown.y > 0.5f);
    }

    [Fact]
    public void HeldButtonFiresAHarpoonEvery31FramesAndReleasedNone()
    {
        Open("Phase1");
        Input.mousePosition = new Vector3(0, 300);
        Input.SetMouseButton(0, true);
        Play(31 / 60f);
        // 31 frames give one harpoon and the 32nd a second, so shots come 31 frames apart while
        // the button is held.
        Assert.Single(Named("Harpoon(Clone)"));
        Engine.Frame();
        Assert.Equal(2, Named("Harpoon(Clone)").Length);
        Input.SetMouseButton(0, false);
        Play(1);
        Assert.Equal(2, Named("Harpoon(Clone)").Length);
    }

    [Fact]
    public void EachPressOfSpaceFiresOneLaserFromLaserSpawn()
    {
        Open("Phase1");
        Input.SetKey(KeyCode.Space, true);
        // Space is held for 30 frames but goes down only once, so one laser appears.
        Play(0.5f);
        Assert.Equal(GameObject.Find("laserSpawn").transform.position, Named("Laser(Clone)").Single().transform.position);
        Input.SetKey(KeyCode.Space, false);
        Input.SetKey(KeyCode.Space, true);
        Engine.Frame();
        Assert.Equal(2, Named("Laser(Clone)").Length);
    }

    [Fact]
    public void EachLaneFlagSpawnsOneWave3Point6ApartThatMovesDown()
    {
        Quiet("Phase1");
        Manager.SpawnWaveLane1 = Manager.SpawnWaveLane2 = Manager.SpawnWaveLane3 = true;
        // This frame spawns the waves, so the next 60 frames are all movement: each falls from y 6
        // to y 1, five units a second.
        Engine.Frame();
        Play(1);
        GameObject[] waves = Named("Wave(Clone)").OrderBy(w => w.transform.position.x).ToArray();
        Assert.Equal(new[] { -3.6f, 0, 3.6f }, waves.Select(w => (float)Math.Round(w.transform.position.x, 3)));
        Assert.All(waves, w => Assert.Equal(6 - 5, w.transform.position.y, 3));
    }

    [Fact]
    public void Phase1ThrowsEightWavesTwoSecondsApartThenPauses()
    {
        Fight("Phase1");
        // Waves counted: one by 2.1 s, eight by 16.1 s, still eight at 21.9 s and nine by 22.1 s,
        // so the ninth comes after a longer pause.
        HashSet<GameObject> seen = Seen(2.1f);
        Assert.Single(Named("Wave(Clone)", seen));
        seen.UnionWith(Seen(14));
        Assert.Equal(8, Named("Wave(Clone)", seen).Length);
        seen.UnionWith(Seen(5.8f));
        Assert.Equal(8, Named("Wave(Clone)", seen).Length);
        seen.UnionWith(Seen(0.2f));
        Assert.Equal(9, Named("Wave(Clone)", seen).Length);
    }

    [Fact]
    public void Phase2ThrowsATentacleWithEveryOtherWaveThatGoesAfterTwoSeconds()
    {
        Fight("Phase2");
        HashSet<GameObject> seen = Seen(2.1f);
        // One tentacle is alive 2.1 s in and gone 2 s later; by 16.1 s eight waves have come with
        // four tentacles.
        Assert.Single(Named("Tentacle(Clone)"));
        seen.UnionWith(Seen(2));
        Assert.Empty(Named("Tentacle(Clone)"));
        seen.UnionWith(Seen(12));
        Assert.Equal(8, Named("Wave(Clone)", seen).Length);
        Assert.Equal(4, Named("Tentacle(Clone)", seen).Length);
    }

    [Theory]
    [InlineData("Phase2point5")]
    [InlineData("Phase3")]
    [InlineData("Section3")]
    public void LaterFightsAddASeahorseAndABashFishWithEveryThirdWave(string scene)
    {
        Fight(scene);
        HashSet<GameObject> seen = Seen(14.1f);
        Assert.Equal(7, Named("Wave(Clone)", seen).Length);
        Assert.Equal(4, Named("Tentacle(Clone)", seen).Length);
        Assert.Equal(3, Named("Seahorse(Clone)", seen).Length);
        Assert.Equal(3, Named("BashFish(Clone)", seen).Length);
    }

    [Fact]
    public void SeahorsesDriftDownAndShootBubblesAtTheShip()
    {
        Fight("Phase3");
        Play(2.1f);
        GameObject seahorse = Named("Seahorse(Clone)").Single();
        float y = seahorse.transform.position.y;
        // No bubble in the first 0.9 s; by 1 s the seahorse has sunk about one unit and its first
        // bubble is headed at the ship.
        HashSet<GameObject> seen = Seen(0.9f);
        Assert.Empty(Named("Bubble(Clone)", seen));
        seen.UnionWith(Seen(0.1f));
        Assert.Equal(y - 1, seahorse.transform.position.y, 1);
        AssertHeadsAtShip(Named("Bubble(Clone)").Single());
        seen.UnionWith(Seen(2));
        Assert.Equal(2, Named("Bubble(Clone)", seen).Length);
    }

    [Fact]
    public void BashFishTurnToTheShipAtSpawnAndRamIt()
    {
        Fight("Phase3");
        Play(2.1f);
        GameObject fish = Named("BashFish(Clone)").Single();
        AssertHeadsAtShip(fish);
        Vector3 start = fish.transform.position;
        Play(0.5f);
        Vector3 flown = fish.transform.position - start;
        // Flier's speed 3 over 30 frames of 1/60 s gives 1.5 units; the second heading check shows
        // the fish kept its first aim.
        Assert.Equal(1.5, Math.Sqrt(flown.x * flown.x + flown.y * flown.y), 2);
        AssertHeadsAtShip(fish);
    }

    [Fact]
    public void AWaveInTheShipsLaneCosts500AndTheOtherLanesPass()
    {
        Quiet("Phase1");
        Manager.SpawnWaveLane2 = true;
        Play(2);
        // The middle lane's wave hits the ship at x 0 and takes 500 from 2000.
        Assert.Equal(1500, Manager.ShipDurability);
        Assert.Equal("ships_1", ShipSprite);
        Manager.SpawnWaveLane1 = Manager.SpawnWaveLane3 = true;
        Play(3);
        // Side-lane waves miss: their centres lie 3.6 from the ship's, more than the half-widths 1
        // + 0.5.
        Assert.Equal(1500, Manager.ShipDurability);
    }

    [Fact]
    public void BubblesAndBashFishCost100AndAreDestroyed()
    {
        // The first load serves only to read the bubble and bash fish prefabs off the kraken;
        // prefabs are outside the scene, so they outlive Quiet's reload.
        Open("Phase3");
        var kraken = GameObject.Find("Kraken").GetComponent<KrakenPhase3Script>();
        GameObject bubble = kraken.SeahorseEnemy.GetComponent<SeahorseShootScript>().AggressiveBubblePrefab;
        Quiet("Phase3");
        Object.Instantiate(bubble, new Vector3(1, 0), Quaternion.identity);
        Play(1.5f);
        Assert.Equal(1900, Manager.ShipDurability);
        Assert.Contains("bubble hit1900", log.ToString());
        Assert.Empty(Named("Bubble(Clone)"));
        Object.Instantiate(kraken.BashFishEnemy, new Vector3(-1, 0), Quaternion.identity);
        Play(1.5f);
        Assert.Equal(1800, Manager.ShipDurability);
        Assert.Empty(Named("BashFish(Clone)"));
    }

    [Fact]
    public void ShipSpriteFollowsDurabilityAndZeroLoses()
    {
        Quiet("Phase1");
        // Tested bounds: above 1500 is ships_0, 1001 to 1500 ships_1, 1000 ships_2, and 500 down
        // to 1 ships_3; each change shows after a frame.
        foreach ((int durability, string sprite) in new[] { (1501, "ships_0"), (1500, "ships_1"), (1001, "ships_1"), (1000, "ships_2"), (500, "ships_3"), (499, "ships_3"), (1, "ships_3") })
        {
            Manager.ShipDurability = durability;
            Engine.Frame();
            Assert.Equal(sprite, ShipSprite);
        }
        Manager.ShipDurability = 0;
        Engine.Frame();
        Assert.Equal("losescreen", Scene);
    }

    [Fact]
    public void HarpoonsThatHitTheKrakenCostDamageDealtByHarpoon()
    {
        Open("Phase1");
        Manager.DamageDealtByHarpoon = 400;
        // Pixel (400, 540) is world (0, 4), the kraken's centre, so harpoons fly straight up.
        Input.mousePosition = new Vector3(400, 540);
        Input.SetMouseButton(0, true);
        Play(1);
        // At 10 units a second a harpoon needs over half a second to reach the kraken's box, whose
        // bottom is at y 3, so only the first lands within the second: 10000 - 400 = 9600.
        Assert.Equal(9600, Manager.KrakenHealth);
        Assert.Contains("9600", log.ToString());
    }

    [Fact]
    public void KrakenHealthAtThePhaseThresholdsLoadsThePhaseScenes()
    {
        Open("Phase1");
        Engine.Frame();
        Manager.KrakenHealth = 7001;
        Engine.Frame();
        Assert.Equal("Phase1", Scene);
        // Thresholds count inclusively: 7001 stays in Phase1 and 7000 loads Phase2; from Phase2,
        // 3000 loads Phase3.
        Manager.KrakenHealth = 7000;
        Engine.Frame();
        Assert.Equal("Phase2", Scene);
        Assert.Contains("TO PHASE 2", log.ToString());
        Engine.Frame();
        Manager.KrakenHealth = 3001;
        Engine.Frame();
        Assert.Equal("Phase2", Scene);
        Manager.KrakenHealth = 3000;
        Engine.Frame();
        Assert.Equal("Phase3", Scene);
        Open("Phase1");
        Engine.Frame();
        Manager.KrakenHealth = 3000;
        Engine.Frame();
        Assert.Equal("Phase3", Scene);
    }

    [Fact]
    public void WhatFallsBelowTheScreenIsDestroyed()
    {
        Quiet("Phase1");
        Manager.SpawnWaveLane1 = true;
        Play(2);
        Assert.Single(Named("Wave(Clone)"));
        // By 3 s the wave has fallen to the garbage box under the screen, spanning y -9 to -7, and
        // is gone.
        Play(1);
        Assert.Empty(Named("Wave(Clone)"));
    }

    [Fact]
    public void TheFinishLineWinsOnlyWhenItTouchesThePlayer()
    {
        Open("Section3");
        Transform finish = GameObject.Find("FinishLine").transform;
        finish.position = GameObject.Find("Kraken").transform.position;
        Engine.Frame();
        Assert.Equal("Section3", Scene);
        finish.position = GameObject.Find("Player").transform.position;
        Engine.Frame();
        Assert.Equal("winscreen", Scene);
    }
}

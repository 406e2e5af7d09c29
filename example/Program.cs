// The example: does the Unity editor's and engine's part for the scripts in src/. It builds the scenes
// and prefabs, plays the frames through the engine stand-in and reads the player's typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// int.MinValue is the lowest int, so a phase threshold set to it lies below any kraken health
    /// but int.MinValue itself.
    /// </summary>
    const int OutOfReach = int.MinValue;

    /// <summary>The build settings: the scenes in build order, each a name and the code that builds it.</summary>
    public static readonly (string name, Action build)[] Scenes =
    {
        ("menu", () => new GameObject("StartButton").AddComponent<Buttons>()),
        ("Phase1", () => Fight<KrakenPhase1Script>()),
        ("Phase2", () => Fight<KrakenPhase2Script>(gm => { gm.KrakenHealth = 7000; gm.SwitchToPhase2AtThisHealth = OutOfReach; })),
        ("Phase3", () => Fight<KrakenPhase3Script>(gm => { gm.KrakenHealth = 3000; gm.SwitchToPhase2AtThisHealth = gm.SwitchToPhase3AtThisHealth = OutOfReach; })),
        ("Phase2point5", () => Fight<KrakenPhase2point5>(gm => { gm.KrakenHealth = 7000; gm.SwitchToPhase2AtThisHealth = OutOfReach; })),
        ("Section3", () =>
        {
            Fight<WavesSection3>();
            // The finish line and the player are both solid boxes, so when they overlap each gets
            // OnCollisionEnter2D rather than OnTriggerEnter2D.
            GameObject finish = Body(Place("FinishLine", 0, 12), 20, 0.5f, false);
            finish.AddComponent<ToWin>();
            finish.AddComponent<SeahorseMoveScript>();
        }),
        ("losescreen", () => new GameObject("RestartText").AddComponent<rtorestart>()),
        ("winscreen", () => new GameObject("RestartText").AddComponent<rtorestart>()),
    };

    /// <summary>A fight: lanes 3.6 apart, the ship in the middle lane at the bottom, the kraken at the top.</summary>
    static void Fight<T>(Action<GameManagerScript> inspector = null) where T : MonoBehaviour, new()
    {
        // Prefabs run no scripts and touch nothing until Instantiate clones them into the scene,
        // and they outlive scene loads, which clear only scene objects.
        GameObject wave = Body(Engine.Prefab("Wave"), 2, 1);
        wave.tag = "Wave";
        wave.AddComponent<WaveMoveScript>();
        GameObject tentacle = Engine.Prefab("Tentacle");
        tentacle.AddComponent<DestroyAfterTime>();
        GameObject bubble = Flier(Engine.Prefab("Bubble"), 0.5f, 4);
        GameObject bashFish = Flier(Engine.Prefab("BashFish"), 1, 3);
        GameObject seahorse = Body(Engine.Prefab("Seahorse"), 1, 1);
        seahorse.AddComponent<SeahorseMoveScript>();
        seahorse.AddComponent<SeahorseShootScript>().AggressiveBubblePrefab = bubble;
        // The harpoon's box is a trigger, so touching the solid kraken box reaches HarpoonScript
        // as OnTriggerEnter2D.
        GameObject harpoon = Body(Engine.Prefab("Harpoon"), 0.2f, 0.8f);
        harpoon.AddComponent<HarpoonScript>();
        harpoon.AddComponent<DestroyAfterTime>();
        GameObject laser = Engine.Prefab("Laser");
        laser.AddComponent<DestroyAfterTime>();

        GameObject manager = new GameObject("GameManager");
        GameManagerScript gm = manager.AddComponent<GameManagerScript>();
        gm.WaveSpawnLocationObject = Place("WaveSpawn", -3.6f, 6).transform;
        gm.SingleWavePrefab = wave;
        // AddComponent already ran the manager's Awake, since the manager is in the scene, and
        // Start waits for the first frame, so these values override Awake's and are in place for
        // Start.
        inspector?.Invoke(gm);
        // Camera.main finds the camera by this tag; at the origin it maps screen pixel (400, 300)
        // to world (0, 0).
        Place("Main Camera", 0, 0).AddComponent<Camera>().gameObject.tag = "MainCamera";
        // Waves, bubbles and bash fish have trigger boxes, so their hits on this solid ship still
        // arrive as OnTriggerEnter2D.
        GameObject player = Body(Place("Player", 0, -3.5f), 1, 1, false);
        player.tag = "Player";
        // No frame has run yet, so only what the manager's fields hold after its Awake can be read
        // here.
        player.AddComponent<SpriteRenderer>().sprite = gm.ShipSprites[0];
        player.AddComponent<FireHarpoon>().Harpoon = harpoon;
        player.AddComponent<FireLaser>().laserPrefab = laser;
        Place("laserSpawn", 0, -2.5f).transform.parent = player.transform;
        player.AddComponent<ShipCollisionScript>().gameManager = manager;
        Place("HarpoonSpawn", 0, -2.5f);
        GameObject kraken = Body(Place("Kraken", 0, 4), 8, 2, false);
        kraken.tag = "Kraken";
        T attacker = kraken.AddComponent<T>();
        // Sets a public field of T by name; a name that T lacks is skipped, so one Fight serves
        // every attacker type.
        void Set(string field, object value) => typeof(T).GetField(field)?.SetValue(attacker, value);
        Set("gameManager", manager);
        Set("TentacleAttack", tentacle);
        Set("PossibleTentacleSpawn", Points("TentacleSpawn", 1));
        Set("SeahorseEnemy", seahorse);
        Set("BashFishEnemy", bashFish);
        Set("PossibleEnemySpawn", Points("EnemySpawn", 2.5f));
        // The garbage box spans y -9 to -7 and 40 units across, under every lane.
        Body(Place("Garbage", 0, -8), 40, 2).AddComponent<GarbageCollection>();
    }

    static GameObject Place(string name, float x, float y)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y);
        return o;
    }

    /// <summary>
    /// Gives four points named name0 to name3 at height y, 3.6 apart and centred on x 0.
    /// </summary>
    static Transform[] Points(string name, float y) =>
        new[] { -5.4f, -1.8f, 1.8f, 5.4f }.Select((x, i) => Place(name + i, x, y).transform).ToArray();

    static GameObject Body(GameObject o, float width, float height, bool trigger = true)
    {
        BoxCollider2D box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return o;
    }

    /// <summary>Bubbles and bash fish turn to the ship at spawn, then fly at it.</summary>
    static GameObject Flier(GameObject o, float size, float speed)
    {
        // The tag is the prefab's name, Bubble or BashFish, which ShipCollisionScript compares;
        // clones keep the tag although their names gain (Clone).
        o.tag = o.name;
        Body(o, size, size);
        o.AddComponent<BashFishRotation>();
        o.AddComponent<SeahorseMoveScript>().SeahorseSpeed = speed;
        return o;
    }

    public static void Main(string[] args)
    {
        SceneManager.BuildOrder = Scenes;
        // LoadScene only records the index; a name missing from the list gives -1, and the first
        // frame's build then throws.
        SceneManager.LoadScene(args.Length > 0 ? args[0] : Scenes[0].name);
        // Starts at -1 so the first scene is always printed; after that a line appears only when
        // the build index changes.
        int shown = -1;
        void Frame()
        {
            Engine.Frame();
            Scene scene = SceneManager.GetActiveScene();
            if (scene.buildIndex != shown) Console.WriteLine($"scene {shown = scene.buildIndex}: {scene.name}");
        }
        // The first frame builds the scene at its end; the scene's Start methods run on the next
        // one.
        Frame();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (a.FirstOrDefault())
            {
                case "wait":
                    // The seconds become frames at 60 a second, rounded: wait 0.5 plays 30 frames.
                    for (int i = (int)Math.Round(float.Parse(a[1]) * 60); i > 0; i--) Frame();
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(float.Parse(a[1]), float.Parse(a[2]));
                    break;
                case "hold":
                case "release":
                    Input.SetMouseButton(0, a[0] == "hold");
                    break;
                case "press" when Enum.TryParse(a[1], out KeyCode key):
                    Input.SetKey(key, true);
                    // The key is down for exactly this frame, so GetKeyDown sees one press, and it
                    // is released after so the next press counts again.
                    Frame();
                    Input.SetKey(key, false);
                    break;
                case "click":
                    // Startgame is called directly instead of through a pointer click; the frame
                    // after lets any scene load it requests take effect.
                    foreach (Buttons button in Object.FindObjectsOfType<Buttons>()) button.Startgame();
                    Frame();
                    break;
                case "show":
                    foreach (Transform t in Object.FindObjectsOfType<Transform>())
                        Console.WriteLine($"{t.gameObject.name} {t.position} {t.rotation.eulerAngles.z:0} {t.gameObject.GetComponent<SpriteRenderer>()?.sprite?.name}");
                    break;
                default:
                    Console.WriteLine("commands: wait SECONDS, mouse X Y, hold, release, press KEY, click, show");
                    break;
            }
        }
    }
}

// The host's part of the game, as Unity's player would do it. It holds the build's
// scenes, made from the project's components and wired as the Inspector wires them, feeds the
// touches and keys read from standard input, runs frames and prints what happens.
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

/// <summary>
/// Level assigns these three fields on every scene build, before the short level returns early, so
/// Command and Print always reach the components of the scene built last.
/// </summary>
public static class Program
{
    // The current scene's named objects, printed after each run of frames; copies are left out.
    public static readonly List<GameObject> named = new List<GameObject>();
    public static PlayerMove player;
    public static PusherMove pusher;
    public static FakePlayerMovement cameraRig;

    /// <summary>
    /// Start has to run first, because Print reads the objects that its frame builds. After that,
    /// each line of standard input is one command, until the input ends.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    // Loads build index 0, as the player does when the game starts.
    public static void Start()
    {
        // Clearing first keeps index 0 as the full level and index 1 as the short one, even if
        // Start runs again. Each entry is a builder that Engine.Load calls, so every load makes
        // fresh objects.
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(() => Level(true));
        SceneManager.scenes.Add(() => Level(false));
        SceneManager.LoadScene(0);
        // Engine.Frame performs a pending load before anything else, then wakes the new behaviours
        // and runs their Start. After this frame the player and the other fields are set.
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // Runs of spaces are dropped, so "move  10 20" still gives three words. A line of only
        // spaces gives none and is ignored below.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "":
                    return;
                case "down":
                case "move":
                    // Both coordinates are parsed before the vector is built. So "move 10" or
                    // "move 10 x" leaves mousePosition unchanged and is reported as unknown
                    // through the catch.
                    Input.mousePosition = new Vector3(int.Parse(words[1]), int.Parse(words[2]), 0);
                    if (words[0] == "down")
                    {
                        // A second "down" while the button is held raises no new press, because
                        // Input flags a press only when the button changes from up to down.
                        Input.SetMouseButton(true);
                    }
                    return;
                case "up":
                    Input.SetMouseButton(false);
                    return;
                // The guard parses the key number, and a number outside 1 to 4 matches no case and
                // is reported as unknown. Key 3 maps to Alpha1 + 2, which is Alpha3.
                case "key" when int.Parse(words[1]) is int key && key >= 1 && key <= 4:
                    Input.PressKey(KeyCode.Alpha1 + key - 1);
                    return;
                case "restart":
                    GameStateMng.instance.RestartGame();
                    return;
                case "hide":
                case "show":
                    // FB.ShowGame calls the handler that the game passed to FB.Init, and does
                    // nothing before such a call.
                    FB.ShowGame(words[0] == "show");
                    return;
                case "frames":
                    // Runs the given number of frames, then prints once. A count of zero or less
                    // prints the current state without advancing.
                    for (int i = int.Parse(words[1]); i > 0; i--)
                    {
                        Engine.Frame();
                    }
                    Print();
                    return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
        }
        // Reached by unmatched commands, out-of-range keys and bad or missing arguments. Any other
        // exception propagates out of Command.
        Console.WriteLine("unknown: " + line);
    }

    static void Print()
    {
        // An ended game counts as lost when the player's animator has Death_b set, and as won
        // otherwise. That includes the case where the flag was never set, since GetBool then gives
        // false.
        string state = !GameStateMng.instance.isGameEnded ? "playing" : player.playerAnim.GetBool("Death_b") ? "lost" : "won";
        Console.WriteLine($"frame {Time.frameCount} time {Time.time:F2} {state} player {player.transform.position} heading {player.whereToGo} facing {Yaw(player.playerMesh.transform)}"
            + $" camera {Yaw(cameraRig.transform)} pusher {pusher.transform.position}");
        foreach (GameObject o in named)
        {
            // Only objects carrying a Rigidbody get a kinematic or dynamic mark.
            Rigidbody body = o.GetComponent<Rigidbody>();
            Console.WriteLine($"  {o.name} {o.transform.position} {(o.activeSelf ? "active" : "hidden")} parent {(o.transform.parent == null ? "-" : o.transform.parent.gameObject.name)}"
                + (body == null ? "" : body.isKinematic ? " kinematic" : " dynamic"));
        }
    }

    // The heading in whole degrees about y: 0 is +z, 90 is +x.
    public static int Yaw(Transform t)
    {
        // Only the horizontal direction counts: +z is turned by the rotation and atan2(x, z) gives
        // its angle. The rig's starting Euler(0, 90, 0) turns +z to +x and reads 90, and a look
        // toward -x reads 180 or -180.
        Vector3 look = t.rotation * Vector3.forward;
        return (int)Math.Round(Math.Atan2(look.x, look.z) * 180 / Math.PI);
    }

    static GameObject Make(string name, string tag, float x, float y, float z, Transform parent = null)
    {
        // The object is parented while still at the origin, and its position is then set in world
        // space, so the coordinates given are world ones even for children. For example, Gold2 at
        // x 3.5 under GoldRow at x 3 ends up 0.5 along the row. Every object made here is added to
        // named and printed.
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent);
        o.transform.position = new Vector3(x, y, z);
        named.Add(o);
        return o;
    }

    // A box standing on the object's feet, and optionally a rigidbody.
    static GameObject Solid(GameObject o, bool trigger, Vector3 size, bool? kinematic = null)
    {
        // The center is raised by half the height so the box rests on the transform's y: a 1 by 2
        // by 1 box at y 0 spans y 0 to 2. With no kinematic value the object gets no Rigidbody, so
        // it only meets objects that have one.
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.isTrigger = trigger;
        box.size = size;
        box.center = new Vector3(0, size.y / 2, 0);
        if (kinematic != null)
        {
            o.AddComponent<Rigidbody>().isKinematic = kinematic.Value;
        }
        return o;
    }

    static GameObject Obstacle(string name, float x, float y, float z, bool kinematic, Transform parent = null)
    {
        // Obstacles are unit trigger boxes tagged obstacle, and they always carry a Rigidbody.
        return Solid(Make(name, "obstacle", x, y, z, parent), true, new Vector3(1, 1, 1), kinematic);
    }

    // Scene 0 is the full level: a road along +x, a turn to +z and the finish. Scene 1 is a
    // shorter one, straight along +x.
    static void Level(bool full)
    {
        // Engine.Load has already destroyed the previous scene's root objects before calling this
        // builder, so only the list needs emptying.
        named.Clear();
        GameObject state = Make("GameState", "Untagged", 0, 0, 0);
        state.AddComponent<GameStateMng>();
        state.AddComponent<FacebooInit>();
        state.AddComponent<LevelLoader>();

        GameObject runner = Make("Player", "Player", 0, 0, 0);
        player = runner.AddComponent<PlayerMove>();
        player.navMeshAgent = runner.AddComponent<NavMeshAgent>();
        // The runner is a solid, non-trigger box with a kinematic body. Touching another solid box
        // sends OnCollisionEnter, and touching a trigger sends OnTriggerEnter.
        Solid(runner, false, new Vector3(1, 2, 1), true);
        runner.AddComponent<AnimationOfsetMaker>();
        runner.AddComponent<Player_Crouch>();
        player.playerMesh = Make("PlayerMesh", "Untagged", 0, 0, 0, runner.transform);
        player.playerAnim = player.playerMesh.AddComponent<Animator>();
        player.carPusher = Make("CarPusher", "Untagged", -1, 0, 0, runner.transform);
        player.carPusher.SetActive(false);

        GameObject rig = Make("CameraRig", "Untagged", 0, 0, 0);
        // Turned 90 degrees about y, the rig faces +x along the first stretch of road, so Print
        // shows camera 90 at the start.
        rig.transform.rotation = Quaternion.Euler(0, 90, 0);
        cameraRig = rig.AddComponent<FakePlayerMovement>();
        cameraRig.objectToFollow = runner;
        // Rises linearly from 0 to 0.4 over the first 0.1; Evaluate clamps, so later times give
        // 0.4.
        cameraRig.curve = AnimationCurve.Linear(0, 0, 0.1f, 0.4f);
        cameraRig.currentRotation = 1;
        player.fakePlayer = cameraRig;
        // The camera sits at world (-8, 8, 0): eight units behind the start along -x and eight
        // units up.
        GameObject view = Make("MainCamera", "MainCamera", -8, 8, 0, rig.transform);

        GameObject push = Make("Pusher", "pusher", 6, 0, -3);
        pusher = push.AddComponent<PusherMove>();
        pusher.playerMove = player;
        pusher.navMeshAgent = push.AddComponent<NavMeshAgent>();
        pusher.mainCam = view.AddComponent<Camera>();
        pusher.camForEulers = rig;
        Solid(push, true, new Vector3(2, 1, 2), true);
        GameObject tornado = Make("Tornado", "Untagged", 6, 0, -3, push.transform);
        tornado.AddComponent<TornadoRotate>().turnSpeed = new Vector3(0, 10, 0);
        TornadoParticleManager particles = tornado.AddComponent<TornadoParticleManager>();
        particles.tornadoParticle = tornado.AddComponent<ParticleSystem>();
        particles.particleForceField = tornado.AddComponent<ParticleSystemForceField>();
        particles.particleForceField.length = 5;

        Make("StaticParent", "staticParent", 0, 0, 0);
        GameObject road = Make("Road1", "Untagged", 15, 0, 0);
        GameObject barrel = Obstacle("Barrel", 14, 0, 0, false);
        // Dynamic but without gravity, the barrel moves only by its own velocity in each physics
        // step.
        barrel.GetComponent<Rigidbody>().useGravity = false;
        barrel.AddComponent<ObsticleMove>().rb = barrel.GetComponent<Rigidbody>();
        // The short level ends here with a finish at x 24, so it has no turn, no gold and no
        // moving obstacles.
        if (!full)
        {
            Solid(Make("Finish", "finish", 24, 0, 0), true, new Vector3(1, 2, 4));
            return;
        }

        road.AddComponent<NextObject>().nextObject = Make("Road2", "Untagged", 30, 0, 15);
        PlayerDestinationManager turn = Solid(Make("TurnPoint", "pointtoturn", 30, 0, 0), true, new Vector3(1, 2, 1)).AddComponent<PlayerDestinationManager>();
        turn.whereToMove = 0;
        turn.wherePlayerFixed = 30;
        // RoadEnd sits one unit before TurnPoint. With unit boxes and the runner's one-wide box,
        // overlap starts once the runner passes x 28 for RoadEnd and x 29 for TurnPoint, so a
        // runner coming along +x reaches RoadEnd first.
        Solid(Make("RoadEnd", "endoftheroad", 29, 0, 0), true, new Vector3(1, 2, 1)).AddComponent<CameraTurnManager>().whereToGo = 0;
        GameObject row = Make("GoldRow", "Untagged", 3, 0, 0);
        for (int i = 0; i < 2; i++)
        {
            // The gold pieces at x 3 and 3.5 are solid kinematic boxes, so the runner touching
            // them gives OnCollisionEnter rather than a trigger message.
            Solid(Make("Gold" + (i + 1), "gold", 3 + i * 0.5f, 0, 0, row.transform), false, new Vector3(1, 1, 1), true).AddComponent<Gold_Unparent>();
        }

        Obstacle_Move_RightLeft patrol = Obstacle("Patrol", 10, 0, -8, true).AddComponent<Obstacle_Move_RightLeft>();
        patrol.minPosition = 8;
        patrol.maxPosition = 12;
        patrol.speed = 0.05f;
        Obstacle("Rider", 10, 2, -8, true, patrol.transform).AddComponent<Obstacle_UnParentOnColision>();
        // Lift has no collider; only its Crate child takes part in overlaps.
        Obstacle_Move_UpDown lift = Make("Lift", "Untagged", 20, 4, -8).AddComponent<Obstacle_Move_UpDown>();
        lift.minPosition = 2;
        lift.maxPosition = 6;
        lift.speed = 0.05f;
        Obstacle("Crate", 20, 4, -8, true, lift.transform).AddComponent<Obstacle_ActiveByHeight>().activeHeight = 3;
        Obstacle("Spinner", 14, 0, -8, true).AddComponent<Obstacle_Rotate>().whereToRotate = new Vector3(0, 5, 0);
        Obstacle("Block", 26, 0, -8, true).AddComponent<Obstacle_HalfDynamic>();
        Obstacle_DynamicByRange dropper = Obstacle("Dropper", 34, 3, 20, true).AddComponent<Obstacle_DynamicByRange>();
        dropper.rb = dropper.GetComponent<Rigidbody>();
        dropper.activeRange = 10;

        // Prefabs sit under an inactive holder, outside the played part of the scene.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject ball = new GameObject("Ball") { tag = "obstacle" };
        ball.transform.SetParent(prefabs.transform);
        Solid(ball, true, new Vector3(1, 1, 1), false);
        Obstacle_Spawner spawner = Make("Spawner", "Untagged", 40, 10, 10).AddComponent<Obstacle_Spawner>();
        spawner.objectToSpawn = ball;
        spawner.forceToAdd = new Vector3(0, 5, 0);
        spawner.howManyObject = 3;
        GameObject cube = new GameObject("GridCube");
        cube.transform.SetParent(prefabs.transform);
        Make("Grid", "Untagged", 50, 0, 50).AddComponent<Obstacle_Sinus>().objectToSpawn = cube;
        Make("Hint", "Untagged", 0, 3, 0).AddComponent<ObjectDeactiver>();
        // The full level's finish lies at (30, 0, 30), past the turn toward +z, and is four units
        // wide across x.
        Solid(Make("Finish", "finish", 30, 0, 30), true, new Vector3(4, 2, 1));
    }
}

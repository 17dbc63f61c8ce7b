/*
 * Scripted play of the game through Program.Command, one xUnit test per behaviour, each then
 * checking scene objects looked up by name in Program.named. Commands press, drag and release the
 * finger at screen points, step frames, press keys, restart, and hide or show the app. Assertions
 * read positions, animator parameters, parents and active flags, so every expected value depends
 * on the scene built by Program.Start and on how many frames ran.
 */
using Facebook.Unity;
using UnityEngine;
using Xunit;

// The stand-ins hold static state, so the tests run one at a time, each from a fresh scene 0.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// A property, not a cached field, because a restart replaces Program.player and the tests must
    /// read the current one.
    /// </summary>
    PlayerMove player => Program.player;

    /// <summary>
    /// xUnit builds a new instance per test, so this resets the time scale and mouse state a
    /// previous test may have changed before the scene is rebuilt.
    /// </summary>
    public GameTests()
    {
        Time.timeScale = 1;
        Input.SetMouseButton(false);
        Program.Start();
    }

    static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Command(line);
        }
    }

    /// <summary>
    /// List.Find gives null when no object has the name, which KeysLoadLevels relies on; Get and
    /// Parent would then throw instead.
    /// </summary>
    static GameObject Find(string name) => Program.named.Find(o => o.name == name);

    static T Get<T>(string name) => Find(name).GetComponent<T>();

    static string Parent(string name) => Find(name).transform.parent.gameObject.name;

    [Fact]
    public void RunsOnlyWhileTheFingerIsDown()
    {
        // Holding at 540,960 with no drag runs straight along +x, which a mesh yaw of 90 confirms.
        Play("down 540 960", "frames 30");
        Assert.True(player.transform.position.x > 3);
        Assert.Equal(0, player.transform.position.z);
        Assert.Equal(1, player.playerAnim.GetFloat("Speed_f"));
        Assert.Equal(90, Program.Yaw(player.playerMesh.transform));
        // One frame after release records x, and the next 20 frames must leave it unchanged.
        Play("up", "frames 1");
        float x = player.transform.position.x;
        Play("frames 20");
        Assert.Equal(x, player.transform.position.x);
        Assert.Equal(0, player.playerAnim.GetFloat("Speed_f"));
    }

    [Fact]
    public void TurnsOnceAtTheTurnPointAndTheCameraTurnsAtTheRoadsEnd()
    {
        // A 61-pixel drag left moves the player off the obstacle line; after 240 frames it should
        // have turned at x 30 (checked to one decimal) and travelled along +z, with the camera
        // back at yaw 0 and following z.
        Play("down 540 960", "frames 10", "move 479 960", "frames 240", "up", "frames 20");
        Assert.Equal(30, player.transform.position.x, 1);
        Assert.True(player.transform.position.z > 3);
        Assert.True(player.whereToGo.z > 0 && player.whereToGo.x == 0);
        Assert.Equal(0, Program.Yaw(player.playerMesh.transform));
        Assert.Equal(0, Program.Yaw(Program.cameraRig.transform));
        Assert.Equal(player.transform.position.z, Program.cameraRig.transform.position.z, 1);
        // Passing the same turn point again changes nothing.
        Get<PlayerDestinationManager>("TurnPoint").whereToMove = 2;
        player.transform.position = new Vector3(30, 0, 20);
        Play("frames 3");
        player.transform.position = new Vector3(30, 0, 0);
        Play("frames 3");
        Assert.True(player.whereToGo.z > 0 && player.whereToGo.x == 0);
    }

    [Fact]
    public void AnIndexOutsideZeroToThreeLeavesHeadingAndCamera()
    {
        // Indices 4 and -1 lie outside 0 to 3, so the +x heading, camera rotation 1 and yaw 90
        // must survive the turn point and road end.
        Get<PlayerDestinationManager>("TurnPoint").whereToMove = 4;
        Get<CameraTurnManager>("RoadEnd").whereToGo = -1;
        Play("down 540 960", "frames 10", "move 479 960", "frames 200");
        Assert.True(player.whereToGo.x > 0 && player.whereToGo.z == 0);
        Assert.Equal(1, Program.cameraRig.currentRotation);
        Assert.Equal(90, Program.Yaw(Program.cameraRig.transform));
    }

    [Fact]
    public void LosesOnceOnAnObstacleAndCannotWinAfter()
    {
        // 90 frames of holding with no drag reach an obstacle and end the game.
        Play("down 540 960", "frames 90");
        Assert.True(GameStateMng.instance.isGameEnded);
        Assert.True(player.playerAnim.GetBool("Death_b"));
        Assert.True(Find("CarPusher").activeSelf);
        Assert.Equal(3, Program.cameraRig.currentRotation);
        Assert.True(Program.pusher.isGameEnded);
        Assert.Equal(0, Get<ParticleSystemForceField>("Tornado").length);
        Assert.False(Get<ParticleSystem>("Tornado").isPlaying);
        Vector3 stopped = player.transform.position;
        Vector3 pusher = Program.pusher.transform.position;
        // Input after the loss must move neither the player nor the pusher.
        Play("move 300 960", "frames 20");
        Assert.Equal(stopped, player.transform.position);
        Assert.Equal(pusher, Program.pusher.transform.position);
        // Winning after a loss must not set Animation_int, and a second loss must not turn the
        // camera again.
        GameStateMng.instance.WonTheGame();
        GameStateMng.instance.LooseTheGame();
        Assert.Equal(0, player.playerAnim.GetInteger("Animation_int"));
        Assert.Equal(3, Program.cameraRig.currentRotation);
    }

    [Fact]
    public void PushesTheObstacleOffTheRoadAndWinsOnceAtTheFinish()
    {
        // The path climbs from the test output folder to example/play.txt, whose lines are fed one
        // command at a time.
        foreach (string line in System.IO.File.ReadAllLines("../../../../example/play.txt"))
        {
            Play(line);
        }
        Assert.True(System.Math.Abs(Find("Barrel").transform.position.z) > 5);
        Assert.False(Get<ObsticleMove>("Barrel").isInRange);
        Assert.True(GameStateMng.instance.isGameEnded);
        Assert.Equal(2, player.playerAnim.GetInteger("Animation_int"));
        Assert.Equal(0, player.playerAnim.GetFloat("Speed_f"));
        Assert.Equal(3, Program.cameraRig.currentRotation);
        Assert.True(Program.pusher.isGameEnded);
        Assert.False(Get<ParticleSystem>("Tornado").isPlaying);
        // Losing after a win must leave Death_b unset and CarPusher hidden.
        GameStateMng.instance.LooseTheGame();
        Assert.False(player.playerAnim.GetBool("Death_b"));
        Assert.False(Find("CarPusher").activeSelf);
    }

    [Fact]
    public void RestartReloadsSceneZeroWithOneGameStateAndLiveHandlers()
    {
        Assert.Equal(60, Application.targetFrameRate);
        GameStateMng first = GameStateMng.instance;
        PlayerMove oldPlayer = player;
        // The restart needs one frame before the new scene exists.
        Play("down 540 960", "frames 20", "restart", "frames 1");
        // Assert.True with == is used because the overloaded equality reports destroyed objects as
        // null, while Assert.Null would still see the live reference.
        Assert.True(first == null);
        Assert.True(oldPlayer == null);
        Assert.NotSame(first, GameStateMng.instance);
        Assert.Equal(0, player.transform.position.x);
        // A second GameState copy compares equal to null, so a duplicate does not survive.
        GameObject second = Object.Instantiate(Find("GameState"), Vector3.zero, Quaternion.identity, null);
        Assert.True(second == null);
        // The win event must reach the new player, not the destroyed one.
        GameStateMng.instance.WonTheGame();
        Assert.True(player.isGameEnded);
        Assert.False(oldPlayer.isGameEnded);
    }

    [Fact]
    public void DragMovesThePusherTurnedByTheCameraPlusThePlayersTravel()
    {
        Play("down 540 960", "frames 5", "move 479 960", "frames 5");
        Vector3 offset = Program.pusher.transform.position - player.transform.position;
        Assert.Equal(6, offset.x, 3);
        // The drag is 61 pixels (540 to 479); 61/1080 of 32 is about 1.807, so z is about -1.193
        // while x stays 6.
        Assert.Equal(-3 + 61f / 1080 * 32, offset.z, 3);
    }

    [Fact]
    public void MovingObstaclesPatrolSpinAndFallOnceThePusherTouches()
    {
        Play("frames 120");
        // After 120 frames the ranges allow 0.1 either side of 8 to 12 for Patrol and 2 to 6 for
        // Lift.
        Assert.InRange(Find("Patrol").transform.position.x, 7.9f, 12.1f);
        Assert.InRange(Find("Lift").transform.position.y, 1.9f, 6.1f);
        Assert.NotEqual(0, Program.Yaw(Find("Spinner").transform));
        Assert.NotEqual(0, Program.Yaw(Find("Tornado").transform));
        // Once the pusher touches Patrol, its x must freeze while y falls.
        Program.pusher.transform.position = Find("Patrol").transform.position;
        Play("frames 2");
        float x = Find("Patrol").transform.position.x, y = Find("Patrol").transform.position.y;
        Play("frames 10");
        Assert.Equal(x, Find("Patrol").transform.position.x);
        Assert.True(Find("Patrol").transform.position.y < y);
    }

    [Fact]
    public void SpawnerLaunchesTheOldestOfItsPoolEverySpawnRate()
    {
        // ToArray fixes the pool's order so pool[2] names the same object after launches.
        GameObject[] pool = Get<Obstacle_Spawner>("Spawner").spawnedObjects.ToArray();
        Assert.Equal(3, pool.Length);
        Assert.Single(pool, o => o.activeSelf);
        // After 125 frames every pooled object has been launched at least once.
        Play("frames 125");
        Assert.All(pool, o => Assert.True(o.activeSelf));
        Play("frames 60");
        // pool[2] is launched again and should be just above its start and still rising.
        Assert.InRange(pool[2].transform.localPosition.y, 0.01f, 0.5f);
        Assert.True(pool[2].GetComponent<Rigidbody>().velocity.y > 4);
    }

    [Fact]
    public void GridMakesTenByThirtyCopiesUnderItself()
    {
        Transform grid = Find("Grid").transform;
        // Ten by thirty gives 300 children; comparing ToString avoids exact float equality for the
        // last copy at index 299.
        Assert.Equal(300, grid.children.Count);
        Assert.Equal(new Vector3(9, 5, 29).ToString(), grid.children[299].position.ToString());
    }

    [Fact]
    public void ObstaclesWakeOnceForGood()
    {
        // Crate wakes with time, Dropper when the player passes near it, Block when the pusher
        // touches it, and each stays non-kinematic after its trigger is gone.
        Assert.True(Get<Rigidbody>("Crate").isKinematic);
        Play("frames 30");
        Assert.False(Get<Rigidbody>("Crate").isKinematic);
        Assert.True(Get<Rigidbody>("Dropper").isKinematic);
        player.transform.position = new Vector3(30, 0, 11);
        Play("frames 2");
        player.transform.position = Vector3.zero;
        Play("frames 2");
        Assert.False(Get<Rigidbody>("Dropper").isKinematic);
        Assert.True(Get<Rigidbody>("Block").isKinematic);
        Program.pusher.transform.position = Find("Block").transform.position;
        Play("frames 2");
        Assert.False(Get<Rigidbody>("Block").isKinematic);
    }

    [Fact]
    public void GoldAndRidersMoveUnderTheStaticParent()
    {
        // Gold stays under GoldRow until the player runs, and Rider stays on Patrol until the
        // pusher touches it.
        Play("frames 5");
        Assert.Equal("GoldRow", Parent("Gold1"));
        Play("down 540 960", "frames 25");
        Assert.Equal("StaticParent", Parent("Gold1"));
        Assert.Equal("StaticParent", Parent("Gold2"));
        Assert.Equal("Patrol", Parent("Rider"));
        Program.pusher.transform.position = Find("Rider").transform.position;
        Play("frames 2");
        Assert.Equal("StaticParent", Parent("Rider"));
    }

    [Fact]
    public void ObjectDeactiverHidesItsObjectAfterOneSecond()
    {
        // Still visible at frame 50 and hidden by frame 65, which brackets one second at the 60
        // frames asserted in the restart test.
        Play("frames 50");
        Assert.True(Find("Hint").activeSelf);
        Play("frames 15");
        Assert.False(Find("Hint").activeSelf);
    }

    [Fact]
    public void KeysLoadLevelsAndTurnTheCamera()
    {
        // Two frames are needed because a scene loads at the start of the next frame; level 2 has
        // no TurnPoint and its Finish sits at x 24.
        Play("key 2", "frames 2");
        Assert.Null(Find("TurnPoint"));
        Assert.Equal(24, Find("Finish").transform.position.x);
        Play("key 3", "frames 1");
        Assert.Equal(2, Program.cameraRig.currentRotation);
        Play("key 4", "frames 1");
        Assert.Equal(3, Program.cameraRig.currentRotation);
        Play("key 1", "frames 2");
        Assert.NotNull(Find("TurnPoint"));
    }

    [Fact]
    public void FacebookStartsOnceLogsActivationsAndPausesWhileHidden()
    {
        // The restart adds exactly one activation, hiding sets the time scale to 0 so 90 frames
        // neither move the player nor hide Hint, and showing resumes both.
        int activations = FB.activations;
        Play("restart", "frames 1");
        Assert.True(FB.IsInitialized);
        Assert.Equal(activations + 1, FB.activations);
        Play("down 540 960", "hide", "frames 90");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, player.transform.position.x);
        Assert.True(Find("Hint").activeSelf);
        Play("show", "frames 30");
        Assert.Equal(1, Time.timeScale);
        Assert.True(player.transform.position.x > 0);
    }
}

/*
 * Tests that drive the game's scenes frame by frame and check the resulting objects, scores and
 * saved preferences. The constructor resets the shared Host and calls Program.Setup before every
 * test. Play then loads a level, and Host.Frame or Host.Run advance time. Objects are looked up by
 * name in Host.Scene. TapAt turns world points into screen taps, Spawn instantiates prefabs, and
 * Park and Collect set up scoring without the level's own items getting in the way.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the example's levels and plays them through the engine stand-in.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a fresh instance for every test, so each one starts from Host.Reset followed by
    /// Program.Setup.
    /// </summary>
    public GameTests()
    {
        Host.Reset();
        Program.Setup();
    }

    /// <summary>
    /// Returns null when nothing matches, which is how tests detect that an object has gone; with
    /// duplicate names the first match wins.
    /// </summary>
    private static GameObject Find(string name) => Host.Scene.FirstOrDefault(o => o.name == name);

    /// <summary>
    /// A null parent counts matches anywhere; otherwise only direct children of that parent are
    /// counted.
    /// </summary>
    private static int Count(string name, Transform parent = null) =>
        Host.Scene.Count(o => o.name == name && (parent == null || o.transform.parent == parent));

    /// <summary>
    /// Fails with a NullReferenceException if no object has that name.
    /// </summary>
    private static string Text(string name) => Find(name).GetComponent<TextMesh>().text;

    /// <summary>
    /// Loads the level the way the scripts do, then runs its first frame.
    /// </summary>
    private static void Play(int level)
    {
        Application.LoadLevel(level);
        Host.Frame();
        Host.Frame();
    }

    /// <summary>
    /// Taps the screen where the camera at the origin shows the world point (x, y).
    /// </summary>
    private static void TapAt(float x, float y)
    {
        // Maps world x in ±25/3 onto 0..800 and y in ±5 onto 0..480, the same half-extents the
        // walls test expects. For example, (3, -2) gives (0.36 + 1) * 400 = 544 and (-0.4 + 1) *
        // 240 = 144. The frame lets the tap be handled.
        Host.Tap((x * 3 / 25 + 1) * 400, (y / 5 + 1) * 240);
        Host.Frame();
    }

    private static GameObject Spawn(string asset, Vector3 position) =>
        (GameObject)UnityEngine.Object.Instantiate(Resources.Load(asset), position, Quaternion.identity);

    /// <summary>
    /// Holds the pigeon still far below the band where the fences drop their items.
    /// </summary>
    private static GameObject Park()
    {
        GameObject pigeon = Find("Pigeon");
        // Setting dir as well as position keeps touch steering from pulling the pigeon back up.
        pigeon.GetComponent<PigeonInputTouch>().dir = pigeon.transform.position = new Vector3(-5, -50, 0);
        return pigeon;
    }

    private static void Collect(GameObject pigeon)
    {
        // The item appears on top of the pigeon, and the frame lets the pickup register.
        Spawn("Collectable", pigeon.transform.position);
        Host.Frame();
    }

    [Fact]
    public void LoadingHandsOverToTheMenuAfterThreeSeconds()
    {
        Play(0);
        // The loading screen must still exist at 2.9 s and be gone by 3.1 s.
        Host.Run(2.9f);
        Assert.NotNull(Find("Loading"));
        Host.Run(0.2f);
        Assert.Null(Find("Loading"));
        Assert.NotNull(Find("PlayBtn"));
    }

    [Fact]
    public void PlayButtonSendsAPigeonRightAndStartsTheGame()
    {
        Play(1);
        // Taps at (0, 3) and (6, -4) must not start the game; only (3, -2) spawns the pigeon.
        TapAt(0, 3);
        TapAt(6, -4);
        Assert.Null(Find("Pigeon"));
        TapAt(3, -2);
        GameObject pigeon = Find("Pigeon");
        Host.Run(0.5f);
        Assert.True(pigeon.transform.position.x > 5);
        // The hunter appears only after the first half second, somewhere by 1 s.
        Assert.Null(Find("Target"));
        Host.Run(0.5f);
        Assert.NotNull(Find("Target"));
    }

    [Fact]
    public void HintMovesWhenTappedAndGoesOnTheSecondTapOrAfterFiveTouches()
    {
        Play(2);
        // Removes every collectable so no pickup interferes with the taps.
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("Collectable"))
            UnityEngine.Object.Destroy(item);
        Host.Frame();
        GameObject hint = Find("Hint");
        Vector3 first = hint.transform.position = new Vector3(-1, 1, -9);
        // A tap away from the hint leaves it in place.
        TapAt(-3, 3);
        Assert.Equal(first, hint.transform.position);
        TapAt(first.x, first.y);
        Vector3 second = hint.transform.position;
        // A tap on the hint moves it into the lower-right quadrant, to a new spot.
        Assert.True(second.y <= 0 && second.x >= 0 && !first.Equals(second));
        TapAt(second.x, second.y);
        // Destroyed objects compare as false through Unity's bool conversion.
        Assert.False(hint);

        Play(2);
        hint = Find("Hint");
        // Four taps elsewhere leave the hint; the fifth removes it.
        for (int i = 0; i < 4; i++)
            TapAt(-8, -4.5f);
        Assert.True(hint);
        TapAt(-8, -4.5f);
        Assert.False(hint);
    }

    [Fact]
    public void MenuShowsTheSavedScores()
    {
        PlayerPrefs.SetInt("lastScore", 4);
        Play(1);
        Assert.Equal("Last Score :  4", Text("lastScore"));
        // highScore was never set, so it reads 0. The expected text keeps the double space.
        Assert.Equal("High Score :  0", Text("highScore"));
    }

    [Fact]
    public void PigeonFliesToTheTapAndFacesIt()
    {
        Play(2);
        Transform pigeon = Find("Pigeon").transform;
        TapAt(-7, -1);
        Host.Run(1);
        Assert.Equal(-7, pigeon.position.x, 1);
        Assert.Equal(-1, pigeon.position.y, 1);
        // Flying left leaves localScale.x negative; a tap to the right flips it positive.
        Assert.True(pigeon.localScale.x < 0);
        TapAt(-6, -1);
        Assert.True(pigeon.localScale.x > 0);
    }

    [Fact]
    public void MouseTargetFollowsTheHeldButton()
    {
        Play(1);
        PigeonInputMouse mouse = new GameObject("Mouse").AddComponent<PigeonInputMouse>();
        // The screen centre (400, 240) maps to the world origin.
        Host.Mouse(true, new Vector3(400, 240, 0));
        Host.Frame();
        Assert.Equal(0, mouse.dir.x, 3);
        Assert.Equal(0, mouse.dir.y, 3);
        // With the button released, a tap at the far corner must not move dir.
        Host.Mouse(false, new Vector3(800, 480, 0));
        Host.Frame();
        Assert.Equal(0, mouse.dir.x, 3);
    }

    [Fact]
    public void PigeonCollectsAnItemWithThePickupSound()
    {
        Play(2);
        GameObject pigeon = Park();
        int before = pigeon.GetComponent<Pigeon>().getScore();
        GameObject item = Spawn("Collectable", pigeon.transform.position);
        Host.Frame();
        Assert.False(item);
        Assert.Equal(before + 1, pigeon.GetComponent<Pigeon>().getScore());
        AudioSource[] sounds = pigeon.transform.GetComponents<AudioSource>();
        // The second AudioSource is the pickup sound; the first must stay silent.
        Assert.True(sounds[1].isPlaying && !sounds[0].isPlaying);
    }

    [Fact]
    public void ScoreIsShownAndSavedOnceThePigeonIsGone()
    {
        int best = 0;
        // PlayerPrefs persist across both rounds, so the lower second score must leave highScore
        // at the first round's total.
        foreach (int collected in new[] { 3, 1 })
        {
            Play(2);
            GameObject pigeon = Park();
            // Adds to whatever score the pigeon starts with rather than assuming zero.
            int score = pigeon.GetComponent<Pigeon>().getScore() + collected;
            for (int i = 0; i < collected; i++)
                Collect(pigeon);
            Host.Frame();
            Assert.Equal(score.ToString(), Text("Score"));
            // A frame with the pigeon alive must not overwrite the sentinel -1.
            PlayerPrefs.SetInt("lastScore", -1);
            Host.Frame();
            Assert.Equal(-1, PlayerPrefs.GetInt("lastScore", 0));
            UnityEngine.Object.Destroy(pigeon);
            Host.Run(0.1f);
            best = Math.Max(best, score);
            Assert.Equal(score, PlayerPrefs.GetInt("lastScore", 0));
            Assert.Equal(best, PlayerPrefs.GetInt("highScore", 0));
        }
    }

    [Fact]
    public void FencesScrollDropItemsAndRenewOnTheirWrap()
    {
        Play(2);
        Transform fence1 = Find("Fence1").transform, fence2 = Find("Fence2").transform;
        // Only Fence1 starts with items, and it carries exactly one guard.
        Assert.NotEqual(0, Count("Collectable", fence1));
        Assert.Equal(0, Count("Collectable", fence2));
        Park();
        GameObject guard = Host.Scene.Single(o => o.name == "Police" && o.transform.parent == fence1);
        float x = fence1.position.x;
        Host.Frame();
        Assert.True(fence1.position.x < x);

        // Places Fence1 past the left wrap point at -16.6 and Fence2 where it drops items.
        fence2.position = new Vector3(0.3f, -4, 0);
        fence1.position = new Vector3(-16.6f, -4, 0);
        Host.Run(0.2f);
        // Fence2 drops between 3 and 7 items, while Fence1 jumps beyond x = 16 with its items
        // cleared and its guard replaced by one new guard.
        Assert.InRange(Count("Collectable", fence2), 3, 7);
        Assert.Equal(0, Count("Collectable", fence1));
        Assert.True(fence1.position.x > 16);
        Assert.False(guard);
        Assert.Equal(1, Count("Police", fence1));

        // With the pigeon gone, the fences stop scrolling.
        UnityEngine.Object.Destroy(Find("Pigeon"));
        Host.Frame();
        x = fence1.position.x;
        Host.Frame();
        Assert.Equal(x, fence1.position.x);
    }

    [Fact]
    public void GuardsMayJumpAtTheCentreAndCatchThePigeon()
    {
        Play(2);
        // Sixty guards at each spot, far below play, make both the jump and no-jump outcomes at x
        // = 0 show up. Guards at x = 3 never jump.
        GameObject[] central = Enumerable.Range(0, 60).Select(i => Spawn("Police", new Vector3(0, -20, 0))).ToArray();
        GameObject[] aside = Enumerable.Range(0, 60).Select(i => Spawn("Police", new Vector3(3, -30, 0))).ToArray();
        Host.Frame();
        Assert.Contains(central, g => g.rigidbody2D.velocity.y > 0);
        Assert.Contains(central, g => g.rigidbody2D.velocity.y == 0);
        Assert.All(aside, g => Assert.Equal(0, g.rigidbody2D.velocity.y));

        GameObject pigeon = Find("Pigeon");
        Spawn("Police", pigeon.transform.position);
        Host.Frame();
        Assert.False(pigeon);
        Transform cage = Find("Cage").transform;
        // The cage appears one unit above where the pigeon was caught and rises.
        Assert.Equal(pigeon.transform.position.y + 1, cage.position.y, 1);
        Assert.True(cage.GetComponent<Rigidbody2D>().velocity.y > 0);
    }

    [Fact]
    public void HunterFiresAtThePigeonKillsItAndReturnsToTheMenu()
    {
        Play(2);
        Host.Run(0.5f);
        GameObject pigeon = Find("Pigeon"), target = Find("Target");
        // A hunter 1.2 units away fires: a sound, one bullet hole and alpha 0.85. At 4 units away
        // the alpha drops to 0.3.
        target.transform.position = pigeon.transform.position + new Vector3(1.2f, 0, 0);
        Host.Frame();
        Assert.True(target.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, Count("BulletHole"));
        Assert.Equal(0.85f, target.GetComponent<Renderer>().material.color.a);
        target.transform.position = pigeon.transform.position + new Vector3(4, 0, 0);
        Host.Frame();
        Assert.Equal(0.3f, target.GetComponent<Renderer>().material.color.a);

        // Overlapping the pigeon kills it and leaves featherCount FeatherOld objects. The menu
        // follows about three seconds later.
        target.transform.position = pigeon.transform.position;
        Host.Frame();
        Assert.False(pigeon);
        Assert.Equal(pigeon.GetComponent<Pigeon>().featherCount, Count("FeatherOld"));
        Host.Run(2.9f);
        Assert.NotNull(Find("Target"));
        Host.Run(0.2f);
        Assert.NotNull(Find("PlayBtn"));
    }

    [Fact]
    public void HunterDashesRightWhenLevelWithThePigeonAndSpeedsUp()
    {
        Play(2);
        GameObject pigeon = Find("Pigeon"), target = Find("Target");
        Target hunter = target.GetComponent<Target>();
        target.transform.position = pigeon.transform.position - new Vector3(3, 0, 0);
        Host.Frame();
        // Level with the pigeon and 3 units to its left, the hunter dashes right at speed × 3.3 =
        // 1.5 × 3.3 = 4.95.
        Assert.Equal(1.5f * 3.3f, target.rigidbody2D.velocity.x, 3);
        Assert.Equal(0, target.rigidbody2D.velocity.y);

        // Steers the pigeon toward a far corner for the long run.
        pigeon.GetComponent<PigeonInputTouch>().dir = new Vector3(-1000, 1000, 0);
        Host.Run(19.9f);
        // Speed stays 1.5 until 20 s have passed, then becomes 1.8.
        Assert.Equal(1.5f, hunter.speed);
        Host.Run(0.2f);
        Assert.Equal(1.8f, hunter.speed, 3);
    }

    [Fact]
    public void CloudsDriftLeftAndLoop()
    {
        Play(1);
        Transform cloud = Find("Clouds1").transform;
        float x = cloud.position.x;
        Host.Frame();
        Assert.True(cloud.position.x < x);
        // Past -16.6 a cloud wraps beyond x = 16, like the fences.
        cloud.position = new Vector3(-16.6f, 3.5f, 0);
        Host.Run(0.5f);
        Assert.True(cloud.position.x > 16);
    }

    [Fact]
    public void WallsStandAtTheScreenEdges()
    {
        Play(2);
        Assert.Equal(-25 / 3f, Find("leftBound").transform.position.x, 3);
        Assert.Equal(25 / 3f, Find("rightBound").transform.position.x, 3);
        Assert.Equal(5, Find("topBound").transform.position.y, 3);
    }

    [Fact]
    public void BulletHoleFadesOverTwoSecondsAndGoes()
    {
        // Spawned without loading a level, the hole reads alpha 0.5 halfway through its two
        // seconds and is gone by 2.05 s.
        GameObject hole = Spawn("BulletHole", new Vector3(0, 0, 0));
        Host.Run(1);
        Assert.Equal(0.5f, hole.GetComponent<Renderer>().material.color.a, 2);
        Host.Run(1.05f);
        Assert.False(hole);
    }

    [Fact]
    public void MenuShowsOneInterstitialOnceLoaded()
    {
        // Captures console output to count the reports of a shown interstitial.
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Play(1);
        Host.Run(1);
        Assert.Single(output.ToString().Split('\n'), line => line.StartsWith("interstitial YOUR_AD_UNIT_ID shown"));
    }
}

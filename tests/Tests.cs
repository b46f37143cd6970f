using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from fresh saved preferences and a fresh scene, driven through the start's API.
public abstract class Fresh
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one and resets the
    /// static state a previous test can leave behind: saved prefs, the hint flags, the event log,
    /// and a timeScale that a pause or game-over left at 0.
    /// </summary>
    protected Fresh()
    {
        PlayerPrefs.DeleteAll();
        PlayerRelativeControl1.showSingleJumpHint = PlayerRelativeControl1.showSlideDownHint = PlayerRelativeControl1.showDoubleJumpHint = false;
        Game.Events.Clear();
        Time.timeScale = 1;
    }

    /// <summary>
    /// These are looked up by name on every use because each Load builds a new scene; Find skips
    /// inactive objects, so they are null when the object is hidden or destroyed.
    /// </summary>
    protected static GameObject Runner => GameObject.Find("Turtle");
    protected static Vector3 At => Runner.transform.position;
    protected static string State => ((Animator)Runner.GetComponent(typeof(Animator))).state;
    protected static SmoothFollow Follow => (SmoothFollow)GameObject.Find("Main Camera").GetComponent(typeof(SmoothFollow));

    // One more frame, then what it drew.
    protected static string Shown()
    {
        Game.Wait(1 / 60f);
        return Game.Show();
    }

    protected static void Until(Func<bool> done)
    {
        // 7200 frames of 1/60 s cap a wait at 120 seconds of game time; when the condition never
        // holds this returns quietly and the following assert is what fails.
        for (int i = 0; i < 7200 && !done(); i++) Game.Wait(1 / 60f);
    }

    // Loads the run (hints already seen unless asked) and taps to start it.
    protected static void Run(bool hints = false)
    {
        // With these three keys at 1 the hints count as already seen, so no hint freezes time
        // mid-run; TutorialHints shows fsj and fsd becoming 1 once their hint is answered.
        if (!hints) foreach (var k in new[] { "fsj", "fsd", "fdj" }) PlayerPrefs.SetInt(k, 1);
        Game.Load("RingRunway");
        // One frame runs before the tap, so the scene is live when the tap that starts the run
        // arrives.
        Game.Wait(1 / 60f);
        Game.Tap(640, 400);
    }

    // Jumps the low hurdle and rolls under the bar.
    protected static void PastHurdles()
    {
        // Positions are the runner's z: the jump is made at 75 and the roll at 100, matching where
        // SwipeUpJumpsAndLands and CameraTriggers expect the obstacles.
        Until(() => At.z >= 75);
        Game.Swipe(true);
        Until(() => At.z >= 100);
        Game.Swipe(false);
    }

    // Runs into the low hurdle and waits for the panel, which freezes time.
    protected static void Die() => Until(() => Time.timeScale == 0);
}

public class Jobs : Fresh
{
    [Fact]
    public void MainMenu()
    {
        Game.Load("mainmenu");
        Assert.Contains("texture title", Shown());
        Assert.Contains("loop bg_music", Game.Show());
        Game.Tap(1200, 440);
        // A music pref of 1 means music off, so the bg_music loop is gone from the next frame.
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.DoesNotContain("loop bg_music", Shown());
        Game.Tap(1200, 440);
        Assert.Contains("loop bg_music", Shown());
        Game.Tap(1200, 540);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Game.Tap(1200, 540);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        // The log is cleared here so the help tap can be matched as an exact one-event sequence.
        Game.Events.Clear();
        Game.Tap(1200, 640);
        Assert.Equal(new[] { "sound click_sound" }, Game.Events);
        Assert.Contains("texture help_bg", Shown());
        Game.Tap(10, 10);
        Assert.Contains("texture title", Shown());
        Game.Tap(1200, 640);
        Game.Escape();
        Assert.Contains("texture title", Shown());
        // Escape on the title opens the quit dialog and a second escape closes it; 860,460 cancels
        // it and 480,460 logs quit.
        Game.Escape();
        Assert.Contains("texture quit_bg", Shown());
        Game.Escape();
        Assert.Contains("texture title", Shown());
        Game.Escape();
        Game.Tap(860, 460);
        Assert.Contains("texture title", Shown());
        Game.Escape();
        Game.Tap(480, 460);
        Assert.Contains("quit", Game.Events);
        Game.Escape();
        Game.Events.Clear();
        Game.Tap(500, 500);
        Assert.Contains("texture load_text", Shown());
        Assert.Equal(new[] { "sound click_sound", "load RingRunway" }, Game.Events);
    }

    [Fact]
    public void PopupPlayLoadsRunAtNormalSpeed()
    {
        Game.Load("mainmenu");
        Assert.Contains("button play (640, 533.3, 256, 256)", Shown());
        // timeScale is forced to 0 first to show that pressing play restores normal speed.
        Time.timeScale = 0;
        Game.Tap(700, 700);
        Assert.Contains("load RingRunway", Game.Events);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void FirstTapStartsTheRun()
    {
        Run();
        Assert.Equal("Run Cat", State);
        Assert.True(Follow.enabled);
        Game.Wait(2);
        // About 10 units of z per second, with the camera trailing 67 to 69 units behind.
        Assert.InRange(At.z, 19, 22);
        Assert.InRange(Follow.transform.position.z, At.z - 69, At.z - 67);
        Assert.Contains("label 9 (1090, 70", Shown());
    }

    [Fact]
    public void SwipeUpJumpsAndLands()
    {
        Run();
        Until(() => At.z >= 75);
        Game.Swipe(true);
        // The jump sound is logged between 0.3 and 0.6 s after the swipe, not at the swipe itself.
        Game.Wait(0.3f);
        Assert.Equal("Jump Up Cat", State);
        Assert.True(At.y > 1);
        Assert.DoesNotContain("sound jump", Game.Events);
        Game.Wait(0.3f);
        Assert.Contains("sound jump", Game.Events);
        Until(() => State == "Run Cat");
        Assert.True(At.y < 0.1f && At.z > 86);
        Game.Wait(0.1f);
        // A swipe just after landing switches state within the same call, before any frame runs.
        Game.Swipe(true);
        Assert.Equal("Jump Up Cat", State);
    }

    [Fact]
    public void SwipeDownRolls()
    {
        Run();
        var body = (CharacterController)Runner.GetComponent(typeof(CharacterController));
        Game.Wait(1);
        Game.Swipe(false);
        Assert.Contains("sound duck", Game.Events);
        Game.Wait(0.1f);
        Assert.Equal("Rolling Cat", State);
        // Rolling lowers the controller from 1.25 to 0.9, and both height and state come back
        // within a second.
        Assert.Equal(0.9f, body.height);
        Game.Wait(1);
        Assert.Equal("Run Cat", State);
        Assert.Equal(1.25f, body.height);
    }

    [Fact]
    public void CoinCountsAndComesBack()
    {
        Run();
        var start = Time.time;
        Until(() => PlayerRelativeControl1.coinCount == 1);
        Assert.Contains("sound coin", Game.Events);
        // The run's time counter stays about 2 ahead of the game time elapsed since the start.
        Assert.InRange(PlayerRelativeControl1.time - (Time.time - start), 2, 2.05f);
        var coin = GameObject.scene.Single(g => g.name == "Coin" && !g.activeSelf);
        var taken = Time.time;
        Until(() => At.z > 47);
        // Stop keeps the runner off the hurdle during the long wait; the coin must reappear
        // between 89.5 and 90.5 s after it was taken.
        Runner.SendMessage("Stop");
        Game.Wait(89.5f - (Time.time - taken));
        Assert.False(coin.activeSelf);
        Game.Wait(1);
        Assert.True(coin.activeSelf);
    }

    [Fact]
    public void StarSpinsAndIsTaken()
    {
        Run();
        var star = GameObject.Find("Star");
        var angle = star.transform.eulerAngles.y;
        Game.Wait(1);
        // The star turns about 60 degrees per second.
        Assert.InRange(star.transform.eulerAngles.y - angle, 59, 61);
        // !star turns true once the star is destroyed, through Object's bool conversion; the
        // sparkle is a prefab copy, hence the (Clone) suffix.
        Until(() => !star);
        Assert.NotNull(GameObject.Find("Sparkle(Clone)"));
        Assert.Null(GameObject.Find("Star"));
    }

    [Fact]
    public void HurdleEndsTheRun()
    {
        Run();
        Until(() => State == "Dead");
        Assert.Contains("sound murda", Game.Events);
        // Death switches the camera to height 140 and distance 110.
        Assert.Equal((140f, 110f), (Follow.Cam_y, Follow.dis_));
        var stopped = At;
        // The runner stays still after death, and the panel appears between about 2.1 and 2.3 s
        // after it.
        Game.Wait(2.1f);
        Assert.True(At == stopped);
        Assert.DoesNotContain("texture gameover", Shown());
        Game.Wait(0.2f);
        var s = Shown();
        // Score is the ceiling of time times 4.167: time 7.2 gives 30.0024, shown as 31; the same
        // value becomes the saved best.
        var score = Mathf.CeilToInt(PlayerRelativeControl1.time * 4.167f);
        Assert.Contains("texture gameover", s);
        Assert.Contains("label 2 (355", s);
        Assert.Contains("label 2 (1030", s);
        Assert.Contains($"label {score} (670", s);
        Assert.Equal(score, PlayerPrefs.GetInt("high"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void GameOverButtons()
    {
        Run();
        Die();
        // 480,470 goes to the main menu and 780,470 restarts the run.
        Game.Tap(480, 470);
        Assert.Contains("load mainmenu", Game.Events);
        Run();
        Die();
        Game.Events.Clear();
        Game.Tap(780, 470);
        Assert.Contains("load RingRunway", Game.Events);
    }

    [Fact]
    public void CheckpointRevive()
    {
        // 100 coins plus a checkpoint passed before dying make the revive panel appear instead of
        // game over.
        PlayerPrefs.SetInt("cc", 100);
        Run();
        Die();
        var saved = PlayerRelativeControl1.last_position;
        Assert.InRange(saved.z, 63, 64);
        Assert.Contains("texture revive", Shown());
        // The index is moved off 0 only so the revive can be seen resetting it.
        AIScript.index = 2;
        // Reviving returns the runner to the saved checkpoint, spends all 100 coins, resets the
        // camera to 25 and 75 and resumes time.
        Game.Tap(480, 610);
        Assert.True(At == saved);
        Assert.Equal(0, AIScript.index);
        Assert.Equal(0, PlayerPrefs.GetInt("cc"));
        Assert.Equal((25f, 75f), (Follow.Cam_y, Follow.dis_));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Pause()
    {
        Run();
        Game.Escape();
        Assert.Equal(0, Time.timeScale);
        var s = Shown();
        Assert.Contains("texture gamepaused", s);
        Assert.Contains("button resume", s);
        var z = At.z;
        Game.Wait(1);
        Assert.Equal(z, At.z);
        Game.Escape();
        Assert.Equal(1, Time.timeScale);
        // 60,250 is the pause button and 930,490 resume, the same toggle as escape.
        Game.Tap(60, 250);
        Assert.Equal(0, Time.timeScale);
        Game.Tap(930, 490);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Hud()
    {
        // The best is drawn at 1090,197 under the score, and the coin count at 170,47.
        PlayerPrefs.SetInt("high", 77);
        Run();
        Until(() => PlayerRelativeControl1.coinCount == 2);
        var s = Shown();
        Assert.Contains($"label {Mathf.CeilToInt(PlayerRelativeControl1.time * 4.167f)} (1090, 70", s);
        Assert.Contains("label 77 (1090, 197", s);
        Assert.Contains("label 2 (170, 47", s);
    }

    [Fact]
    public void TutorialHints()
    {
        Run(hints: true);
        Until(() => Time.timeScale == 0);
        Assert.Contains("texture s_jump", Shown());
        var z = At.z;
        Game.Wait(1);
        Assert.Equal(z, At.z);
        Game.Swipe(true);
        Assert.Equal((1f, 1), (Time.timeScale, PlayerPrefs.GetInt("fsj")));
        Assert.DoesNotContain("texture s_jump", Shown());
        Until(() => At.z >= 75);
        Game.Swipe(true);
        Until(() => Time.timeScale == 0);
        Assert.Contains("texture slide_down", Shown());
        Game.Swipe(false);
        Assert.Equal((1f, 1), (Time.timeScale, PlayerPrefs.GetInt("fsd")));
        Until(() => Time.timeScale == 0);
        Assert.Contains("texture d_jump", Shown());
        // fsj is already 1 from the swipe above, so this second run shows no jump hint.
        Run(hints: true);
        Game.Wait(1.5f);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("texture s_jump", Game.Show());
    }

    [Fact]
    public void CameraTriggers()
    {
        Run();
        PastHurdles();
        // Each z marks a trigger the runner has just passed, each setting a new camera height and
        // distance.
        Until(() => At.z >= 126);
        Assert.Equal((140f, 110f), (Follow.Cam_y, Follow.dis_));
        Until(() => At.z >= 137);
        Assert.Equal((25f, 75f), (Follow.Cam_y, Follow.dis_));
        Until(() => At.z >= 146);
        Assert.Equal((0f, 75f), (Follow.Cam_y, Follow.dis_));
        Until(() => At.z >= 157);
        Assert.Equal((25f, 75f), (Follow.Cam_y, Follow.dis_));
    }

    [Fact]
    public void MovingBridgeCarriesTheRunner()
    {
        Game.Load("RingRunway");
        var bridge = GameObject.Find("Bridge").transform;
        Game.Wait(1);
        Assert.InRange(bridge.position.x, 2.9f, 3.1f);
        float lo = 0, hi = 0;
        // 1200 frames cover 20 s, long enough to record both ends of the bridge's swing, about 12
        // units either side.
        for (int i = 0; i < 1200; i++, Game.Wait(1 / 60f)) (lo, hi) = (Math.Min(lo, bridge.position.x), Math.Max(hi, bridge.position.x));
        Assert.InRange(hi, 12, 12.1f);
        Assert.InRange(lo, -12.1f, -12);
        Run();
        PastHurdles();
        bridge = GameObject.Find("Bridge").transform;
        // While on the bridge the runner is its child and is carried sideways; past z 201 it is
        // unparented again.
        Until(() => Runner.transform.parent == bridge);
        Game.Wait(1);
        Assert.Equal(bridge, Runner.transform.parent);
        Assert.True(Math.Abs(At.x) > 1);
        Until(() => At.z > 201);
        Assert.Null(Runner.transform.parent);
    }

    [Fact]
    public void RunningSound()
    {
        Game.Load("RingRunway");
        Assert.DoesNotContain("loop running", Shown());
        Game.Tap(640, 400);
        Assert.Contains("loop running", Shown());
        Game.Escape();
        Assert.DoesNotContain("loop running", Shown());
        Game.Escape();
        // The running loop stops while paused, and also while the music pref is 1.
        PlayerPrefs.SetInt("music", 1);
        Assert.DoesNotContain("loop running", Shown());
    }

    [Fact]
    public void FpsDisplay()
    {
        Game.Load("RingRunway");
        Game.Wait(1.1f);
        Assert.Matches(@"guitext \d+\.\dms \d+\.\d\dFPS", Game.Show());
    }

    [Fact]
    public void BackdropScaling()
    {
        Game.Load("mainmenu");
        Game.Wait(1 / 60f);
        var scale = GameObject.Find("Backdrop").transform.localScale;
        Assert.True(scale == new Vector3(1.6f, 0.1f, 1), scale.ToString());
    }

    [Fact]
    public void Circling()
    {
        Game.Load("mainmenu");
        Game.Wait(9);
        // After 9 s the moon is back at 0,0,-10.
        Assert.True((GameObject.Find("Moon").transform.position - new Vector3(0, 0, -10)).magnitude < 0.01f);
    }

    [Fact]
    public void EndGameStopsControls()
    {
        Run();
        // Ending the game removes both joysticks, stops swipes and hides the pause button.
        Runner.SendMessage("OnEndGame");
        Assert.Null(GameObject.Find("Move Joystick"));
        Assert.Null(GameObject.Find("Rotate Joystick"));
        Game.Swipe(false);
        Assert.DoesNotContain("sound duck", Game.Events);
        Assert.DoesNotContain("button pause", Shown());
    }
}

public class Rules : Fresh
{
    [Fact]
    public void Revive_NeedsCheckpointAnd100Coins_NoGivesGameOver()
    {
        // 97 coins is short of 100, a hidden checkpoint was never passed, and 860,610 declines:
        // each of the three ends in game over.
        PlayerPrefs.SetInt("cc", 97);
        Run();
        Die();
        Assert.Contains("texture gameover", Shown());
        PlayerPrefs.SetInt("cc", 100);
        Run();
        GameObject.Find("Checkpoint").SetActive(false);
        Die();
        Assert.Contains("texture gameover", Shown());
        PlayerPrefs.SetInt("cc", 100);
        Run();
        Die();
        Game.Tap(860, 610);
        Assert.Contains("texture gameover", Shown());
    }

    [Fact]
    public void SecondHurdleWithin5sPlaysNoSecondDeathSound()
    {
        PlayerPrefs.SetInt("cc", 100);
        Run();
        Die();
        // After the revive a tap starts running again, and a second death within 5 s logs no
        // second death sound.
        Game.Tap(480, 610);
        Game.Wait(0.1f);
        Game.Tap(640, 400);
        Until(() => State == "Dead");
        Assert.Single(Game.Events, "sound murda");
    }

    [Fact]
    public void GameOver_KeepsHigherBest_IgnoresEscape()
    {
        // A lower score leaves the saved best alone, and escape on the game-over panel does not
        // pause.
        PlayerPrefs.SetInt("high", 9999);
        Run();
        Die();
        Assert.Equal(9999, PlayerPrefs.GetInt("high"));
        Game.Escape();
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("texture gamepaused", Shown());
    }

    [Fact]
    public void SoundOff_NoClickCoinOrDeathSound()
    {
        // Sound pref 1 silences clicks, coins and death; only the jump hint is marked seen, and
        // the run dies with 2 coins.
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.SetInt("fsj", 1);
        Game.Load("mainmenu");
        Game.Tap(500, 500);
        Game.Wait(0.1f);
        Game.Tap(640, 400);
        Die();
        Assert.Equal(2, PlayerRelativeControl1.coinCount);
        Assert.DoesNotContain(Game.Events, e => e.StartsWith("sound"));
    }

    [Fact]
    public void WaypointIndexWrapsAtTheEndOfTheRing()
    {
        Run();
        // Index 3 wraps back to 0 as the runner passes the last waypoint.
        AIScript.index = 3;
        Game.Wait(2.2f);
        Assert.Equal(0, AIScript.index);
    }
}

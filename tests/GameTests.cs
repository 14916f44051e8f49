using System.Linq;

using UnityEngine;
using UnityEngine.SceneManagement;

using Xunit;

// The engine stand-in keeps one loaded scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The splash and the probe game, played through the start's scenes as a player types them.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Each line is handed to Program.Play, which runs its frames and prints. The screen is read
    /// again after the last line so that asserts see the final state. A line Play rejects prints
    /// the usage and runs no frame.
    /// </summary>
    private static string Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Play(line);
        }
        return Program.Screen();
    }

    /// <summary>
    /// Loads the Game scene and hides the help overlay, so that play can begin.
    /// </summary>
    private static string Ready()
    {
        Program.Load("Game");
        // The screen this returns is the baseline that later tests compare their screens against.
        return Play("Help", "Wait 1");
    }

    [Fact]
    public void AnyKeyOnTheSplashGoesOnToTheGame()
    {
        Program.Load("Splash");

        // AnyKey runs one frame after the Splash load; the screen read afterwards must already be
        // the Game scene's.
        Assert.StartsWith("Game: clock 40", Play("AnyKey"));
        Assert.Equal("Game", SceneManager.ActiveSceneName);
    }

    [Fact]
    public void HelpShowsAtStartThenFadesOutAndBackIn()
    {
        Program.Load("Game");

        Assert.Contains("help 1.00", Program.Screen());
        // Wait 0.5 is 25 frames, so each fade step here is checked after the same 25 frames.
        Assert.Contains("help 0.32", Play("Help", "Wait 0.5"));
        Assert.Contains("help off", Play("Wait 0.5"));
        Assert.Contains("help 0.68", Play("Help", "Wait 0.5"));
    }

    [Fact]
    public void FirstMoveStartsTheRoundAndPushesTheProbeUpToTheDragLimit()
    {
        Ready();

        // Wait 2 is 100 physics steps of v = (v + F * 0.02) / (1 + 0.02). With F = 1, the first
        // step gives 0.02 / 1.02 ≈ 0.0196, and 100 steps give 1 - 1.02^-100 ≈ 0.86.
        var screen = Play("Move 1 0", "Wait 2");

        Assert.StartsWith("Game: clock 38, help off, pointer off, probe (1.", screen);
        Assert.Contains("joe mess, overlay on", screen);
        Assert.Equal(Probe.GameState.Playing, Scenes.Probe.State);
        // A force of 1 against a drag of 1 nears a speed of 1.
        Assert.InRange(Scenes.Probe.Rigidbody.velocity.x, 0.8f, 1.0f);
    }

    [Fact]
    public void ClockCountsDownOnlyWhileRunningAndStopsAtZero()
    {
        Ready();

        Assert.StartsWith("Game: clock 40", Play("Wait 3"));
        Assert.StartsWith("Game: clock 39", Play("Move 0 0", "Wait 1.5"));
        // Wait 45 is 2250 frames, more than the 40 seconds the clock showed.
        Assert.StartsWith("Game: clock 0", Play("Wait 45"));
        Assert.Equal(0.0f, Scenes.Probe.Clock.TimeLeft);
    }

    [Fact]
    public void TouchingTheGoalWinsWithThreeStarsAndStopsTheClock()
    {
        Ready();

        var screen = Play("Move 1 0", "Wait 8");

        Assert.Contains("joe laugh", screen);
        Assert.Contains("end: You have successfully made the subject LAUGH!", screen);
        Assert.EndsWith("Chief Probing Officer / Enjoy the bonuses. / Press R to replay.; stars 3", screen);
        // Once won, letting go stops the probe where it is.
        Assert.Equal(screen, Play("Move 0 0", "Wait 5"));
        // The clock stands and a move does not start another round.
        var clock = Scenes.Probe.Clock.TextObject.text;
        Play("Move 0 1", "Wait 2");
        Assert.Equal(clock, Scenes.Probe.Clock.TextObject.text);
        Assert.Equal(Probe.GameState.Win, Scenes.Probe.State);
    }

    [Fact]
    public void RunningOutOfTimeLosesWithNoStarsAndIgnoresMoves()
    {
        Ready();

        var screen = Play("Move 0 0", "Wait 41");

        Assert.Contains("end: You have failed to make the subject LAUGH in the given time period.", screen);
        Assert.EndsWith("Press R to try again.; stars 0", screen);
        Play("Move 1 0", "Wait 1");
        // The earlier Move 0 0 gave no push, so an exact 0.0 shows that the later move did
        // nothing.
        Assert.Equal(0.0f, Scenes.Probe.transform.position.x);
        Assert.Equal(Probe.GameState.Lose, Scenes.Probe.State);
    }

    [Fact]
    public void RestartPutsEverythingBackToReady()
    {
        var ready = Ready();
        Play("Move 1 0", "Wait 8");

        // The whole text is compared, so clock, help, probe position, Joe, sensors and glow must
        // all match the ready screen.
        Assert.Equal(ready, Play("Restart"));
        Assert.Equal(ready, Play("Wait 5"));
        Assert.Equal(Probe.GameState.Ready, Scenes.Probe.State);
    }

    [Fact]
    public void SensorsShowTheWallOnTheSideTheProbeNears()
    {
        Assert.Contains("sensors U off, D off, L off, R off", Ready());

        // The ceiling box is centred at y = 0.75 and is 0.5 high, so its lower face is at y = 0.5,
        // just above the probe.
        Assert.Contains("sensors U on, D off, L off, R off", Play("Move 0 1", "Wait 1"));
        Assert.Equal(1, Scenes.Probe.ProximityUp);
    }

    [Fact]
    public void GlowBrightensFromBlackToCyanAsTheProbeNears()
    {
        Assert.Contains("glow (0.00, 0.00, 0.00)", Ready());

        // The indicator sits on the ceiling at (2, 0.5); the probe passes half a unit below it.
        Assert.Contains("glow (0.00, 0.35, 0.50)", Play("Move 1 0", "Wait 3"));
    }

    [Fact]
    public void JoeSlidesTheHandInThenRaisesAndTiltsItWithTheInput()
    {
        Assert.Contains("joe neutral, overlay off, hand (-0.48, -7.35) tilt 0.0", Ready());

        Play("Move 1 1", "Wait 0.5");
        float halfway = Scenes.Probe.Joe.HandRenderer.transform.position.y;
        Assert.InRange(halfway, -6.0f, -3.5f);
        Assert.Contains("joe mess, overlay on, hand (-0.28, -1.90) tilt -20.0", Play("Wait 2"));
    }

    [Theory]
    [InlineData(20, "Senior Prober", 2)]
    [InlineData(27, "You get to keep your current job.", 1)]
    public void FewerSecondsLeftEarnFewerStars(int idleSeconds, string evaluation, int stars)
    {
        Ready();

        // Move 0 0 starts the clock without moving the probe. The idle seconds then come off the
        // clock before the run to the goal.
        var screen = Play("Move 0 0", "Wait " + idleSeconds, "Move 1 0", "Wait 8");

        Assert.Contains(evaluation, screen);
        Assert.EndsWith("; stars " + stars, screen);
    }

    [Fact]
    public void MovesAndRestartAreIgnoredWhileHelpShows()
    {
        Program.Load("Game");
        var start = Program.Screen();

        Assert.Equal(start, Play("Move 1 0", "Wait 1"));

        Play("Help", "Move 1 0", "Wait 2", "Help", "Move 0 0", "Wait 1");
        // With no force, 50 steps scale the velocity by 1.02^-50 ≈ 0.37, so a speed near 0.86
        // drops to about 0.32. A continued push would hold it near 1.
        Assert.InRange(Scenes.Probe.Rigidbody.velocity.x, 0.0f, 0.5f);
        var shown = Play("Restart");
        Assert.Equal(Probe.GameState.Playing, Scenes.Probe.State);
        Assert.Contains("pointer off", shown);
    }

    [Fact]
    public void OnlyTheWallObjectsSolidBoxesCountForTheSensors()
    {
        Ready();
        // The probe box is 0.16 wide at the origin. A 0.5 box offset 0.3 gives an x gap of 0.3 -
        // (0.16 + 0.5) / 2 = -0.03, so this box overlaps the probe's right side. The trigger at
        // -0.3 overlaps its left side the same way.
        var crate = new GameObject("Crate").AddComponent<BoxCollider2D>();
        crate.size = new Vector2(0.5f, 0.5f);
        crate.offset = new Vector2(0.3f, 0.0f);
        var walls = Scenes.Probe.WallTiles.gameObject;
        var wallTrigger = walls.AddComponent<BoxCollider2D>();
        wallTrigger.isTrigger = true;
        wallTrigger.size = new Vector2(0.5f, 0.5f);
        wallTrigger.offset = new Vector2(-0.3f, 0.0f);

        // Wait 0.1 is 5 frames; the overlapping crate and wall trigger leave both sides off.
        Assert.Contains("L off, R off", Play("Wait 0.1"));

        // A solid box on the walls object, placed where the crate is, turns the right sensor on.
        var wall = walls.AddComponent<BoxCollider2D>();
        wall.size = crate.size;
        wall.offset = crate.offset;
        Assert.Contains("L off, R on", Play("Wait 0.1"));
    }
}

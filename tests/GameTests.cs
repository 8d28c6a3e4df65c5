/*
 * Plays the scenes the example builds by feeding lines of keys through Game.Run, then checks the
 * engine's printed lines and the state left on scene objects. xUnit makes a fresh instance for
 * each test; its constructor sends console output to that instance's writer and restarts "debug1",
 * which resets the frame, the time and the held keys. Engine state and Console.Out are static and
 * shared, so the assembly attribute turns off parallel runs. Helpers find objects in the current
 * scene by name.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the game does, played with keys on the scenes that the example builds, as the program runs them.</summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // This comes before Game.Start so that its "load level debug1" line lands in this test's
        // buffer.
        Console.SetOut(output);
        Game.Start("debug1");
    }

    // Runs these lines of keys as the program reads them; returns what the engine reported meanwhile.
    string Play(params string[] lines)
    {
        // The buffer's length before the run marks where this call's output begins. If 120
        // characters were written earlier, Substring(120) returns only what these lines printed.
        int from = output.GetStringBuilder().Length;
        // The trailing newline makes Play("") into "\n", which ReadLine reads as one empty line:
        // one frame with no key held. An empty reader would give no line, and nothing would run.
        Game.Run(new StringReader(string.Join("\n", lines) + "\n"));
        return output.ToString().Substring(from);
    }

    static bool Has(string name) => Engine.scene.Any(o => o.name == name);

    /// <summary>
    /// First throws if no object in the scene has that name, for example after a removal at the end
    /// of a frame.
    /// </summary>
    static Vector3 At(string name) => Engine.scene.First(o => o.name == name).transform.position;

    /// <summary>
    /// This matches on the exact class name through GameObject.GetComponent(string), so a subclass
    /// of T is not found and the cast gets null.
    /// </summary>
    static T Get<T>(string name) where T : Component => (T)Engine.scene.First(o => o.name == name).GetComponent(typeof(T).Name);

    [Fact]
    public void TitleScreenDrawsItsSkinAndEnterLoadsTheLevel()
    {
        // This replaces the debug1 scene that the constructor loaded.
        Game.Start("title");
        // The draw line prints on this first frame because Start reset the last drawn text to
        // empty.
        Assert.Contains("draw box (0, 0, 640, 480) titleSkin", Play(""));
        // The title scene has this level load waiting when the frame ends, and the load runs after
        // the scripts have run.
        Assert.Contains("load level debug1", Play("Return"));
        Assert.True(Has("Player"));
    }

    [Fact]
    public void WalkStandsUpWalksTurningToFaceTheWayThenDrops()
    {
        string stand = Play("20 LeftArrow");
        Assert.Contains("Player plays Stand", stand);
        Assert.Contains("Player sound sfx_stand", stand);
        Assert.Equal(0f, At("Player").z);
        string walk = Play("37 LeftArrow");
        Assert.Contains("Player plays Walk", walk);
        Assert.Contains("Player sound sfx_walk", walk);
        // At 0.02 s a frame this means 14 units a second: -14 × 0.02 × 37 = -10.36, checked to
        // three decimal places.
        Assert.Equal(-14f * 0.02f * 37, At("Player").z, 3);
        // Turn puts sin(half the angle) in y, so |y| = 1 means a half turn about y.
        Assert.Equal(1f, Math.Abs(Get<PlayerController>("Player").transform.rotation.y), 3);
        string drop = Play("");
        Assert.Contains("Player plays Drop", drop);
        Assert.Contains("Player sound sfx_drop", drop);
        // The ground's top is at y = 0: its centre is -5 and its height is 10.
        Assert.Equal(0f, At("Player").y);
    }

    [Fact]
    public void JumpRisesWhileZIsHeldThenFallsBackToTheGround()
    {
        Play("20 RightArrow");
        string jump = Play("10 RightArrow Z");
        Assert.Contains("Player sound sfx_jump", jump);
        Assert.Contains("Player plays Jump", jump);
        Assert.True(At("Player").y > 4f);
        Assert.Contains("Player plays Fall", Play("40"));
        Assert.Equal(0f, At("Player").y);
    }

    [Fact]
    public void JumpNeedsTheStandingPoseAndLettingGoOfZCutsTheRise()
    {
        // The empty line releases Z after five frames in which the player had not first stood up.
        Assert.DoesNotContain("sfx_jump", Play("5 Z", ""));
        Assert.Equal(0f, At("Player").y);
        Play("20 RightArrow");
        Assert.Contains("sfx_jump", Play("RightArrow Z"));
        float peak = 0f;
        for (int i = 0; i < 10; i++)
        {
            Play("RightArrow");
            peak = Math.Max(peak, At("Player").y);
        }
        Assert.True(peak < 1f);
    }

    [Fact]
    public void FireOpensTheLidThrowsABombWithTheChargeAndFacingThenClosesTheLid()
    {
        Play("21 LeftArrow", "36");
        string open = Play("30 X");
        Assert.Contains("Player plays Open", open);
        Assert.Contains("Player sound sfx_open", open);
        Assert.Contains("Player sound sfx_shoot", Play(""));
        // The sum adds 0.1f thirty times in float, so it carries a running sum's rounding. The
        // (int) then cuts off the fraction, as RuntimeServices.Convert does for a whole-number
        // field.
        float charge = 0f;
        for (int i = 0; i < 30; i++)
        {
            charge += 0.1f;
        }
        var bomb = Get<SmokeLauncher>("Bomb");
        Assert.Equal((int)charge, bomb.charge);
        Assert.Equal(0, bomb.myDirection);
        Assert.Equal(At("Player").y + 2f, At("Bomb").y);
        float z = At("Bomb").z;
        Play("");
        Assert.True(At("Bomb").z < z);
        string close = Play("58");
        Assert.Contains("Player plays Close", close);
        Assert.Contains("Player sound sfx_close", close);
    }

    // Throws a bomb toward +z after holding X for that many frames; follows it until it is gone.
    (float peak, float reach, string seen) Throw(int frames)
    {
        // For example, "30 X" holds X for 30 frames, and the empty line then releases it.
        string seen = Play(frames + " X", "");
        float peak = 0f, reach = 0f;
        // The loop ends once the engine's end-of-frame removals take the bomb out of the scene.
        while (Has("Bomb"))
        {
            peak = Math.Max(peak, At("Bomb").y);
            reach = At("Bomb").z;
            seen += Play("");
        }
        return (peak, reach, seen);
    }

    [Fact]
    public void BombArcsHigherAndFurtherWithChargeAndLeavesSmokeOnAHit()
    {
        var low = Throw(1);
        var high = Throw(30);
        Assert.True(high.peak > low.peak && high.reach > low.reach);
        Assert.Contains("spawn Smoke", high.seen);
        Assert.Contains("remove Bomb", high.seen);
    }

    [Fact]
    public void BombChargeIsCappedAt14()
    {
        // The two empty lines release X and give the throw a frame to happen.
        Play("200 X", "", "");
        Assert.Equal(14, Get<SmokeLauncher>("Bomb").charge);
    }

    [Fact]
    public void SmokeBlastsOnceEmitsFor50FramesAndIsRemoved5SecondsLater()
    {
        string seen = Throw(1).seen;
        // Frames are 0.02 s long, so 50 frames are one second and 250 frames are five.
        seen += Play("50");
        Assert.True(Get<ParticleEmitter>("Smoke").emit);
        seen += Play("");
        Assert.False(Get<ParticleEmitter>("Smoke").emit);
        Assert.DoesNotContain("remove Smoke", Play("190"));
        Assert.Contains("remove Smoke", Play("20"));
        // Splitting on newlines lets Assert.Single require exactly one blowup line in all the
        // output gathered.
        Assert.Single(seen.Split('\n'), line => line == "Smoke sound blowup");
    }

    [Fact]
    public void TenBombsIntoAnEnemyReplaceItWithSmoke()
    {
        Throw(60);
        // Gol1 starts at 10 (see 1076), so one hit leaves 9.
        Assert.Equal(9, Get<GolHit>("Gol1").health);
        string seen = string.Concat(Enumerable.Range(0, 9).Select(_ => Throw(60).seen));
        // (0, 0, 12) is where Debug1 placed Gol1.
        Assert.Contains("spawn Smoke at (0.00, 0.00, 12.00)", seen);
        Assert.Contains("remove Gol1", seen);
        Assert.False(Has("Gol1"));
    }

    [Fact]
    public void EnemyReactsToANearPlayerAndRunsItsOpenSequenceWhileShooting()
    {
        string seen = Play("");
        Assert.Contains("Gol1 plays React", seen);
        Assert.Equal("Idle", Get<Animation>("Gol2").playing);
        var shooter = Get<GolAni>("Gol2");
        Assert.Contains("Gol2 plays React", seen);
        Assert.True(shooter.opened);
        shooter.shooting = false;
        Play("");
        Assert.Equal("Idle", Get<Animation>("Gol2").playing);
        Assert.False(shooter.opened);
        shooter.shooting = true;
        Assert.Contains("Gol2 plays React", Play(""));
        Assert.True(shooter.opened);
        var watcher = Get<GolAni>("Gol1");
        Assert.Equal(1f, watcher.transform.rotation.y, 3);
        Play("30 RightArrow", "40 RightArrow Z");
        Assert.InRange(watcher.turning, 5, 175);
        // Turn sets y = sin(degrees × π / 360), so turning is the angle about y in degrees.
        Assert.Equal((float)Math.Sin(watcher.turning * Math.PI / 360), watcher.transform.rotation.y, 3);
    }

    [Fact]
    public void TouchingAnEnemyHurtsAndPushesThePlayerBackUntilHurtEnds()
    {
        string hurt = Play("60 RightArrow");
        Assert.Contains("Player plays Hurt", hurt);
        Assert.Contains("Player sound sfx_hurt", hurt);
        Assert.Equal(47, Get<PlayerController>("Player").health);
        Assert.Equal(10, Get<GolHit>("Gol1").health);
        float z = At("Player").z;
        Play("");
        // A push of 5 units a second is 0.1 units in one 0.02 s frame.
        Assert.Equal(z - 5f * 0.02f, At("Player").z, 3);
        Assert.Contains("Player plays Drop", Play("30"));
    }

    [Fact]
    public void HealthKeysAddAndTakeOneAndHealthStaysWithin0And50()
    {
        var player = Get<PlayerController>("Player");
        // Empty lines between presses release each key, so each press is a new key-down. The run
        // is 50 - 1 - 1 + 1 = 49.
        Play("Y", "", "Y", "", "T", "");
        Assert.Equal(49, player.health);
        Play("T", "", "T", "");
        // Two additions from 49 would give 51, so this checks the cap at 50.
        Assert.Equal(50, player.health);
        for (int i = 0; i < 55; i++)
        {
            Play("Y", "");
        }
        Assert.Equal(0, player.health);
    }

    [Fact]
    public void HealthMeterDrawsTheTextureForThePlayersHealth()
    {
        // The texture name is "energy" plus the health in two digits, so full health draws
        // energy50 and three Y presses draw energy47.
        Assert.Contains("draw label (16, 16, 112, 48) energy50", Play(""));
        Assert.Contains("draw label (16, 16, 112, 48) energy47", Play("Y", "", "Y", "", "Y", ""));
    }

    [Fact]
    public void CameraStaysSideOnSixAboveAndLevelWithThePlayer()
    {
        Play("30 RightArrow");
        var player = At("Player");
        Assert.Equal(new Vector3(22f, player.y + 6f, player.z), At("Camera"));
    }

    [Fact]
    public void GlowRunsBlackRedBlackOnceEveryTwiceItsDuration()
    {
        var material = Get<Renderer>("Glow").material;
        Play("");
        Assert.Equal(Color.black, material.color);
        Play("100");
        Assert.Equal(Color.red, material.color);
        Play("100");
        Assert.Equal(Color.black, material.color);
    }

    [Fact]
    public void F8AndFallingBelowMinus30BringBackTheTitle()
    {
        Assert.Contains("load level title", Play("F8"));
        Assert.True(Has("Title"));
        Game.Start("debug1");
        // Ground reaches 12 behind the start, so 150 frames backward walks off its edge and the
        // player falls past -30.
        Assert.Contains("load level title", Play("150 LeftArrow"));
    }
}

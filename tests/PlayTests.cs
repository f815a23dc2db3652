/*
 * Drives the play level: the constructor loads it and starts its scripts, then each test shoots
 * the cue ball, reports contacts and waits, checking Controller's flags, ball speeds, sounds and
 * the sprite.
 */
using UnityEngine;
using Xunit;

public class PlayTests : Game
{
    readonly GameObject cue;

    public PlayTests()
    {
        Application.LoadLevel("play");
        Do("wait 0");
        cue = GameObject.Find("Cue Ball");
    }

    [Fact]
    public void TheCueStrikePushesTheBallHidesTheStickAndWatchesHalfASecondLater()
    {
        cue.rigidbody.drag = 0;
        Do("shoot 0.5 0.25 100");
        // With drag 0 the velocity is force × 1/64 s at mass 1, so the expected 75 is 0.5 × 100 ×
        // 1.5.
        Assert.Equal((75 * Engine.step, 37.5f * Engine.step), (cue.rigidbody.velocity.x, cue.rigidbody.velocity.z));
        Assert.Equal(1, Heard("one shot of BallHitSound"));
        Assert.Null(GameObject.Find("Cue Stick"));
        Assert.False(ball.stop);
        Do("wait 0.5");
        Assert.True(ball.stop);
    }

    [Fact]
    public void PlayerTwosShotUsesClevel2AndSoundOffSilencesTheHit()
    {
        (Controller.player1, Controller.clevel2, cue.rigidbody.drag) = (false, 2, 0);
        PlayerPrefs.SetInt("sound", 1);
        Do("shoot 1 0 100");
        // Same rule with clevel2: 1 × 100 × 2 × 1.5 = 300.
        Assert.Equal(300 * Engine.step, cue.rigidbody.velocity.x);
        Assert.Equal(0, Heard("one shot of BallHitSound"));
    }

    [Theory]
    [InlineData(0, false, "", true)]
    [InlineData(0, false, "ball_9", true)]
    [InlineData(0, false, "ball_1 ball_9", false)]
    [InlineData(0, true, "ball_9", false)]
    [InlineData(1, false, "", false)]
    public void AShotThatTouchesNothingOrBall9FirstIsAFoulInTwoPlayerModeOnly(int mode, bool p9, string hits, bool foul)
    {
        (Global.mode, Controller.p9) = (mode, p9);
        // The foul is judged a second later: no contact, or ball_9 first unless p9 is set, is a
        // foul in mode 0 only.
        Do("shoot 1 0 100");
        foreach (var name in hits.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
            Do("hit " + name);
        Do("wait 1");
        Assert.True(Controller.fs);
        Assert.Equal(foul, Controller.foul);
    }

    [Fact]
    public void TheShotEndsOnceEveryBallIsSlowStopsThemAndGivesTheNextTurn()
    {
        var ball5 = GameObject.Find("ball_5").rigidbody;
        (ball5.drag, ball5.velocity) = (0, new Vector3(0.5f, 0, 0));
        Do("shoot 1 0 0", "wait 0.4");
        Assert.False(Controller.fs);
        Do("wait 1");
        Assert.False(Controller.fs);
        ball5.velocity = new Vector3(0.4f, 0, 0);
        Do("wait 0");
        Assert.True(Controller.fs);
        // Ending the shot zeroes the balls' speed.
        Assert.Equal(0, ball5.velocity.magnitude);
        // The next turn comes about 1.5 s after the shot ends: not by 1.4, but by 1.5.
        Do("wait 1.4");
        Assert.False(Controller.next);
        Do("wait 0.1");
        Assert.True(Controller.next);
    }

    [Fact]
    public void AWinEndsTheGameAndStopsTime()
    {
        Controller.p1win = true;
        Do("shoot 1 0 100", "hit ball_1", "wait 3");
        Assert.Equal((true, false, 0f), (Controller.isGameOver, Controller.next, Time.timeScale));
    }

    [Fact]
    public void TheSpriteStepsThroughItsTilesByTime()
    {
        // The frame adds one step, so the script sees time exactly 3 and shows tile 3 of a row of
        // 27.
        Time.time = 3 - Engine.step;
        Engine.Frame();
        var material = GameObject.Find("Sprite").GetComponent<Renderer>().material;
        Assert.Equal((3f / 27, 0f), (material.GetTextureOffset("_MainTex").x, material.GetTextureOffset("_MainTex").y));
        Assert.Equal((1f / 27, 1f), (material.GetTextureScale("_MainTex").x, material.GetTextureScale("_MainTex").y));
    }
}

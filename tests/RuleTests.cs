/*
 * The same text commands are used here to check single rules: where a tap counts, the delay
 * between pokes, the wall stop, the stone's state steps and how pausing and the round's end treat
 * time scale and pitch.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that the jobs rest on.
/// </summary>
public class PokeRuleTests : GameTest
{
    [Fact]
    public void TapInTheDeadBandPokesNeitherPoleAndATapPokesOnlyItsOwnHalf()
    {
        // A tap at the screen's centre x of 540 pokes neither pole.
        Run("load Scenes/Game", "wait 2.25", "tap 540 590", "wait 0.1");
        Assert.Equal(-5.86f, At("LeftPole").x);
        Assert.Equal(5.86f, At("RightPole").x);

        Run("tap 900", "wait 0.1");
        Assert.Equal(-5.86f, At("LeftPole").x);
        Assert.True(At("RightPole").x < 5.86f);
    }

    [Fact]
    public void PokeBeforeThePressAgainDelayIsIgnored()
    {
        // The second tap comes 0.05 s after the pole is home and is ignored; the third, 0.25 s
        // after, is accepted.
        Run("load Scenes/Game", "wait 2.25", "tap 200");
        RunUntil(() => At("LeftPole").x <= -5.86f);
        Run("wait 0.05", "tap 200", "wait 0.1");
        Assert.True(At("LeftPole").x <= -5.86f);

        Run("wait 0.1", "tap 200", "wait 0.1");
        Assert.True(At("LeftPole").x > -5.86f);
    }

    [Fact]
    public void WallStopsThePokeFlushWithASound()
    {
        Run("load Scenes/Game", "wait 2.25", "tap 900");
        float closest = 5.86f;
        for (int frame = 0; frame < 120; frame++)
        {
            Run("wait 0.01");
            closest = System.Math.Min(closest, At("RightPole").x);
        }

        // The right pole comes no closer than x 3.3, and the wall sound plays once.
        Assert.Equal(0 + 0.3f + 3f, closest, 4);
        Assert.Equal(1, Count("sound wall hit"));
        Assert.True(At("RightPole").x >= 5.86f);
    }

    [Fact]
    public void StoneStateChangesOnlyInThePushingPolesDirection()
    {
        Run("load Scenes/Game", "wait 0.1");
        StoneHandler stone = Get<StoneHandler>("Stone");
        stone.transform.position = new Vector3(1.6f, 0);

        // The stone is placed at 1.6; the check with false leaves it there, and the check with
        // true snaps it to the 1.5 state without starting the death sequence.
        Assert.False(stone.CheckIfInNewState(false));
        Assert.Equal(1.6f, At("Stone").x);
        Assert.True(stone.CheckIfInNewState(true));
        Assert.Equal(1.5f, At("Stone").x);
        Assert.False(Get<RestartSequence>("RoundBlock").deathSequence);
    }
}

public class TimeRuleTests : GameTest
{
    [Fact]
    public void SecondPauseKeepsTheSavedTimeScale()
    {
        Run("load Scenes/Game");
        RunUntil(() => Time.timeScale != 1);
        float changedScale = Time.timeScale;
        // A second pause must not overwrite the scale saved by the first, or resume would leave
        // time at 0.
        Run("call PauseHandler OnPauseClick", "call PauseHandler OnPauseClick", "call PauseHandler OnResumeClick");
        Assert.Equal(changedScale, Time.timeScale);
    }

    [Fact]
    public void RoundsEndForcesNormalSpeedDuringASpeedChange()
    {
        Run("load Scenes/Game");
        RunUntil(() => Time.timeScale != 1);
        // Starting the death sequence mid-change forces speed and pitch back to 1.
        Run("call RoundBlock InitiateDeathSequence");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Get<AudioSource>("MusicHolder").pitch);
    }
}

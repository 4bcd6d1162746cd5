/*
 * Checks time mode through the Play base: each test enters the mode with host commands, then
 * spawns barrels, hits or drops them and sets the clock. It then checks timer and score text,
 * active panels and VariableManager values. Spawn repeats CreateBarrel until a barrel of the
 * wanted name comes, so each test can pick a barrel type.
 */
using UnityEngine;
using Xunit;

public class TimeModeTests : Play
{
    [Fact]
    public void TimeModeRunsAtDoubleSpeedShowsTheBestThenInstructionsAndSpawnsBarrels()
    {
        TheGameController.instance.SetHighScoreTimeBased(7);
        // Waits only 0.6 seconds, less than TimeMode's 1.5, so the front panel is still up and the
        // instructions have not yet opened.
        Run("button MenuController PlayGame", "wait 0.1", "hit Ball(Clone) TimeBase_PlayMode", "wait 0.6");
        Assert.Equal(2f, Time.timeScale);
        Assert.Equal("7", Text("HighScoreText"));
        Assert.True(Active("FrontPanel"));
        Run("wait 1");
        Assert.True(Active("InstructionPanel"));
        Assert.NotNull(Find("Smoke(Clone)"));
        Run("tap OK", "wait 4");
        Assert.True(SoundManager.instance.Sounds[12].timesPlayed >= 2);
    }

    [Fact]
    public void BarrelsNeverSpawnTwiceRunningAtOneSpawnPoint()
    {
        TimeMode();
        // NaN never equals a real position, so the first barrel passes the check whatever its x.
        float last = float.NaN;
        for (int i = 0; i < 30; i++)
        {
            SpawnController.instance.CreateBarrel();
            Assert.NotEqual(last, SpawnController.instance.BarrelClone.transform.position.x);
            last = SpawnController.instance.BarrelClone.transform.position.x;
        }
    }

    [Fact]
    public void TheClockBorrowsAMinuteCountsOnlyWhileNotPausedAndEndsTheGameAtZero()
    {
        TimeMode();
        SetClock(1, 0);
        // The extra 0.05 seconds makes sure one tick has passed: at 1:00 the tick borrows a minute
        // and gives 00:59.
        Run("wait 1.05");
        Assert.Equal("00:59", Text("TimerText"));
        // Two paused seconds must leave the text at 00:59.
        Run("tap Pause", "wait 2");
        Assert.Equal("00:59", Text("TimerText"));
        Run("tap Resume");
        // One second left, so the next tick reaches 00:00 and must open GameOverPanel.
        SetClock(0, 1);
        Run("wait 1.05");
        Assert.Equal("00:00", Text("TimerText"));
        Assert.True(Active("GameOverPanel"));
    }

    [Fact]
    public void HittingARegularBarrelScoresOnceRaisesTheMultiplierStoresTheBestAndDropsIt()
    {
        TimeMode();
        GameObject barrel = Spawn("TimelyBarrel_Regular");
        // Hitting the same barrel twice must score only once and raise the multiplier only once.
        Run("hit Ball(Clone) TimelyBarrel_Regular(Clone)", "hit Ball(Clone) TimelyBarrel_Regular(Clone)");
        Assert.Equal("1", Text("ScoreText"));
        Assert.Equal("2", Text("ScoreMultiplierText"));
        Assert.Equal(1, TheGameController.instance.GetHighScoreTimeBased());
        Assert.True(barrel.GetComponent<Rigidbody>().velocity.y < 0f);
        // By 0.55 seconds the barrel is destroyed; Unity's == null is true for a destroyed object.
        Run("wait 0.55");
        Assert.True(barrel == null);
    }

    [Fact]
    public void TheMultiplierStopsAtNineTheFloorResetsItAndBonusBarrelsDoNotScore()
    {
        TimeMode();
        // With the multiplier at 9, one hit scores 9 and leaves it at 9.
        VariableManager.instance.ScoreMultiplier = 9;
        Spawn("TimelyBarrel_Regular");
        Run("hit Ball(Clone) TimelyBarrel_Regular(Clone)");
        Assert.Equal("9", Text("ScoreText"));
        Assert.Equal(9, VariableManager.instance.ScoreMultiplier);
        // A barrel that was hit may reach the floor without resetting the multiplier. The next,
        // unhit one resets it to 1 and hides ScoreMultiplierObject.
        Run("enter TimelyBarrel_Regular(Clone) ScoreFloor");
        Assert.Equal(9, VariableManager.instance.ScoreMultiplier);
        Spawn("TimelyBarrel_Regular");
        Run("enter TimelyBarrel_Regular(Clone) ScoreFloor");
        Assert.Equal(1, VariableManager.instance.ScoreMultiplier);
        Assert.False(Active("ScoreMultiplierObject"));
        Spawn("TimeUpBarrel");
        Run("hit Ball(Clone) TimeUpBarrel(Clone)");
        Assert.Equal("9", Text("ScoreText"));
    }

    [Fact]
    public void ABottleHitShattersIntoItsShardsWithoutScoring()
    {
        TimeMode();
        Transform bottle = Spawn("BottleGlass").transform;
        Run("hit Ball(Clone) BottleGlass(Clone)");
        // The shattered bottle hides BottleParent, shows its first shard, stops RandomRotation and
        // leaves the score at 0.
        Assert.False(bottle.FindChild("BottleParent").gameObject.activeInHierarchy);
        Assert.True(bottle.FindChild("Shards").GetChild(0).gameObject.activeInHierarchy);
        Assert.False(bottle.GetComponent<RandomRotation>().enabled);
        Assert.Equal("0", Text("ScoreText"));
    }

    [Fact]
    public void MinusTimeTakesFiveSecondsOnceTimeUpEndsTheGameAndTheRingAddsFive()
    {
        TimeMode();
        // Pausing stops ticks, so the values set by SetClock hold until each assertion.
        Run("tap Pause");
        SetClock(0, 58);
        Run("enter Ball(Clone) Ring");
        // 0:58 plus the ring's 5 seconds carries into minutes: 01:03.
        Assert.Equal("01:03", Text("TimerText"));
        SetClock(1, 0);
        Spawn("MinusTimeBarrel");
        Run("hit Ball(Clone) MinusTimeBarrel(Clone)", "hit Ball(Clone) MinusTimeBarrel(Clone)");
        // Two hits on one MinusTimeBarrel take 5 seconds only once: 1:00 becomes 00:55.
        Assert.Equal("00:55", Text("TimerText"));
        Assert.False(Active("GameOverPanel"));
        Spawn("TimeUpBarrel");
        Run("hit Ball(Clone) TimeUpBarrel(Clone)");
        Assert.Equal("00:00", Text("TimerText"));
        Assert.True(Active("GameOverPanel"));
    }

    [Fact]
    public void MinusFiveSecondsBorrowsAMinuteOnlyWhenOneIsLeft()
    {
        TimeMode();
        Run("tap Pause");
        SetClock(1, 2);
        TimeController.instance.MinusFiveSeconds();
        // 1:02 minus 5 borrows a minute and gives 00:57.
        Assert.Equal("00:57", Text("TimerText"));
        Assert.False(Active("GameOverPanel"));
        SetClock(0, 3);
        TimeController.instance.MinusFiveSeconds();
        // 0:03 minus 5 shows 00:00, not a negative time, and ends the game.
        Assert.Equal("00:00", Text("TimerText"));
        Assert.True(Active("GameOverPanel"));
    }
}

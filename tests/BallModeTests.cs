/*
 * Checks Ball mode: the five-ball stack and its indicator, scoring and the high score, the score
 * multiplier, extra balls from the ring or from storage, and when the game ends. Every test enters
 * the mode with BallMode(), feeds it throws and events through Throw and Run, and reads the board
 * through Text, Material, Active, Find and the singletons' fields. Stored values are set on
 * TheGameController before BallMode() so that the mode starts with them.
 */
using UnityEngine;
using Xunit;

public class BallModeTests : Play
{
    [Fact]
    public void BallModeStartsWithTheBestFiveBallsAStackAnIndicatorAndABall()
    {
        TheGameController.instance.SetHighScoreBallBased(7);
        BallMode();
        Assert.Equal("0", Text("ScoreText"));
        Assert.Equal("7", Text("HighScoreText"));
        Assert.Equal("LeftBalls5", Material("LeftBalls"));
        Assert.NotNull(Find("Bottle1"));
        Assert.Equal("Level1", Material("LevelIndicator(Clone)"));
        Assert.False(Active("FrontPanel"));
        Assert.Equal("NormalBall", Material("Ball(Clone)"));
        Run("wait 8");
        Assert.True(Active("Hand"));
    }

    [Fact]
    public void AThrowPushesTheBallAndTheLastBallIsFinalWithSlowMotion()
    {
        BallMode();
        GameObject first = Find("Ball(Clone)");
        Throw();
        Assert.True(first.GetComponent<Rigidbody>().velocity.y > 0f);
        Assert.Equal("LeftBalls4", Material("LeftBalls"));
        Assert.NotSame(first, Find("Ball(Clone)"));
        // Three more throws leave one ball, which is expected to carry the FinalPlayer tag and the
        // FinalBall material.
        Throw(3);
        Assert.Equal("FinalPlayer", Find("Ball(Clone)").tag);
        Assert.Equal("FinalBall", Material("Ball(Clone)"));
        Throw();
        // After the last throw, time runs at half speed by 0.62 seconds and is back to normal 1.2
        // seconds later.
        Run("wait 0.62");
        Assert.Equal(0.5f, Time.timeScale);
        Run("wait 1.2");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ABarrelOnTheScoreFloorScoresOnceAndTheRecordBannerShowsOnce()
    {
        BallMode();
        Run("enter Bottle1 ScoreFloor", "enter Bottle1 ScoreFloor");
        Assert.Equal("1", Text("ScoreText"));
        Assert.True(Active("NewRecord"));
        Run("enter Bottle2 ScoreFloor");
        Assert.Equal(2, TheGameController.instance.GetHighScoreBallBased());
        // The second barrel raises the stored high score to 2, yet sound 9 has played only once,
        // so the record banner fires only for the first new record.
        Assert.Equal(1, SoundManager.instance.Sounds[9].timesPlayed);
    }

    [Fact]
    public void ABallHittingACanIsSteeredByTheTouchStripAndLeavesParticles()
    {
        BallMode();
        Rigidbody ball = Find("Ball(Clone)").GetComponent<Rigidbody>();
        ball.velocity = new Vector3(2f, 3f, 4f);
        Input.mousePosition = new Vector3(100f, 0f, 0f);
        Run("hit Ball(Clone) Bottle1");
        // Starting from (2, 3, 4), y and z end at 0 and x follows the pointer: 100 gives 3, 650
        // gives -4.5 and 360 gives 0. The strings come from Vector3.ToString, which rounds to two
        // places and prints -0 as 0.
        Assert.Equal("(3, 0, 0)", ball.velocity.ToString());
        Input.mousePosition = new Vector3(650f, 0f, 0f);
        Run("hit Ball(Clone) Bottle1");
        Assert.Equal("(-4.5, 0, 0)", ball.velocity.ToString());
        Input.mousePosition = new Vector3(360f, 0f, 0f);
        Run("hit Ball(Clone) Bottle1");
        Assert.Equal("(0, 0, 0)", ball.velocity.ToString());
        Assert.NotNull(Find("CylinderParticle(Clone)"));
    }

    [Fact]
    public void ABlastBarrelHitDestroysItScoresAndRebuildsTheBodiesAndAWallSounds()
    {
        BallMode();
        Run("hit Ball(Clone) BottleBlast", "hit Ball(Clone) Wall");
        Assert.Null(Find("BottleBlast"));
        Assert.Equal("1", Text("ScoreText"));
        // With BottleBlast gone, the rebuilt body list and the barrel count are both expected to
        // be three.
        Assert.Equal(3, VariableManager.instance.BarrelRB.Length);
        Assert.Equal(3, TheGameController.instance.NumberOfBarrels);
        Assert.Equal(1, SoundManager.instance.Sounds[3].timesPlayed);
    }

    [Fact]
    public void AClearedStackOffersTheNextLevelWithAnAdAndTheNextStack()
    {
        BallMode();
        Throw();
        ScoreFirstStack();
        Assert.True(Active("NextLevelFontPanel"));
        Run("wait 1.1");
        Assert.Contains("ad shown: interstitial-for-next-level", output.ToString());
        NextLevel();
        Assert.False(Active("NextLevelFontPanel"));
        Assert.NotNull(Find("Bottle4"));
        // One ball thrown to clear the stack lifts the multiplier from 1 to 2, and the next stack
        // arrives with five balls and the level 2 indicator.
        Assert.Equal("2", Text("ScoreMultiplierText"));
        Assert.Equal("LeftBalls5", Material("LeftBalls"));
        Assert.Equal("Level2", Material("LevelIndicator(Clone)"));
    }

    [Fact]
    public void TheMultiplierRisesToNineOnOneBallStaysOnNoneAndResetsOnMore()
    {
        BallMode();
        // Starting at 9: one throw keeps it at 9, its top; a clear with no throw also keeps it;
        // two throws drop it back to 1.
        VariableManager.instance.ScoreMultiplier = 9;
        Throw();
        NextLevel();
        Assert.Equal(9, VariableManager.instance.ScoreMultiplier);
        NextLevel();
        Assert.Equal(9, VariableManager.instance.ScoreMultiplier);
        Throw(2);
        NextLevel();
        Assert.Equal(1, VariableManager.instance.ScoreMultiplier);
    }

    [Fact]
    public void TheFinalBallAtTheBackWithBarrelsStandingEndsTheGameAndRestartGivesFiveBalls()
    {
        BallMode();
        Throw(5);
        Run("hit Ball(Clone) BallBack", "wait 0.1");
        Assert.True(Active("GameOverPanel"));
        Assert.False(Active("UseExtraBallButton"));
        Assert.Equal(1, SoundManager.instance.Sounds[6].timesPlayed);
        Run("button GamePlayController RestartGame", "wait 2.2");
        Assert.Equal("LeftBalls5", Material("LeftBalls"));
        Assert.Equal(5, TheGameController.instance.NumberOfBalls);
    }

    [Fact]
    public void NoGameOverWhileABarrelMovesOrWhenNoneStands()
    {
        BallMode();
        Throw(5);
        Rigidbody barrel = Find("Bottle1").GetComponent<Rigidbody>();
        // A barrel that is still moving holds back the game over; once it stops, 0.1 seconds is
        // enough for the panel to show.
        barrel.velocity = new Vector3(0f, 1f, 0f);
        Run("hit Ball(Clone) BallBack", "wait 0.1");
        Assert.False(Active("GameOverPanel"));
        barrel.velocity = new Vector3();
        Run("wait 0.1");
        Assert.True(Active("GameOverPanel"));
        Run("button GamePlayController RestartGame", "wait 2.2");
        Throw(5);
        // After the restart the first stack is scored, so no barrel stands and the final ball at
        // the back must not end the game.
        ScoreFirstStack();
        Run("hit Ball(Clone) BallBack", "wait 0.1");
        Assert.False(Active("GameOverPanel"));
    }

    [Fact]
    public void UseExtraBallSpendsAStoredBallOnOneMoreThrowWhoseGameOverShowsAnotherAd()
    {
        TheGameController.instance.SetExtraBall(1);
        BallMode();
        Throw(5);
        Run("hit Ball(Clone) BallBack", "wait 1.1");
        Assert.True(Active("UseExtraBallButton"));
        Run("button GamePlayController UseExtraBall", "wait 2");
        Assert.False(Active("GameOverPanel"));
        Assert.Equal(0, TheGameController.instance.GetExtraBall());
        // The stored ball becomes one ordinary ball: the indicator shows one left, yet its
        // material is NormalBall, not FinalBall.
        Assert.Equal("LeftBalls1", Material("LeftBalls"));
        Assert.Equal("NormalBall", Material("Ball(Clone)"));
        Throw();
        Run("hit Ball(Clone) BallBack", "wait 1.1");
        // Splitting on the ad text gives one more piece than there are matches, so Length - 1
        // counts the ads: one for each game over.
        Assert.Equal(2, output.ToString().Split("ad shown: interstitial-for-next-level").Length - 1);
    }

    [Fact]
    public void ABallThroughTheRingGivesOneMoreShownUpToFiveThenOnTheBoard()
    {
        BallMode();
        Throw();
        Run("enter Ball(Clone) Ring");
        Assert.Equal("LeftBalls5", Material("LeftBalls"));
        // A ring pass with five balls already in hand goes to the board instead, which then shows
        // 1, along with its text and particles.
        Run("enter Ball(Clone) Ring");
        Assert.True(Active("ExtraBallObject"));
        Assert.Equal("1", Text("ExtraBallInBoardText"));
        Assert.NotNull(Find("ExtraBallText(Clone)"));
        Assert.NotNull(Find("ExtraBallParticle(Clone)"));
        Throw();
        // The next throw uses the board ball first, so the board hides and the stack still shows
        // five.
        Assert.False(Active("ExtraBallObject"));
        Assert.Equal("LeftBalls5", Material("LeftBalls"));
    }
}

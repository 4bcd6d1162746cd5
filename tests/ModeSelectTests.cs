/*
 * Checks the mode-selection scene that PlayGame opens: dragging and throwing the ball, the bases
 * that start each mode, the obstacle and the floor, the hand hint and escape.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ModeSelectTests : Play
{
    [Fact]
    public void DraggingMovesTheBallWithinBoundsAndAThrowOntoTheBallBaseStartsBallMode()
    {
        Run("button MenuController PlayGame", "wait 0.1", "drag Ball(Clone) 360 640 1000 640");
        GameObject ball = Find("Ball(Clone)");
        // Dragged far right, to screen x 1000, the ball stops at x 3 and gets a tilt about z.
        Assert.Equal(3f, ball.transform.position.x);
        Assert.NotEqual(0f, ball.transform.eulerAngles.z);
        Throw();
        Assert.True(ball.GetComponent<Rigidbody>().velocity.y > 0f);
        Assert.NotSame(ball, Find("Ball(Clone)"));
        Run("hit Ball(Clone) BallBase_PlayMode", "wait 0.5");
        Assert.Equal("GamePlay_BallBased", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheObstacleSoundsTheFloorRemovesAndTheTimeBaseStartsTimeMode()
    {
        Run("button MenuController PlayGame", "wait 0.1", "hit Ball(Clone) BallObstacle");
        Assert.Equal(1, SoundManager.instance.Sounds[2].timesPlayed);
        Throw();
        GameObject fresh = Find("Ball(Clone)");
        Run("hit Ball(Clone) BallFloor");
        // The ball found after the throw must be gone once the floor is hit.
        Assert.True(fresh == null);
        Run("hit Ball(Clone) TimeBase_PlayMode", "wait 0.5");
        Assert.Equal("GamePlay_TimeBased", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheHandHintShowsAfterEightSecondsAndEscapeGoesBack()
    {
        Run("button MenuController PlayGame", "wait 7.9");
        // The hint comes between 7.9 and 8.1 seconds.
        Assert.False(Active("Hand"));
        Run("wait 0.2");
        Assert.True(Active("Hand"));
        Run("key escape");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}

using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FirstLaunchTurnsSoundAndMusicOnWithNoBestScores()
    {
        Assert.Equal(1, TheGameController.instance.GetSound());
        Assert.Equal(1, TheGameController.instance.GetMusic());
        Assert.Equal(0, TheGameController.instance.GetHighScoreBallBased());
        Assert.Equal(0, TheGameController.instance.GetHighScoreTimeBased());
    }
}

/*
 * Checks the main menu: first-launch defaults, extra balls, the play ad, escape and exit, settings
 * and more games, the sound and music toggles and the background throw. Buttons are pressed by
 * naming a script and a method in Run. Results are read from TheGameController's stored values,
 * SoundManager's sources, printed output and the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FirstLaunchResetsTheSettingsAndTheControllerAndStoredValuesLast()
    {
        Assert.Equal(1, TheGameController.instance.GetSound());
        Assert.Equal(1, TheGameController.instance.GetMusic());
        Assert.Equal(0, TheGameController.instance.GetHighScoreBallBased());
        Assert.Equal(0, TheGameController.instance.GetHighScoreTimeBased());
        TheGameController first = TheGameController.instance;
        // Toggling sound, earning a ball, then going to play mode and back must leave one
        // TheGameController, and the same instance as before.
        Run("button SoundManager ChangeSoundSprite", "button MenuController EarnExtraBall",
            "button MenuController PlayGame", "wait 0.1", "button SpawnMenuBall Back", "wait 0.1");
        Assert.Same(first, TheGameController.instance);
        Assert.Single(Engine.Objects, o => o.name == "TheGameController");
        // Booting the menu again must read back the toggled sound, 0, and the earned ball, 1,
        // rather than the first-launch values.
        Engine.Boot("MainMenu");
        Engine.Frame();
        Assert.Equal(0, TheGameController.instance.GetSound());
        Assert.Equal("1", Find("ExtraBallText").GetComponent<Text>().text);
    }

    [Fact]
    public void EarnExtraBallAddsOneShowsItAndStoresIt()
    {
        Run("button MenuController EarnExtraBall", "button MenuController EarnExtraBall");
        Assert.Equal("2", Find("ExtraBallText").GetComponent<Text>().text);
        Assert.Equal(2, TheGameController.instance.GetExtraBall());
    }

    [Fact]
    public void PlayShowsAnAdRestoresGravityAndLoadsPlayMode()
    {
        Run("wait 1.1");
        // The menu runs with gravity off; pressing play must restore -9.81 before play mode loads.
        Assert.Equal(0f, Physics.gravity.y);
        Run("button MenuController PlayGame");
        Assert.Contains("ad shown: interstitial-for-play", output.ToString());
        Assert.Equal(-9.81f, Physics.gravity.y);
        Assert.Equal("PlayMode", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EscapeAsksBeforeExitAndAgainCancelsToTheStorePage()
    {
        Run("key escape");
        Assert.True(Active("Confirmation"));
        Run("key escape", "wait 0.6");
        Assert.False(Active("Confirmation"));
        Assert.False(Active("Exit_FronPanel"));
        // The second escape closes the prompt and opens the store page instead of quitting.
        Assert.Contains("address opened: market://details?id=", output.ToString());
        Run("button MenuController ExitGame");
        Assert.Contains("application quit", output.ToString());
    }

    [Fact]
    public void SettingsIgnoreEscapeAndMoreGamesOpenTheirAddress()
    {
        // Escape does nothing while the settings are open.
        Run("button MenuController OpenSettings", "key escape");
        Assert.True(Active("Volume"));
        Assert.False(Active("Confirmation"));
        Run("button MenuController CloseSettings", "wait 0.6");
        Assert.False(Active("Volume"));
        Run("button MenuController OpenMoreGamePanel");
        Assert.True(Active("MoreGamePanel"));
        // The address given as the command's argument is the one that must be opened.
        Run("button MenuController MoreGameClick https://example.com/game", "button MenuController HideMoreGamePanel");
        Assert.False(Active("MoreGamePanel"));
        Assert.Contains("address opened: https://example.com/game", output.ToString());
    }

    [Fact]
    public void SoundAndMusicTogglesFlipTheSettingShowItAndMuteEverySource()
    {
        Run("button SoundManager ChangeSoundSprite", "button SoundManager ChangeMusicSprite");
        Assert.Equal("SoundOff", Find("SoundButton").GetComponent<Image>().sprite.name);
        Assert.Equal("MusicOff", Find("MusicButton").GetComponent<Image>().sprite.name);
        // With both toggles off, every sound source and the background music must be muted, and
        // the music setting carries into ball mode.
        Assert.All(SoundManager.instance.Sounds, s => Assert.True(s.mute));
        Assert.True(SoundManager.instance.BGMusic.mute);
        BallMode();
        Assert.Equal("MusicOff", Material("Music"));
        Run("tap Sound");
        Assert.Equal("SoundOn", Material("Sound"));
        Assert.All(SoundManager.instance.Sounds, s => Assert.False(s.mute));
    }

    [Fact]
    public void TogglesLeaveAStoredValueOtherThanZeroOrOne()
    {
        TheGameController.instance.SetSound(2);
        Run("button SoundManager ChangeSoundSprite");
        // A stored 2 is not flipped, and it still counts as muted.
        Assert.Equal(2, TheGameController.instance.GetSound());
        Assert.True(SoundManager.instance.Sounds[0].mute);
    }

    [Fact]
    public void TheBackgroundThrowsABallAndSetsBarrelsEverySixSeconds()
    {
        GameObject ball = Find("MenuBall(Clone)"), barrels = Find("BarrelSet(Clone)");
        Run("wait 1.1");
        // After 1.1 seconds the menu ball sits at z 20.
        Assert.Equal(20f, ball.transform.position.z);
        Assert.Equal(0f, Physics.gravity.y);
        Run("wait 5");
        // This == is the stub's, under which a destroyed object equals null, so both old objects
        // must be gone after 6.1 seconds with new ones in their place.
        Assert.True(ball == null && barrels == null);
        Assert.NotNull(Find("MenuBall(Clone)"));
        Assert.NotNull(Find("BarrelSet(Clone)"));
    }
}

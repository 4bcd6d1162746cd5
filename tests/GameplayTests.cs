/*
 * Checks the in-game menus that both modes share: pausing, the four-page instructions and the
 * prompt before leaving. Run feeds the taps, keys and waits; panels are read through Active and
 * button looks through Material.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameplayTests : Play
{
    [Fact]
    public void PauseSwitchesTheBoardAndStopsSpinningBarrelsAndHeldBodies()
    {
        TimeMode();
        GameObject held = Spawn("TimelyBarrel_Regular"), spinning = Spawn("MinusTimeBarrel");
        Run("tap Pause", "wait 0.6");
        Assert.Equal("Resume", Material("Resume"));
        Assert.True(VariableManager.instance.isPaused);
        Assert.True(Active("FrontPanel3D"));
        // The spinning barrel's angles are taken while the game is paused and must not change over
        // another 0.1 seconds.
        Vector3 angles = spinning.transform.eulerAngles;
        Run("wait 0.1");
        Assert.Equal(angles, spinning.transform.eulerAngles);
        Assert.True(spinning.GetComponent<Rigidbody>().isKinematic);
        Assert.True(held.GetComponent<Rigidbody>().isKinematic);
        Run("tap Resume");
        Assert.Equal("Pause", Material("Pause"));
        Assert.False(VariableManager.instance.isPaused);
        Assert.False(held.GetComponent<Rigidbody>().isKinematic);
        Run("pause");
        // GameObject.Find returns only objects active in the hierarchy, so a result here means the
        // Resume button is showing after the pause command.
        Assert.NotNull(GameObject.Find("Resume"));
    }

    [Fact]
    public void InstructionsPageThroughFourPagesBothWaysAndIgnoreEscape()
    {
        BallMode();
        Run("tap Information");
        Assert.True(Active("InstructionPanel") && Active("Instruction1"));
        // Previous on page 1 wraps to page 4 and Next on page 4 wraps back to page 1; escape is
        // ignored while the panel is open.
        Run("tap Previous");
        Assert.True(Active("Instruction4") && Active("InstructionText4"));
        Assert.False(Active("Instruction1"));
        Run("tap Next", "key escape");
        Assert.True(Active("Instruction1"));
        Assert.False(Active("Confirmation"));
        Run("tap OK", "wait 1.1");
        Assert.False(Active("InstructionPanel"));
        Assert.False(VariableManager.instance.isPaused);
        // Reopened after being left on page 2, the panel must not still show the text of page 2.
        Run("tap Information", "tap Next", "tap OK", "wait 1.1", "tap Information");
        Assert.False(Active("InstructionText2"));
    }

    [Fact]
    public void EscapeOrTheBackBoardAsksBeforeLeavingAtNormalSpeed()
    {
        TimeMode();
        Run("key escape");
        Assert.True(Active("Confirmation"));
        Assert.True(VariableManager.instance.isPaused);
        Run("key escape", "wait 0.6");
        Assert.False(Active("Confirmation"));
        Assert.False(VariableManager.instance.isPaused);
        Run("tap Back");
        Assert.True(Active("Confirmation"));
        Run("button GamePlayController CancelLoadingMenu", "wait 0.6");
        Assert.False(Active("Confirmation"));
        Run("button GamePlayController BackToMainMenu");
        // Leaving for the menu must put the time scale back to 1.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}

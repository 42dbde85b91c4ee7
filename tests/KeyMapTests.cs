/*
 * Remaps keys through the title's option pages and checks the mapping, its saved PlayerPrefs
 * string and the row shown. The game is then restarted to see that the change, or a reset,
 * survives. Remap is the shared path into the controls page; the second test shows that taking a
 * key bound to another action swaps the two.
 */
using UnityEngine;
using Xunit;

public class KeyMapTests : GameTest
{
    /// <summary>
    /// Row of the jump key in the controls list; Remap presses down this many times, and the shown
    /// row is read at the same index.
    /// </summary>
    const int JumpRow = 4;

    // From the title: options, controls, the key rows; the cursor goes down to the row and a new key is pressed.
    static ContollerChangeUI Remap(int row, KeyCode key)
    {
        Scenes.Boot();
        Program.RunStartPath();
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Press(KeyCode.Return);
        for (int i = 0; i < row; i++) Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        EngineLoop.Run(40);
        Press(key);
        return Object.FindObjectOfType<ContollerChangeUI>();
    }

    [Fact]
    public void JumpRemappedToJIsSavedShownAndJumpsAfterARestart()
    {
        ContollerChangeUI controls = Remap(JumpRow, KeyCode.J);
        Assert.Equal(KeyCode.J, Singleton<KeyMappingManager>.Instance.jump);
        Assert.Equal("J", PlayerPrefs.GetString(KeyMappingManager.jumpKey));
        Assert.Equal("J", controls.keyMap[JumpRow].keyCode.text);

        Application.Quit();
        Scenes.Boot();
        Program.RunStartPath();
        Assert.Equal(KeyCode.J, Singleton<KeyMappingManager>.Instance.jump);
        Press(KeyCode.Return);
        // Waits up to 600 steps until the first stage is active, the fade has finished and the
        // player takes input, so the key checks below run in play.
        for (int i = 0; i < 600 && !(ActiveScene == Scenes.FirstStage && Singleton<FadeCanvas>.Instance.b_StartOperation && Player.b_CanGetInput); i++)
            EngineLoop.Step();
        Player._Status.SetAbilityTrue(Jump);
        // Z is the starting jump key, as the reset test shows; held for 10 steps it must no longer
        // jump.
        Press(KeyCode.Z, 10);
        Assert.False(Player._Mover.b_isJumping, "Z no longer jumps");
        Input.SetKey(KeyCode.J, true);
        EngineLoop.Run(10);
        Assert.True(Player._Mover.b_isJumping && Player.transform.position.y > 0.5f, "the player jumps with J");
    }

    [Fact]
    public void AKeyBoundToAnotherActionSwapsAndResetBringsBackTheStartingKeys()
    {
        Remap(JumpRow, KeyCode.X);
        KeyMappingManager keys = Singleton<KeyMappingManager>.Instance;
        Assert.Equal(KeyCode.X, keys.jump);
        // X belonged to attack, so binding it to jump hands jump's old key, Z, to attack, and
        // attack's saved string follows.
        Assert.Equal(KeyCode.Z, keys.attack);
        Assert.Equal("Z", PlayerPrefs.GetString(KeyMappingManager.attackKey));

        // Escape leaves the key row, and down plus Return picks the reset entry; the restart below
        // shows the reset reached the saved keys.
        Press(KeyCode.Escape);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Return);
        Application.Quit();
        Scenes.Boot();
        Program.RunStartPath();
        keys = Singleton<KeyMappingManager>.Instance;
        Assert.Equal(KeyCode.Z, keys.jump);
        Assert.Equal(KeyCode.X, keys.attack);
        Assert.Equal(KeyCode.Q, keys.weaponChange_L);
        Assert.Equal(KeyCode.W, keys.weaponChange_R);
    }
}

/*
 * Drives a new game from boot to control through the engine loop. It boots to the main menu, taps
 * the confirm key and steps until the first stage loads. It then checks that the player data
 * starts fresh and that the intro fade and walk hand control to the player. Each wait loop has a
 * frame cap, so a stuck transition fails an assertion instead of hanging the test.
 */
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void NewGameStartsTheFirstStageWithFreshDataAndThePlayerInPlay()
    {
        Scenes.Boot();
        Program.RunStartPath();
        Assert.Equal(Scenes.MainMenu, ActiveScene);

        // Z is held for one step only, so the menu sees a single press.
        Input.SetKey(KeyCode.Z, true);
        EngineLoop.Step();
        Input.SetKey(KeyCode.Z, false);
        for (int i = 0; i < 300 && ActiveScene != Scenes.FirstStage; i++) EngineLoop.Step();
        Assert.Equal(Scenes.FirstStage, ActiveScene);

        PlayerData data = Singleton<StaticDataManager>.Instance.playerstatusdata;
        Assert.Equal(data.n_MaxHP, data.n_CurrentHP);
        Assert.Equal(data.n_MaxMP, data.n_CurrentMP);
        Assert.Equal(0, data.n_CurrentCoin);

        PlayerBase player = Singleton<PlayerBase>.Instance;
        Assert.Equal(Stage.StartPosition.x, player.transform.position.x, 1);
        FadeCanvas fade = Singleton<FadeCanvas>.Instance;
        // Waits until the fade has started and the player takes input, or until 180 frames pass;
        // the asserts below show which one failed.
        for (int i = 0; i < 180 && !(fade.b_StartOperation && player.b_CanGetInput); i++) EngineLoop.Step();
        Assert.True(player.b_CanGetInput, "after the fade-in and the walk to the target the player takes input");
        Assert.Equal(Color.clear, fade.FadeImage.color);
        // A precision of 0 digits only requires the walk to end near the target.
        Assert.Equal(Stage.TargetPosition.x, player.transform.position.x, 0);

        float x = player.transform.position.x;
        Input.SetKey(KeyCode.RightArrow, true);
        EngineLoop.Run(30);
        // Holding the key for 30 frames must move the player more than 2 units.
        Assert.True(player.transform.position.x > x + 2f, "holding the right arrow moves the player right");
    }
}

/*
 * Checks that Escape in a stage opens the in-game menu and freezes both the player and a moving
 * lift. A second Escape closes the menu and both move again. Choosing the third row and confirming
 * fades the screen out, and only then does the game switch to the title scene.
 */
using UnityEngine;
using Xunit;

public class PauseMenuTests : GameTest
{
    [Fact]
    public void EscapeInAStageStopsThePlayBackClosesAndToTitleFadesToTheTitle()
    {
        NewGame();
        Singleton<StaticDataManager>.Instance.SetPlayerDataAbility(Jump, true);
        // The lift runs between two points all the time, so its height is a second sign, besides
        // the player, that play has stopped or resumed.
        Platform_Moving platform = World.MovingPlatform("Lift", Platform_Moving.E_Platform_MovingType.e_Always, new Vector3(10f, 2f, 0f), new Vector3(10f, 6f, 0f));
        platform.gameObject.SetActive(true);
        EngineLoop.Run(20);
        UIMainMenu menu = Singleton<UIMainMenu>.Instance;
        StopManager stop = Singleton<StopManager>.Instance;

        Press(KeyCode.Escape);
        Assert.True(menu.isOn && menu.mainMenuObj.activeSelf, "Escape opens the in-game menu");
        Assert.True(stop.b_Stoped);
        Assert.False(Player.b_isPlaying);
        float x = Player.transform.position.x, lift = platform.transform.position.y;
        // Right is pressed for 30 frames while paused, and neither the player's x nor the lift's y
        // may change.
        Press(KeyCode.RightArrow, 30);
        Assert.Equal(x, Player.transform.position.x, 3);
        Assert.Equal(lift, platform.transform.position.y, 3);

        Press(KeyCode.Escape);
        // Ten frames pass after closing before the stop flag is checked.
        EngineLoop.Run(10);
        Assert.False(menu.isOn || menu.mainMenuObj.activeSelf);
        Assert.False(stop.b_Stoped);
        Assert.True(Player.b_isPlaying);
        Press(KeyCode.RightArrow, 30);
        Assert.True(Player.transform.position.x > x + 2f, "after the menu closes the player moves again");
        Assert.NotEqual(lift, platform.transform.position.y);

        Press(KeyCode.Escape);
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Assert.True(menu.ui_Ingame.obj_UI[InGameMenu.ToTitlePage].activeSelf, "the third row asks before going to the title");
        Press(KeyCode.Z);
        Assert.False(menu.isOn);
        FadeCanvas fade = Singleton<FadeCanvas>.Instance;
        // After 10 frames the fade is partly drawn while the scene is still FirstStage. The loop
        // then steps at most 120 frames, waiting for MainMenu.
        EngineLoop.Run(10);
        Assert.True(fade.FadeImage.color.a > 0f && ActiveScene == Scenes.FirstStage, "it fades out first");
        for (int i = 0; i < 120 && ActiveScene != Scenes.MainMenu; i++) EngineLoop.Step();
        Assert.Equal(Scenes.MainMenu, ActiveScene);
    }
}

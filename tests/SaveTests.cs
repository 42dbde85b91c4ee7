using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    const string SecondStage = "Ch1_2";

    static StaticDataManager Data { get { return Singleton<StaticDataManager>.Instance; } }

    static void Restart()
    {
        Application.Quit();
        Scenes.Boot();
        Program.RunStartPath();
    }

    // Continue on the title (its second entry), until the player takes input in the scene it loads.
    static void Continue()
    {
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        EngineLoop.Run(30);
        for (int i = 0; i < 600 && !(ActiveScene != Scenes.MainMenu && ActiveScene != SceneLoader.str_EmptyScene && Player.b_CanGetInput); i++)
            EngineLoop.Step();
    }

    // A new game that goes on to the second stage and saves there with an HP upgrade, coins, a weapon and an ability.
    static void PlayAndSaveInTheSecondStage()
    {
        NewGame();
        SceneLoader.loadScene(SecondStage);
        for (int i = 0; i < 300 && !(ActiveScene == SecondStage && Player.b_CanGetInput); i++) EngineLoop.Step();
        Singleton<ItemSellerData>.Instance.SetHPLevel(1);
        Data.CalculateMaxHP();
        Data.playerstatusdata.n_CurrentCoin = 321;
        Data.playerstatusdata.b_WeaponEnabled[2].b_Enabled = true;
        Data.playerstatusdata.n_CurrentWeapon = 2;
        Data.SetPlayerDataAbility(5, true);
        Data.SaveData(Data.n_CurrentSlot);
    }

    [Fact]
    public void ContinueAfterARestartLoadsTheSavedSceneAndData()
    {
        PlayAndSaveInTheSecondStage();
        Restart();
        Continue();
        Assert.Equal(SecondStage, ActiveScene);
        PlayerData data = Data.playerstatusdata;
        Assert.Equal(120, data.n_MaxHP);
        Assert.Equal(120, data.n_CurrentHP);
        Assert.Equal(data.n_MaxMP, data.n_CurrentMP);
        Assert.Equal(321, data.n_CurrentCoin);
        Assert.Equal(2, data.n_CurrentWeapon);
        Assert.True(data.b_WeaponEnabled[2].b_Enabled && data.b_AbilityEnabled[5].b_Enabled);
        Assert.False(data.b_AbilityEnabled[6].b_Enabled);
    }

    [Fact]
    public void DeletingTheSaveOnTheTitleMakesContinueStartANewGame()
    {
        PlayAndSaveInTheSecondStage();
        Restart();
        for (int i = 0; i < 3; i++) Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Press(KeyCode.UpArrow);
        Press(KeyCode.UpArrow);
        Press(KeyCode.Z);
        Assert.Equal(Scenes.MainMenu, ActiveScene);
        Press(KeyCode.UpArrow);
        Continue();
        Assert.Equal(Scenes.FirstStage, ActiveScene);
        Assert.Equal(0, Data.playerstatusdata.n_CurrentCoin);
        Assert.False(Data.playerstatusdata.b_AbilityEnabled[5].b_Enabled);
        Assert.Equal(100, Data.playerstatusdata.n_MaxHP);
    }

    [Fact]
    public void ContinueWithoutAnySaveGoesWhereANewGameGoes()
    {
        Scenes.Boot();
        Program.RunStartPath();
        Continue();
        Assert.Equal(Scenes.FirstStage, ActiveScene);
        Assert.Equal(Data.playerstatusdata.n_MaxHP, Data.playerstatusdata.n_CurrentHP);
    }

    [Fact]
    public void PlayTimeCountsSecondsInAStageWithTheMenusClosedAndIsSaved()
    {
        NewGame();
        Data.SetPlayerDataAbility(3, true);
        int start = Data.PlayTime;
        EngineLoop.Run(300);
        Assert.InRange(Data.PlayTime - start, 4, 5);
        Press(KeyCode.Escape);
        int paused = Data.PlayTime;
        EngineLoop.Run(180);
        Assert.Equal(paused, Data.PlayTime);
        Press(KeyCode.Escape);
        EngineLoop.Run(120);
        Assert.True(Data.PlayTime > paused);
        Data.SaveData(Data.n_CurrentSlot);
        int saved = Data.PlayTime;
        Restart();
        Assert.Equal(saved, Data.maindata[0].n_PlayTime);
        Assert.Equal(saved, Data.PlayTime);
    }
}

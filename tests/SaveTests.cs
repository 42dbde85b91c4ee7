/*
 * Checks that saving, restarting and the title menu restore the game state.
 * PlayAndSaveInTheSecondStage and the checks before each save change values in the player data and
 * in several singleton stores, then call SaveData. Restart quits and boots again, so the values
 * checked afterwards are the ones read back at startup. Continue chooses the title's second entry
 * and waits until the player can move. Other tests reach Restart and Continue because they are
 * internal.
 */
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    /// <summary>
    /// The scene name of the second stage.
    /// </summary>
    const string SecondStage = "Ch1_2";

    static StaticDataManager Data { get { return Singleton<StaticDataManager>.Instance; } }

    internal static void Restart()
    {
        // After Quit and Boot, RunStartPath runs the game's start-up again, which reloads the
        // saved data.
        Application.Quit();
        Scenes.Boot();
        Program.RunStartPath();
    }

    // Continue on the title (its second entry), until the player takes input in the scene it loads.
    internal static void Continue()
    {
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        EngineLoop.Run(30);
        // This waits up to 600 frames for a scene that is neither the title nor the loader's empty
        // scene, with the player taking input.
        for (int i = 0; i < 600 && !(ActiveScene != Scenes.MainMenu && ActiveScene != SceneLoader.str_EmptyScene && Player.b_CanGetInput); i++)
            EngineLoop.Step();
    }

    // A new game that goes on to the second stage and saves there with an HP upgrade, coins, a weapon and an ability.
    static void PlayAndSaveInTheSecondStage()
    {
        NewGame();
        SceneLoader.loadScene(SecondStage);
        // This waits up to 300 frames for the second stage to load and the player to take input.
        for (int i = 0; i < 300 && !(ActiveScene == SecondStage && Player.b_CanGetInput); i++) EngineLoop.Step();
        // HP level 1 adds 20 to the base 100, so CalculateMaxHP gives the 120 asserted after the
        // restart. Level 2 gives the 140 checked in the last test.
        Singleton<ItemSellerData>.Instance.SetHPLevel(1);
        Data.CalculateMaxHP();
        Data.playerstatusdata.n_CurrentCoin = 321;
        Data.playerstatusdata.b_WeaponEnabled[(int)e_WeaponType.Bow].b_Enabled = true;
        Data.playerstatusdata.n_CurrentWeapon = (int)e_WeaponType.Bow;
        Data.SetPlayerDataAbility(LandAttack, true);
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
        // Continue starts with HP and MP full.
        Assert.Equal(120, data.n_CurrentHP);
        Assert.Equal(data.n_MaxMP, data.n_CurrentMP);
        Assert.Equal(321, data.n_CurrentCoin);
        Assert.Equal((int)e_WeaponType.Bow, data.n_CurrentWeapon);
        Assert.True(data.b_WeaponEnabled[(int)e_WeaponType.Bow].b_Enabled && data.b_AbilityEnabled[LandAttack].b_Enabled);
        // JumpAttack was never enabled and stays off after loading.
        Assert.False(data.b_AbilityEnabled[JumpAttack].b_Enabled);
    }

    [Fact]
    public void DeletingTheSaveOnTheTitleMakesContinueStartANewGame()
    {
        PlayAndSaveInTheSecondStage();
        Restart();
        // Three Downs and Z, then two Ups and Z, is the key path that deletes the save, and the
        // title stays loaded. The Up after it comes before Continue's own Down and Z.
        for (int i = 0; i < 3; i++) Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Press(KeyCode.UpArrow);
        Press(KeyCode.UpArrow);
        Press(KeyCode.Z);
        Assert.Equal(Scenes.MainMenu, ActiveScene);
        Press(KeyCode.UpArrow);
        Continue();
        // With the save gone, Continue starts a new game: first stage, 0 coins, no LandAttack and
        // the base max HP of 100.
        Assert.Equal(Scenes.FirstStage, ActiveScene);
        Assert.Equal(0, Data.playerstatusdata.n_CurrentCoin);
        Assert.False(Data.playerstatusdata.b_AbilityEnabled[LandAttack].b_Enabled);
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

    // Back to the title and a choice there (its entry's keys): the play time when the stage comes in, and a second later.
    static int[] PlayTimeAfterTheTitle(params KeyCode[] keys)
    {
        // This reloads the title, presses the entry's keys, waits up to 600 frames for the first
        // stage, then returns the play time at arrival and 60 frames later.
        SceneLoader.loadScene(Scenes.MainMenu);
        Program.RunStartPath();
        foreach (KeyCode key in keys) Press(key);
        for (int i = 0; i < 600 && ActiveScene != Scenes.FirstStage; i++) EngineLoop.Step();
        int first = Data.PlayTime;
        EngineLoop.Run(60);
        return new[] { first, Data.PlayTime };
    }

    [Fact]
    public void PlayTimeCountsSecondsInAStageWithTheMenusClosedAndIsSaved()
    {
        NewGame();
        Data.SetPlayerDataAbility(Jump, true);
        int start = Data.PlayTime;
        EngineLoop.Run(300);
        // 300 frames are 5 seconds at 60 per second. The count gains 4 or 5 depending on where the
        // current second started.
        Assert.InRange(Data.PlayTime - start, 4, 5);
        Press(KeyCode.Escape);
        int paused = Data.PlayTime;
        // With the Escape menu open, play time does not advance. After it closes, the time counts
        // again.
        EngineLoop.Run(180);
        Assert.Equal(paused, Data.PlayTime);
        Press(KeyCode.Escape);
        EngineLoop.Run(180);
        Assert.True(Data.PlayTime > paused);
        Data.SaveData(Data.n_CurrentSlot);
        int saved = Data.PlayTime;
        // Down and Z (Continue) goes on from the saved time, reading 9 and then 10. Z alone starts
        // a new game at 0 and then 1.
        Assert.Equal(new[] { 9, 10 }, PlayTimeAfterTheTitle(KeyCode.DownArrow, KeyCode.Z));
        Assert.Equal(new[] { 0, 1 }, PlayTimeAfterTheTitle(KeyCode.Z));
        Restart();
        // Slot 0's maindata holds the saved play time after the restart, and PlayTime reads it
        // back.
        Assert.Equal(saved, Data.maindata[0].n_PlayTime);
        Assert.Equal(saved, Data.PlayTime);
    }

    [Fact]
    public void AnAutoSaveCheckpointRefillsRecordsTheSceneAndStartAndWritesEverySaveFile()
    {
        NewGame();
        // A form-change zone that keeps the player's current form but saves acts as an autosave
        // checkpoint at x = 6.
        Event_PlayerForceChanger checkpoint = StagePieces.FormChangeZone("Checkpoint", 6f, 2f, Player._Mover.playertype, true);
        Player._Status.SetCurrentHP(40);
        // HP 40 and one potion are set so the refill on saving shows.
        Player._Status.SetCurrentPotion(1);
        SaveImgAnim saveMark = Singleton<PopUpUICanvas>.Instance.saveImg;
        Input.SetKey(KeyCode.RightArrow, true);
        // The player walks right for up to 240 frames, until the save mark turns on.
        for (int i = 0; i < 240 && !saveMark.b_isOn; i++) EngineLoop.Step();
        Input.SetKey(KeyCode.RightArrow, false);
        Assert.True(checkpoint.b_Used && saveMark.obj_SaveImg.activeSelf, "walking in saves and shows the save mark");
        PlayerData data = Data.playerstatusdata;
        Assert.Equal(data.n_MaxHP, data.n_CurrentHP);
        Assert.Equal(data.Item_Importantdata[0].n_MaxItem, data.Item_Importantdata[0].n_CurrentItem);
        // Each save file must exist after the autosave. Its name is passed as the message, so a
        // failure names the file.
        foreach (string file in new[] { "SaveBase", "SavePassive", "SaveShopitem", "SaveCoin", "SaveMapitem", "SaveFugitive", "SaveMapvisit", "SaveObject", "SaveOptionSetting", "NPC", "NPC_0", "QuestTarget" })
            Assert.True(BayatGames.SaveGameFree.SaveGame.Exists(file), file);

        Restart();
        // After the restart, slot 0 records the first stage, is no longer a new game, and uses the
        // checkpoint's n_SaveStartPos as the start position.
        Assert.Equal(Scenes.FirstStage, Data.maindata[0].str_SavedScene);
        Assert.False(Data.maindata[0].b_isNewGame);
        Assert.Equal(checkpoint.n_SaveStartPos, Data.n_StartPos);
    }

    [Fact]
    public void WhatASaveWritesIsWhatTheNextStartReadsBack()
    {
        NewGame();
        PlayerData data = Data.playerstatusdata;
        // Each following line changes one value in one saved store, so the checks after the
        // restart cover each store that SaveData writes.
        Data.SetPlayerDataAbility(ActiveSkill, true);
        Data.SetPlayerDataSpecific(3, true);
        data.n_CurrentSpecificPoint = 2;
        data.Item_Importantdata[2].b_ItemEnabled = true;
        data.item_Flowerdata[1].b_ItemEnabled = true;
        data.b_WeaponEnabled[3].b_Enabled = true;
        data.n_CurrentWeapon = 3;
        data.n_CurrentCoin = 55;
        Data.SD_MonsterTrue(4);
        Singleton<ItemSellerData>.Instance.SetPotionLevel(1);
        Singleton<ItemSellerData>.Instance.SetHPLevel(2);
        Singleton<ItemSellerData>.Instance.SetMPLevel(1);
        bool[] maps = Singleton<MapSellerManager>.Instance.GetChapterDetailMaps();
        maps[1] = true;
        Singleton<MapSellerManager>.Instance.SetChapterDetailMaps(maps);
        UserData_WorldMap world = Singleton<UserData_WorldMap>.Instance;
        world.SetRunnerFugitive(new[] { 4 });
        world.SetRunnerReceive(new[] { 2 });
        world.SetRunnerTalk(new[] { 7 });
        world.SetLoadVisitMap(new[] { 1, 3 });
        world.SetSecretArea(new[] { 2 });
        Singleton<ObjectManager>.Instance.SetDestroyObjectData(new[] { 11 });
        Singleton<ObjectManager>.Instance.SetUseTombsData(new[] { 5 });
        Singleton<Manager_NPCProgress>.Instance.NpcProgress[5].n_NPCProgress = 2;
        Singleton<Manager_NPCProgress>.Instance.NpcProgress[5].b_isFirstMeet = false;
        Singleton<QuestLineManager>.Instance.SetTargetScene(3);
        Data.SaveData(Data.n_CurrentSlot);

        Restart();
        data = Data.playerstatusdata;
        // The negative checks show that entries never set, such as Roll or specific 4, stay off
        // after loading.
        Assert.True(data.b_AbilityEnabled[ActiveSkill].b_Enabled && !data.b_AbilityEnabled[Roll].b_Enabled);
        Assert.True(data.b_SpecificEnabled[3].b_Enabled && !data.b_SpecificEnabled[4].b_Enabled);
        Assert.Equal(2, data.n_CurrentSpecificPoint);
        Assert.True(data.Item_Importantdata[2].b_ItemEnabled && data.item_Flowerdata[1].b_ItemEnabled && data.b_WeaponEnabled[3].b_Enabled);
        Assert.Equal(3, data.n_CurrentWeapon);
        Assert.Equal(55, data.n_CurrentCoin);
        Assert.True(Data.n_EventMonsterActive[4]);
        // Potion, HP and MP levels come back as 1, 2 and 1. HP level 2 gives the max HP of 140.
        Assert.Equal(new[] { 1, 2, 1 }, new[] { Singleton<ItemSellerData>.Instance.GetPotionLevel(), Singleton<ItemSellerData>.Instance.GetHPLevel(), Singleton<ItemSellerData>.Instance.GetMPLevel() });
        Assert.Equal(140, data.n_MaxHP);
        Assert.Equal(maps, Singleton<MapSellerManager>.Instance.GetChapterDetailMaps());
        world = Singleton<UserData_WorldMap>.Instance;
        Assert.Equal(new[] { 4 }, world.GetRunnerFugitive());
        Assert.Equal(new[] { 2 }, world.GetRunnerReceive());
        Assert.Equal(new[] { 7 }, world.GetRunnerTalk());
        // The visit maps stored with SetLoadVisitMap are read back through GetSaveVisitMap.
        Assert.Equal(new[] { 1, 3 }, world.GetSaveVisitMap());
        Assert.Equal(new[] { 2 }, world.GetSecretArea());
        Assert.Equal(new[] { 11 }, Singleton<ObjectManager>.Instance.GetDestroyObjects());
        Assert.Equal(new[] { 5 }, Singleton<ObjectManager>.Instance.GetUseSPTombs());
        Assert.Equal(2, Singleton<Manager_NPCProgress>.Instance.NpcProgress[5].n_NPCProgress);
        Assert.False(Singleton<Manager_NPCProgress>.Instance.NpcProgress[5].b_isFirstMeet);
        Assert.Equal(3, Singleton<QuestLineManager>.Instance.GetTargetScene());
    }
}

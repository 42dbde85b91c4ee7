/*
 * Builds NPCs with the Npcs helpers from dialog files, switches them on and drives each talk with
 * Up to begin and Z to go on. Shown text is read from the dialog box's per-piece text effectors.
 * Language is set to English wherever text is compared. Waits are capped step loops on flags such
 * as b_isOnDialog, so a talk that never starts fails its assertion. In the runner and soul guide
 * tests, a scythe hit adds the runner's id to the world map's fugitive list. The guide then moves
 * those ids to the received list and pays out by reward level.
 */
using UnityEngine;
using Xunit;

// Talking with NPCs: the talk spot, the typed pages, choices, tags, rewards.
public class NpcTests : GameTest
{
    /// <summary>
    /// Places the villager (2, file NPC_Villager) at x and switches it on. One step lets its
    /// start-up run before the test presses any keys.
    /// </summary>
    static NPC_Base Villager(float x)
    {
        NPC_Base npc = Npcs.Npc<NPC_Base>("Villager", 2, x, "NPC_Villager");
        npc.gameObject.SetActive(true);
        EngineLoop.Step();
        return npc;
    }

    // The scythe's skill (C) and its clip's hit, facing right.
    static void ScytheSkill()
    {
        // The active skill must be enabled for C to be taken. BasicActiveSkill is then called
        // directly so the hit lands at once.
        Player._Status.SetAbilityTrue(ActiveSkill);
        Press(KeyCode.C);
        Player._Attacker.BasicActiveSkill();
    }

    /// <summary>
    /// A page can be split over several pieces, each with its own effector. This returns the text
    /// currently shown by one of them.
    /// </summary>
    static string Shown(NPC_Base npc, int piece) { return npc.txtscaler._Effector[piece].TxtMeshPro.text; }

    [Fact]
    public void UpBesideAnNpcWalksToItsTalkSpotTypesItsNamedPagesAndGivesInputBack()
    {
        NewGame();
        Singleton<OptionManager>.Instance.langType = LangType.Eng;
        NPC_Base npc = Villager(1f);

        Press(KeyCode.UpArrow);
        Assert.True(Player.b_isNPCDialog);
        for (int i = 0; i < 180 && !npc.b_isOnDialog; i++) EngineLoop.Step();
        Assert.True(npc.b_isOnDialog, "the talk starts at the talk spot");
        // The talk spot puts the player between -0.7 and -0.3 on x, left of the NPC at 1.
        Assert.InRange(Player.transform.position.x, -0.7f, -0.3f);
        Assert.True(Player._Mover.b_isFacingRight, "the player faces the NPC");
        Assert.Equal("Villager", npc.txtscaler._NameEffector.TxtMeshPro.text);

        EngineLoop.Run(3);
        // Three frames in, only part of the first piece is shown, which proves the typing. 60
        // frames later both pieces are complete.
        Assert.True(Shown(npc, 0).Length > 0 && Shown(npc, 0).Length < "Hello, traveller.".Length, "the page is typed out letter by letter");
        EngineLoop.Run(60);
        Assert.Equal("Hello, traveller.", Shown(npc, 0));
        Assert.Equal("Is this your first time here?", Shown(npc, 1));
        // The second piece carries a shake tag. It shows up as ShakeAll on that piece's effector,
        // and the effect is playing.
        Assert.Equal(Dialog_TextEffector.E_TextEffect.ShakeAll, npc.txtscaler._Effector[1].e_TextEffect);
        Assert.True(npc.txtscaler._Effector[1].b_isPlaying, "the tagged piece shakes");

        Press(KeyCode.Z);
        EngineLoop.Run(60);
        Assert.Equal("Take care out there.", Shown(npc, 0));
        // Z on the last page ends the talk and returns pooled box 0. Holding left for 20 frames
        // then moves the player more than a unit, which shows input is back.
        Press(KeyCode.Z);
        Assert.False(npc.b_isOnDialog);
        Assert.False(Player.b_isNPCDialog);
        Assert.False(Singleton<ObjectPooler_DialogManager>.Instance.txtBoxScaler[0].gameObject.activeSelf, "the box is put back");
        float x = Player.transform.position.x;
        Press(KeyCode.LeftArrow, 20);
        Assert.True(Player.transform.position.x < x - 1f, "the player takes input again");
    }

    [Fact]
    public void AForcedTalkStartsByItselfAndWalksThePlayerBackAfterwards()
    {
        NewGame();
        NPC_Base npc = Npcs.Npc<NPC_Base>("Villager", 2, 8f, "NPC_Villager");
        // Progress entry 0 is marked as a forced talk. The part is repeatable and repositions the
        // player. The NPC stands at 8, so the player has to walk into its range.
        npc.progressdata[0].b_isForceDialog = true;
        NPC_ForceDialog force = npc.gameObject.AddComponent<NPC_ForceDialog>();
        force.b_IsRepeatable = true;
        force.b_UsePlayerPosSet = true;
        npc.gameObject.SetActive(true);

        Press(KeyCode.RightArrow, 30);
        for (int i = 0; i < 180 && !npc.b_isOnDialog; i++) EngineLoop.Step();
        Assert.True(npc.b_isOnDialog, "walking into the NPC's range starts its talk");
        Assert.True(force.b_Used);
        // The Z presses page through the forced talk and close it.
        Press(KeyCode.Z);
        Press(KeyCode.Z);
        Press(KeyCode.Z);
        Press(KeyCode.Z);
        Assert.False(npc.b_isOnDialog);
        for (int i = 0; i < 180 && !Player.b_CanGetInput; i++) EngineLoop.Step();
        Assert.True(Player.b_CanGetInput);
        // Repositioning walks the player back to between 3.7 and 4.0 before input returns. Because
        // the talk is repeatable, b_Used is cleared.
        Assert.InRange(Player.transform.position.x, 3.7f, 4.0f);
        Assert.False(force.b_Used, "it can start again");
    }

    [Fact]
    public void AnNpcWithoutADialogSpotTalksOverThePlayersHead()
    {
        NewGame();
        Singleton<OptionManager>.Instance.langType = LangType.Eng;
        NPC_Base npc = Npcs.Npc<NPC_Base>("Villager", 2, 1f, "NPC_Villager");
        // With Tr_DialogPos[0] cleared and b_DialogPosOnPlayerHead set, the box is placed v_Offset
        // above the player. ErrorsLogged counts errors logged while the talk runs, and none are
        // allowed.
        npc.b_DialogPosOnPlayerHead = true;
        npc.v_Offset = new Vector3(0f, 2f, 0f);
        npc.Tr_DialogPos[0] = null;
        npc.gameObject.SetActive(true);

        Assert.Equal(0, ErrorsLogged(() =>
        {
            Press(KeyCode.UpArrow);
            for (int i = 0; i < 180 && !npc.b_isOnDialog; i++) EngineLoop.Step();
            EngineLoop.Run(60);
        }));
        Assert.Equal("Hello, traveller.", Shown(npc, 0));
        // The first piece must sit 2 units above the player's y, to three decimals.
        Assert.Equal(Player.transform.position.y + 2f, npc.txtscaler._Effector[0].transform.position.y, 3);
    }

    [Fact]
    public void ABoxInFrontOfAnNpcBlocksTalkingUntilItIsGone()
    {
        NewGame();
        NPC_Base npc = Npcs.Npc<NPC_Base>("Villager", 2, 8f, "NPC_Villager");
        Npcs.Blocker(npc);
        npc.gameObject.SetActive(true);
        GameObject box = Scenes.Inactive("Box", null);
        box.layer = LayerMask.NameToLayer("Object");
        // While this collider on the Object layer is active, the Blocker keeps Up from starting
        // the talk. Switching it off and waiting three frames lets the next Up start it.
        box.transform.position = new Vector3(9.5f, 0.5f, 0f);
        box.AddComponent<BoxCollider2D>();
        box.SetActive(true);

        Press(KeyCode.RightArrow, 25);
        Press(KeyCode.UpArrow);
        EngineLoop.Run(60);
        Assert.False(npc.b_isOnDialog, "the box keeps the NPC from hearing the player");
        Assert.False(Player.b_isNPCDialog);

        box.SetActive(false);
        EngineLoop.Run(3);
        Press(KeyCode.UpArrow);
        for (int i = 0; i < 180 && !npc.b_isOnDialog; i++) EngineLoop.Step();
        Assert.True(npc.b_isOnDialog);
    }

    [Fact]
    public void TheTextReaderReadsEachLineOfTheNpcsDialogFile()
    {
        NewGame();
        NPC_Base npc = Npcs.Npc<NPC_Base>("Villager", 2, 8f, "NPC_Villager");
        NPC_TextReader reader = npc.gameObject.AddComponent<NPC_TextReader>();
        reader.str_FileName = "NPC_Villager";
        // Switching the object on makes the reader load the file without errors. The file should
        // give seven lines, the fourth with num and npc_num both 2, and the second in English.
        Assert.Equal(0, ErrorsLogged(() => npc.gameObject.SetActive(true)));
        Assert.Equal(7, reader.l_Dialog.Count);
        Assert.Equal(2, reader.l_Dialog[3].num);
        Assert.Equal(2, reader.l_Dialog[3].npc_num);
        Assert.Equal("Take care out there.", reader.l_Dialog[1].eng);
    }

    [Fact]
    public void APageWithChoicesOpensTheSelectBoxAndGoesToThePageTheChoiceNames()
    {
        NewGame();
        Singleton<OptionManager>.Instance.langType = LangType.Eng;
        NPC_Base npc = Npcs.Npc<NPC_Base>("Villager", 2, 1f, "NPC_Villager");
        // Saved page 1 starts the talk on the page that has choices.
        npc.progressdata[0].n_SavedPage = 1;
        npc.gameObject.SetActive(true);

        Press(KeyCode.UpArrow);
        for (int i = 0; i < 180 && !npc.b_isOnDialog; i++) EngineLoop.Step();
        EngineLoop.Run(60);
        Assert.Equal("Shall I tell you a story?", Shown(npc, 0));
        Dialog_SelectBoxScaler select = npc.selscaler;
        Assert.True(npc.b_isSelectOn && select.gameObject.activeSelf);
        Assert.Equal("Tell me", select._Effector[0].TxtMeshPro.text);
        Assert.Equal("No, thanks", select._Effector[1].TxtMeshPro.text);

        // Down moves the highlight to item 1 in SelectedColor. Z closes the box and jumps to page
        // 3, the page named by the second choice, which holds the decline text.
        Press(KeyCode.DownArrow);
        Assert.Equal(1, select.n_CurrentItem);
        Assert.Equal(select.SelectedColor, select._Effector[1].TxtMeshPro.color);
        Press(KeyCode.Z);
        Assert.False(select.gameObject.activeSelf);
        Assert.Equal(3, npc.n_CurrentPage);
        EngineLoop.Run(60);
        Assert.True(npc.b_isOnDialog);
        Assert.Equal("All right, another time.", Shown(npc, 0));
    }

    [Fact]
    public void TagsInTheTextMoveTheCameraChangeTheMusicAnimateSetTheQuestAndHandTheTalkOn()
    {
        NewGame();
        Singleton<OptionManager>.Instance.langType = LangType.Eng;
        NPC_Base friend = Npcs.Npc<NPC_Base>("Friend", 2, 10f, "NPC_Villager");
        NPC_Base npc = Npcs.Npc<NPC_Base>("Villager", 2, 8f, "NPC_Villager");
        npc.progressdata[0].n_SavedPage = 4;
        Npcs.TagParts(npc, friend);
        friend.gameObject.SetActive(true);
        npc.gameObject.SetActive(true);
        // The camera is found by type so its target can be compared with the NPC's camera point.
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D cam = Object.FindObjectOfType<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>();

        // 22 frames of right put the player within talking range of the villager at 8.
        Press(KeyCode.RightArrow, 22);
        Press(KeyCode.UpArrow);
        for (int i = 0; i < 180 && !npc.b_isOnDialog; i++) EngineLoop.Step();
        EngineLoop.Run(60);
        Assert.Equal("Do you hear that tune?", Shown(npc, 0));
        // Page 4's tags should aim camera target 0 at the NPC's first camera point, switch to and
        // block the village music, play Talk here and Wave on the friend, and leave Laugh as the
        // newest one-shot.
        Assert.Equal(npc.GetComponent<NPC_CamController>().Tr_CamData[0], cam.CameraTargets[0].TargetTransform);
        Assert.Equal("event:/BGM/Village", Singleton<BGM_Manager>.Instance.str_CurrentBGM);
        Assert.True(Singleton<BGM_Manager>.Instance.b_BGMBlocked);
        Assert.True(npc.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Talk"));
        Assert.True(friend.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Wave"));
        Assert.Equal("event:/SFX/NPC/Laugh", FMODUnity.RuntimeManager.PlayedOneShots[FMODUnity.RuntimeManager.PlayedOneShots.Count - 1]);
        NPC_OthersAnimPlayer others = npc.GetComponent<NPC_OthersAnimPlayer>();
        // SetAnimNo stores a state hash, and PlayOthersAnim plays it on the other NPC, here Bow on
        // the friend.
        others.SetAnimNo(Animator.StringToHash("Bow"));
        others.PlayOthersAnim(0);
        Assert.True(friend.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Bow"), "the clip has the friend bow");
        // The quest tag sets the target scene. The quest line UI only shows the new text once
        // CheckQuestLine is called.
        Assert.Equal(SceneEnum.Stage_first_2, Singleton<QuestLineManager>.Instance.targetScene);
        UI_QuestLine quest = Menus.UI<UI_QuestLine>("QuestLine", null);
        quest.CheckQuestLine();
        Assert.Equal("Find the villager's friend", quest.txt_QuestLine.text);

        // Ending the talk gives the camera back to the player. The hand-on tag starts the friend's
        // talk and walks the player to between 8.4 and 8.8.
        Press(KeyCode.Z);
        EngineLoop.Run(60);
        Press(KeyCode.Z);
        Assert.False(npc.b_isOnDialog);
        Assert.Equal(Player.transform, cam.CameraTargets[0].TargetTransform);
        for (int i = 0; i < 180 && !friend.b_isOnDialog; i++) EngineLoop.Step();
        Assert.True(friend.b_isOnDialog, "the friend takes the talk on");
        Assert.InRange(Player.transform.position.x, 8.4f, 8.8f);
    }
    [Fact]
    public void ARewardTagRaisesCoinsHPMPPotionsAndAbilitiesWithItsPopUpThatClosesAgain()
    {
        NewGame();
        Singleton<OptionManager>.Instance.langType = LangType.Eng;
        PlayerStatus status = Player._Status;
        PlayerData data = Singleton<StaticDataManager>.Instance.playerstatusdata;
        // HP, MP and potions are lowered first so refilling them is visible. Coins and points are
        // read beforehand so only the increase is checked.
        status.SetCurrentHP(30);
        status.SetCurrentMP(10);
        status.SetCurrentPotion(0);
        int coins = data.n_CurrentCoin, points = data.n_CurrentSpecificPoint;
        NPC_Base npc = Npcs.Npc<NPC_FortuneTeller>("FortuneTeller", 5, 1f, "NPC_FortuneTeller");
        // The data asks for +100 coins, full HP, MP and potions, one skill point, ability 9, and
        // one more of important item 4 with its max set to 4.
        NPC_UIPopup popup = Npcs.Rewarder(npc, new NPC_StatusIncreaser.IncreaseData
        {
            b_CurrentCoin = true, n_Increase_CurrentCoin = 100, b_Max_CurrentHP = true, b_Max_CurrentMP = true, b_Max_CurrentPotion = true,
            b_Increase_SpecificPoint = true, n_Increase_SpecificPoint = 1, b_Gain_Ability = true, n_GainAbility = new[] { 9 },
            b_Increase_Important = true, n_increase_ImportantItem = 4, n_Set_ImportantItemMaxAmount = 4, n_increase_ImportantItemCurAmount = 1, n_Important = new int[0],
        });
        // Item 4's count is read before the NPC is switched on, so the check is for exactly one
        // added by the talk.
        int fugitiveLevel = data.Item_Importantdata[4].n_CurrentItem;
        npc.gameObject.SetActive(true);
        // Counting the one-shots now lets the check look only at sounds played after this point.
        int sounds = FMODUnity.RuntimeManager.PlayedOneShots.Count;

        Press(KeyCode.UpArrow);
        for (int i = 0; i < 180 && !npc.b_isOnDialog; i++) EngineLoop.Step();
        // One step after the talk starts is enough for the reward to land.
        EngineLoop.Step();
        Assert.Contains("event:/SFX/Player/Tribute", FMODUnity.RuntimeManager.PlayedOneShots.GetRange(sounds, FMODUnity.RuntimeManager.PlayedOneShots.Count - sounds));
        Assert.Equal(coins + 100, data.n_CurrentCoin);
        Assert.Equal(data.n_MaxHP, data.n_CurrentHP);
        Assert.Equal(data.n_MaxMP, data.n_CurrentMP);
        Assert.Equal(data.Item_Importantdata[0].n_MaxItem, data.Item_Importantdata[0].n_CurrentItem);
        Assert.Equal(points + 1, data.n_CurrentSpecificPoint);
        Assert.Equal(fugitiveLevel + 1, data.Item_Importantdata[4].n_CurrentItem);
        Assert.True(data.b_AbilityEnabled[Dash].b_Enabled && Player._Mover.b_CanDash, "the dash is learnt");
        Obj_SetActiver notice = Singleton<PopUpUICanvas>.Instance.GetSpecificpoint;
        Assert.True(notice.obj[0].activeSelf);
        Assert.Equal("You gained a skill point", notice.obj[0].GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        Assert.True(Player.b_isPopUp);
        Assert.True(popup.boomAndTracking.GetComponent<ParticleSystem>().isPlaying, "the boom flies to the player");

        // 160 frames let the skill point notice close by itself. The pop-up stays until PopDown;
        // after that the talk goes on to its next page.
        EngineLoop.Run(160);
        Assert.False(notice.obj[0].activeSelf, "the skill point notice goes away by itself");
        popup.PopDown();
        EngineLoop.Step();
        Assert.False(Player.b_isPopUp, "closing the pop-up gives the player back");
        Assert.False(popup.IncreaserDisable[0].activeSelf);
        Assert.True(npc.b_isOnDialog);
        EngineLoop.Run(60);
        Assert.Equal("Use it well.", Shown(npc, 0));
    }
    [Fact]
    public void AScytheHitCollectsARunnerAndTheSoulGuidePaysForTheSoulsHandedOver()
    {
        NewGame();
        Singleton<OptionManager>.Instance.langType = LangType.Eng;
        UserData_WorldMap map = Singleton<UserData_WorldMap>.Instance;
        PlayerData data = Singleton<StaticDataManager>.Instance.playerstatusdata;
        // Runner 7 stands at 5, and the guide at -3 has one level: range 1, pages 1, 2 and 3, 150
        // coins and 2 points.
        NPC_Runner runner = Npcs.Runner(7, 5f);
        runner.gameObject.SetActive(true);
        NPC_SoulGuide guide = Npcs.SoulGuide(-3f, new CollectedSoulCount { n_SoulRange = 1, n_ChangeToPageNo_Reward = 1, n_ChangeToPageNo_Positive = 2, n_ChangeToPageNo_Negative = 3, n_CoinAmount = 150, n_SpecificAmount = 2 });
        guide.gameObject.SetActive(true);
        EngineLoop.Step();

        // The hit, facing right from near 0, reaches the runner. The caught notice shows and its
        // particles fly; 100 frames later the runner is gone and 7 is in the fugitive list.
        ScytheSkill();
        EngineLoop.Run(2);
        Obj_SetActiver caught = Singleton<PopUpUICanvas>.Instance.GetFugitiveSoul;
        Assert.True(caught.obj[0].activeSelf);
        Assert.Equal("You caught a fugitive soul", caught.obj[0].GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        Assert.True(runner.boomAndTracking.GetComponent<ParticleSystem>().isPlaying);
        EngineLoop.Run(100);
        Assert.False(runner.gameObject.activeSelf, "the runner is gone");
        Assert.Equal(new[] { 7 }, map.GetRunnerFugitive());
        // InitFugitive followed by Load_SaveFugitive must give 7 back, which shows the catch was
        // written to the save.
        map.InitFugitive();
        Singleton<StaticDataManager>.Instance.Load_SaveFugitive();
        Assert.Equal(new[] { 7 }, map.GetRunnerFugitive());

        int coins = data.n_CurrentCoin, points = data.n_CurrentSpecificPoint;
        // 40 frames of left bring the player to the guide. The loop waits for its choice box.
        Press(KeyCode.LeftArrow, 40);
        Press(KeyCode.UpArrow);
        for (int i = 0; i < 240 && !guide.npc.b_isSelectOn; i++) EngineLoop.Step();
        EngineLoop.Run(60);
        // Z takes the first choice. Id 7 moves from fugitive to received, and since range 1 is
        // reached, the talk goes to reward page 1.
        Press(KeyCode.Z);
        Assert.Equal(1, guide.npc.n_CurrentPage);
        Assert.Equal(new[] { 7 }, map.GetRunnerReceive());
        Assert.Empty(map.GetRunnerFugitive());
        EngineLoop.Run(60);
        Assert.Equal("Thank you. This is for you.", Shown(guide.npc, 0));
        // Z on the reward page pays 150 coins and 2 points and opens the reward window, which
        // holds the player. One step later, Z closes it.
        Press(KeyCode.Z);
        Assert.Equal(coins + 150, data.n_CurrentCoin);
        Assert.Equal(points + 2, data.n_CurrentSpecificPoint);
        TutorialCanvasScript window = Singleton<PopUpUICanvas>.Instance.GetSoulGuideReward;
        Assert.True(window.obj_Canvas.activeSelf);
        Assert.Equal("150", Singleton<PopUpUICanvas>.Instance.soulguidereward.txt_CoinAmount.text);
        Assert.Equal("Skill points", Singleton<PopUpUICanvas>.Instance.soulguidereward.txt_SpecificName.text);
        Assert.True(Player.b_isPopUp);
        EngineLoop.Step();
        Press(KeyCode.Z);
        Assert.False(window.obj_Canvas.activeSelf);
        Assert.False(Player.b_isPopUp, "closing the reward window gives the player back");
    }
    [Fact]
    public void TheSoulGuidesTableRewardsEachLevelWhenTheSoulsReachItsRange()
    {
        NewGame();
        UserData_WorldMap map = Singleton<UserData_WorldMap>.Instance;
        NPC_SoulGuide guide = Npcs.SoulGuide(-3f,
            new CollectedSoulCount { n_SoulRange = 2, n_ChangeToPageNo_Reward = 1, n_ChangeToPageNo_Positive = 2, n_ChangeToPageNo_Negative = 3 },
            new CollectedSoulCount { n_SoulRange = 4, n_ChangeToPageNo_Reward = 11, n_ChangeToPageNo_Positive = 12, n_ChangeToPageNo_Negative = 13 });
        guide.gameObject.SetActive(true);

        // With no souls yet, level 0's negative page 3 comes back.
        Assert.Equal(3, guide.CheckCollectedSoul());
        // Each call hands the new soul over, so the received count after soul i is i+1. Count 1 is
        // under range 2, giving page 2. Count 2 reaches it, giving reward page 1. Count 3 is under
        // range 4, giving 12, and count 4 gives 11. Count 5, past the last level, gives 12. Only
        // pages ending in 1 request the reward, and the flag is cleared before each call.
        int[] expected = { 2, 1, 12, 11, 12 };
        for (int soul = 0; soul < expected.Length; soul++)
        {
            map.AddRunnerFugitive(soul);
            guide.npc.b_SoulguideRewardRequested = false;
            Assert.Equal(expected[soul], guide.CheckCollectedSoul());
            Assert.Equal(expected[soul] % 10 == 1, guide.npc.b_SoulguideRewardRequested);
            Assert.Equal(soul + 1, map.GetRunnerReceive().Length);
        }
        // The level stops at 1, the last table entry.
        Assert.Equal(1, guide.n_CurrentRewardLV);
    }

    [Fact]
    public void ARunnerStaysWhenTheThuribleIsFull()
    {
        NewGame();
        UserData_WorldMap map = Singleton<UserData_WorldMap>.Instance;
        // Fills the fugitive list up to n_MaxFugitve with ids from 100, so runner 7 has no room.
        for (int i = 0; i < Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxFugitve; i++) map.AddRunnerFugitive(100 + i);
        NPC_Runner runner = Npcs.Runner(7, 5f);
        runner.gameObject.SetActive(true);
        EngineLoop.Step();
        ScytheSkill();
        EngineLoop.Run(100);
        // The hit then shows the full notice, and the runner stays uncaught.
        Assert.True(Singleton<PopUpUICanvas>.Instance.GetThurible_Full.obj[0].activeSelf);
        Assert.True(runner.gameObject.activeSelf);
        Assert.DoesNotContain(7, map.GetRunnerFugitive());
    }
    [Fact]
    public void AnNpcsAnimationSavesThroughTheScenesAutoSaverAfterItsDelay()
    {
        NewGame();
        StagePieces.FormChangeZone("AutoSaver", 60f, 2f, Player._Mover.playertype, true);
        NPC_Base npc = Villager(8f);
        Player._Status.SetCurrentHP(30);
        // 20 frames fall short of the 0.5 s delay and HP is still 30. 40 frames pass it, and the
        // save fills HP to max.
        npc.SavebyNPCAnimDelay(0.5f);
        EngineLoop.Run(20);
        Assert.Equal(30, Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentHP);
        EngineLoop.Run(20);
        Assert.Equal(Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxHP, Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentHP);
        // Clearing n_StartPos and loading the base save gives back 2, the start position the
        // auto-saver wrote.
        Singleton<StaticDataManager>.Instance.n_StartPos = 0;
        Singleton<StaticDataManager>.Instance.Load_SaveBase();
        Assert.Equal(2, Singleton<StaticDataManager>.Instance.n_StartPos);
    }

    [Fact]
    public void TheEndingTagFadesOutAndGoesToTheEnding()
    {
        NewGame();
        NPC_Base elder = Npcs.Npc<NPC_Base>("Elder", 10, 1f, "NPC_Elder");
        // Saved page 1 of the elder's file carries the ending tag. Once it is shown the fade is
        // black, and within 120 frames Ending is the active scene.
        elder.progressdata[0].n_SavedPage = 1;
        elder.gameObject.SetActive(true);
        Press(KeyCode.UpArrow);
        for (int i = 0; i < 180 && !elder.b_isOnDialog; i++) EngineLoop.Step();
        EngineLoop.Run(60);
        Assert.Equal(Color.black, Singleton<FadeCanvas>.Instance.FadeImage.color);
        for (int i = 0; i < 120 && ActiveScene != "Ending"; i++) EngineLoop.Step();
        Assert.Equal("Ending", ActiveScene);
    }
}

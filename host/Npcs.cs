using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// NPCs as their prefabs hold them (NPC_Base with its effector, player finder, talk spots and dialog positions),
// the dialog UI the title scene keeps (the pooled text boxes, select boxes and ready marks, the NPC names, the
// tag table), the pop-up pieces, the shop panel and the cutscene objects, each built as a scene holds them.
public static class Npcs
{
    public const int Boxes = 3;
    public const int TextPieces = 5;
    public const int Choices = 4;

    // The kept dialog UI: ObjectPooler_DialogManager with its boxes, Dialog_NameManager, the tag table.
    public static void DialogUI(Transform parent)
    {
        GameObject go = Scenes.Inactive("ObjectPooler_DialogManager", null);
        go.transform.SetParent(parent, false);
        ObjectPooler_DialogManager pooler = go.AddComponent<ObjectPooler_DialogManager>();
        pooler.txtBoxScaler = new Dialog_TextBoxScaler[Boxes];
        pooler.selectBoxScaler = new Dialog_SelectBoxScaler[Boxes];
        pooler.dialogReady = new GameObject[Boxes];
        for (int i = 0; i < Boxes; i++)
        {
            pooler.txtBoxScaler[i] = TextBox("TextBox" + i, pooler.transform);
            pooler.selectBoxScaler[i] = SelectBox("SelectBox" + i, pooler.transform);
            pooler.dialogReady[i] = Scenes.Inactive("DialogReady" + i, pooler.transform);
            pooler.dialogReady[i].AddComponent<SpriteRenderer>();
        }
        go.SetActive(true);
        Scenes.Make<Dialog_NameManager>("Dialog_NameManager", parent);
        Tags(Singleton<Dialog_EffectLibrary>.Instance);
    }

    static Dialog_TextBoxScaler TextBox(string name, Transform parent)
    {
        Dialog_TextBoxScaler box = Scenes.Make<Dialog_TextBoxScaler>(name, parent);
        box.f_XStartPosPivot = 0.5f;
        box.f_XEndPosPivot = 0.5f;
        box.f_EffectorTextOffsetX = 0.5f;
        box.f_NameBoxPivotX = 0.5f;
        box.f_NameBoxPivotY = 0.5f;
        box._Effector = new Dialog_TextEffector[TextPieces];
        for (int i = 0; i < TextPieces; i++) box._Effector[i] = Piece("Text" + i, box.transform, box, false);
        box._NameEffector = Piece("Name", box.transform, box, true);
        return box;
    }

    static Dialog_SelectBoxScaler SelectBox(string name, Transform parent)
    {
        Dialog_SelectBoxScaler box = Scenes.Make<Dialog_SelectBoxScaler>(name, parent);
        box.f_SelItemBoxScaleOffsetX = 1f;
        box.f_SelItemBoxScaleOffsetY = 1f;
        box.f_SelItemYDistance = 0.2f;
        box.SelectedColor = Color.white;
        box.NotSelectedColor = Color.grey;
        box._Effector = new Dialog_TextEffector[Choices];
        for (int i = 0; i < Choices; i++) box._Effector[i] = Piece("Choice" + i, box.transform, null, false);
        return box;
    }

    // One piece of text in a box: its TextMeshPro, its effector and its typewriter.
    static Dialog_TextEffector Piece(string name, Transform parent, Dialog_TextBoxScaler box, bool isName)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        Dialog_TextEffector effector = go.AddComponent<Dialog_TextEffector>();
        effector.TxtMeshPro = go.AddComponent<TextMeshPro>();
        effector.TxtMeshPro.fontSize = 7f;
        effector.rect = (RectTransform)go.transform;
        effector.v_pivot = new Vector2(0f, 0.5f);
        effector.str_looptype = "None";
        Dialog_TextWriter writer = go.AddComponent<Dialog_TextWriter>();
        effector._writer = writer;
        writer._Effector = effector;
        writer._Scaler = box;
        writer.isName = isName;
        writer.b_isName = isName;
        return effector;
    }

    // The tag table: what each tag in a dialog line does.
    public static void Tags(Dialog_EffectLibrary lib)
    {
        Dialog_EffectLibrary.LoopStyle none = Dialog_EffectLibrary.LoopStyle.None;
        lib.lib_Shake = new[] { new Dialog_EffectLibrary.Lib_Shake { str_ShakeName = "<Shake>", e_Shaketype = Dialog_EffectLibrary.ShakeType.ShakeAll, f_ShakeSpeed = 0.1f, e_Looptype = none, f_EndTime = 0.5f } };
        lib.lib_UpDown = new[] { new Dialog_EffectLibrary.Lib_UpDown { str_UpDownName = "<UpDown>", e_UpDowntype = Dialog_EffectLibrary.UpDownType.UpDown, f_MoveUpDownSpeed = 0.2f, e_Looptype = Dialog_EffectLibrary.LoopStyle.PingPong } };
        lib.lib_TxtSpeed = new[] { new Dialog_EffectLibrary.Lib_TextSpeed { str_TxtSpeedName = "<Slow>", f_Speed = 0.1f } };
        lib.lib_Stop = new[] { new Dialog_EffectLibrary.Lib_Stop { str_StopName = "<Wait>", f_StopTime = 1f } };
        lib.lib_Select = new[]
        {
            new Dialog_EffectLibrary.Lib_Select { str_SelectName = "<Select0>", n_SelectNo = 0 },
            new Dialog_EffectLibrary.Lib_Select { str_SelectName = "<Select1>", n_SelectNo = 1 },
        };
        lib.lib_AnimPlay = new[] { new Dialog_EffectLibrary.Lib_AnimPlay { str_AnimName = "<Anim0>" }, new Dialog_EffectLibrary.Lib_AnimPlay { str_AnimName = "<Anim1>" } };
        lib.lib_AnimPlayOthers = new[] { new Dialog_EffectLibrary.Lib_AnimPlayOthers { n_Target = 0, str_AnimOtherName = "<OtherWave>", str_AnimToPlay = "Wave" } };
        lib.lib_Save = new[]
        {
            new Dialog_EffectLibrary.Lib_Save { str_SaveName = "<Save>", n_SaveType = 0, n_StartPos = 1 },
            new Dialog_EffectLibrary.Lib_Save { str_SaveName = "<NPCSave>", n_SaveType = 3 },
        };
        lib.lib_ChangeDialogPos = new[]
        {
            new Dialog_EffectLibrary.Lib_ChangeDialogPos { str_ChangeDialogPosName = "<Pos0>", n_Pos = 0 },
            new Dialog_EffectLibrary.Lib_ChangeDialogPos { str_ChangeDialogPosName = "<Pos1>", n_Pos = 1 },
        };
        lib.lib_TalkWithOther = new[] { new Dialog_EffectLibrary.Lib_TalkWithOther { str_TalkWithOtherName = "<TalkOther0>", n_OtherNPCNo = 0 } };
        lib.lib_CamSet = new[] { new Dialog_EffectLibrary.Lib_CamSet { str_CamSet = "<Cam0>", n_CamNo = 0 } };
        lib.lib_NameChange = new[] { new Dialog_EffectLibrary.Lib_NameChange { str_NameChange = "<Name1>", n_NameChangeTo = 1 } };
        lib.lib_ChangeDefaultAnim = new[] { new Dialog_EffectLibrary.Lib_ChangeDefaultAnim { str_ChangeAnimName = "<DefaultAnim1>", n_ChangeToAnimNo = 1 } };
        lib.lib_ChangePage = new[] { new Dialog_EffectLibrary.Lib_ChangePage { str_ChangePageName = "<Page2>", n_ChangeToPageNo = 2 } };
        lib.lib_IncreaseStatus = new[]
        {
            new Dialog_EffectLibrary.Lib_IncreaseStatus { str_IncreaseStatusName = "<Reward0>", n_IncreaseStatusNo = 0, b_DontPlayTributeAnim = true },
            new Dialog_EffectLibrary.Lib_IncreaseStatus { str_IncreaseStatusName = "<Reward1>", n_IncreaseStatusNo = 1, b_DontPlayTributeAnim = true },
        };
        lib.lib_ChangeProgress = new[] { new Dialog_EffectLibrary.Lib_ChangeProgress { str_ChangeProgressName = "<Progress1>", n_ChangeToProgressNo = 1 } };
        lib.lib_ChangeNPCProgress = new[] { new Dialog_EffectLibrary.Lib_ChangeNPCProgress { str_ChangeNPCProgressName = "<NPCProgress1>", b_ChangeMyID = true, n_ChangeToProgress = 1 } };
        lib.lib_ChangeSelecterNPCProgress = new[] { new Dialog_EffectLibrary.Lib_ChangeSelecterNPCProgress { str_ChangeSelecterNPCProgressName = "<SelProgress1>", n_ChangeToProgress = 1 } };
        lib.lib_PlayAudio = new[] { new Dialog_EffectLibrary.Lib_AudioPlay { str_AudioPlayName = "<Audio0>", n_AudioNo = 0, f_Time = 0.5f } };
        lib.lib_ChangeBGM = new[] { new Dialog_EffectLibrary.Lib_ChangeBGM { str_ChangeBGMName = "<BGM0>", n_BGMNo = 0, f_Time = 0f, b_BlockBGM = true } };
        lib.lib_QuestLine = new[] { new Dialog_EffectLibrary.Lib_QuestLine { str_QuestLineName = "<Quest1>", n_ChangeQuestLineTo = 1 } };
    }

    // PopUpUICanvas's pieces: the save mark, the save notices, the notices for a skill point and the fugitive
    // souls (each a panel an Obj_SetActiver shows while it is on, with its text), the soul guide's reward window.
    public static void PopUps(PopUpUICanvas canvas)
    {
        Transform t = canvas.transform;
        canvas.saveImg = Menus.UI<SaveImgAnim>("SaveImg", t);
        canvas.saveImg.obj_SaveImg.SetActive(false);
        canvas.save_Manual = Notice("SaveManual", t);
        canvas.save_Auto = Notice("SaveAuto", t);
        canvas.GetSpecificpoint = Notice("GetSpecificPoint", t);
        canvas.GetSpecificpointTxt = NoticeText(canvas.GetSpecificpoint, 0);
        canvas.GetFugitiveSoul = Notice("GetFugitiveSoul", t);
        canvas.GetFugitiveSoulTxt = NoticeText(canvas.GetFugitiveSoul, 1);
        canvas.GetThurible_Full = Notice("GetThuribleFull", t);
        canvas.GetThurible_FullTxt = NoticeText(canvas.GetThurible_Full, 2);
        canvas.GiveFugitiveSoul = Notice("GiveFugitiveSoul", t);
        canvas.GiveFugitiveSoulTxt = NoticeText(canvas.GiveFugitiveSoul, 3);
        canvas.GetSoulGuideReward = Menus.UI<TutorialCanvasScript>("SoulGuideReward", t);
        canvas.GetSoulGuideReward.obj_Canvas.SetActive(false);
        Transform window = canvas.GetSoulGuideReward.obj_Canvas.transform;
        canvas.soulguidereward = Menus.UI<NPC_SoulGuideReward>("Reward", window);
        Menus.Selecter("RewardSelecter", window, new[] { Menus.Button("OK", window, canvas.OffGetSoulGuideReward) });
    }

    // A panel shown while its Obj_SetActiver is on (Activer_True / Activer_False).
    public static Obj_SetActiver Notice(string name, Transform parent)
    {
        Obj_SetActiver activer = Menus.UI<Obj_SetActiver>(name, parent);
        activer.e_Type = Obj_SetActiver.E_ActiverType.e_Receiver;
        activer.b_SetTrueAtActive = true;
        activer.b_SetTrueOnPlayer = true;
        GameObject panel = Menus.UI("Panel", activer.transform);
        panel.AddComponent<Image>();
        panel.SetActive(false);
        activer.obj = new[] { panel };
        return activer;
    }

    static UI_ETC NoticeText(Obj_SetActiver notice, int textNo)
    {
        UI_ETC text = Menus.UI<UI_ETC>("Text", notice.obj[0].transform);
        text.jsonui = new[] { new UI_ETC.JsonUI { uiTextPath = "ETC/jsonPopUp", TxtBox = Menus.UI<TextMeshProUGUI>("Txt", text.transform), n_TextNo = textNo, b_isWhite = true } };
        return text;
    }

    // An NPC as its prefab holds it, standing on the ground at x, built inactive: NPC_Base (or a kind of it)
    // with NPC_Effector and its Animator, NPC_PlayerMover, the player finder (a trigger on a kinematic body),
    // the talk spot on the near side and the spot to walk back to, the dialog, ready and select positions.
    // Its dialog is Resources "Dialog/<file>"; one progress entry shows it from NPC progress 0 on page 0.
    public static T Npc<T>(string name, int id, float x, string file) where T : NPC_Base
    {
        GameObject go = Scenes.Inactive(name, null);
        go.transform.position = new Vector3(x, 0f, 0f);
        T npc = go.AddComponent<T>();
        npc.n_NPCID = id;
        npc.e_Npctype = NPC_Base.e_NPCType.Normal;
        npc.str_JsonPath_Dialog = Singleton<StringManager>.Instance.GetNPCDialogPath(file);
        npc.str_JsonPath_Select = Singleton<StringManager>.Instance.GetNPCDialogPath(file + "_Select");
        npc.paragraph = new System.Collections.Generic.List<NPC_Base.NPCParagraph>();
        npc.progressdata = new[] { new NPC_Base.MyProgress { n_MyProgress = 0, n_SavedPage = 0, n_Pagedata = new[] { 0 }, tr_Pos = new Transform[0], b_Enable = true } };
        npc.stopAnim = new Animator[0];

        go.AddComponent<Animator>();
        NPC_Effector effector = go.AddComponent<NPC_Effector>();
        effector._SpriteRenderer = go.AddComponent<SpriteRenderer>();
        effector._SpriteRenderer.sprite = Scenes.Blank(name);
        effector.animdata = new[] { Anim("Idle"), Anim("Talk"), Anim("Leave") };
        effector.sfx_forAnim = new SFX_Manager.SFXData[0];
        effector.OthersController = new Animator[0];
        effector.str_SetOtherAnimEndDialog = new string[0];

        GameObject finder = Point("PlayerFinder", go.transform, Vector3.zero);
        finder.layer = LayerMask.NameToLayer("PlayerFinder");
        Scenes.Trigger(finder, new Vector2(6f, 3f));
        finder.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        npc.playerchecker = finder.AddComponent<NPC_PlayerChecker>();

        NPC_PlayerMover mover = go.AddComponent<NPC_PlayerMover>();
        mover.b_UsePlayerPosSet = true;
        mover.NPCPos = go.transform;
        mover.PlayerPos = new[] { Point("TalkPos", go.transform, new Vector3(-1.5f, 0f, 0f)).transform, Point("BackPos", go.transform, new Vector3(-4f, 0f, 0f)).transform };

        npc.Tr_DialogPos = new[] { Point("DialogPos", go.transform, new Vector3(-1f, 2.5f, 0f)).transform, Point("DialogPosHigh", go.transform, new Vector3(-1f, 4f, 0f)).transform };
        npc.Tr_DialogReadyPos = Point("DialogReadyPos", go.transform, new Vector3(0f, 1.5f, 0f)).transform;
        npc.Tr_SelectPos = Point("SelectPos", go.transform, new Vector3(2f, 2.5f, 0f)).transform;
        return npc;
    }

    // The parts an NPC carries for its dialog tags: a camera point, a BGM to change to (and the blocker that
    // keeps it), a sound to play, and a friend it hands the talk to and animates.
    public static void TagParts(NPC_Base npc, NPC_Base friend)
    {
        GameObject go = npc.gameObject;
        go.AddComponent<NPC_CamController>().Tr_CamData = new[] { Point("CamPoint", npc.transform, new Vector3(0f, 3f, 0f)).transform };
        go.AddComponent<NPC_BGMChanger>().str_BGMToChangeLoc = new[] { "event:/BGM/Village" };
        go.AddComponent<BGMChangeBlocker>();
        go.AddComponent<NPC_AudioPlayer>().str_SFXtoPlayLoc = new[] { "event:/SFX/NPC/Laugh" };
        go.AddComponent<NPC_TalkWithOther>().OtherNPC = new[] { friend };
        npc.GetComponent<NPC_Effector>().OthersController = new[] { friend.GetComponent<Animator>() };
        NPC_OthersAnimPlayer others = go.AddComponent<NPC_OthersAnimPlayer>();
        others.othersAnim = new[] { friend.GetComponent<Animator>() };
        go.AddComponent<NPC_AnimPlayerMover>();
    }

    // The parts of an NPC that gives rewards: its increase table, and its pop-up (a notice panel, the ability
    // ball it hides when the pop-up closes, the boom of particles flying to the player).
    public static NPC_UIPopup Rewarder(NPC_Base npc, params NPC_StatusIncreaser.IncreaseData[] rewards)
    {
        npc.gameObject.AddComponent<NPC_StatusIncreaser>().increasedata = rewards;
        NPC_UIPopup popup = npc.gameObject.AddComponent<NPC_UIPopup>();
        popup.Objs = new[] { Notice("AbilityNotice", Singleton<PopUpUICanvas>.Instance.transform) };
        popup.IncreaserDisable = new[] { Point("AbilityBall", npc.transform, new Vector3(1f, 1f, 0f)) };
        popup.isIncreasePassive = true;
        GameObject boom = Point("Boom", npc.transform, new Vector3(1f, 1f, 0f));
        boom.AddComponent<ParticleSystem>();
        popup.boomAndTracking = boom.AddComponent<BoomAndTracking>();
        popup.boomAndTracking.isTrackingToPlayer = true;
        popup.boomAndTracking.useOffDelay = true;
        npc._UIPopup = popup;
        return popup;
    }

    // The shop panel of a scene (UI_Shop): the item list (a back button and a row per item, each opening the
    // buy question), the buy question (Yes buys, No goes back), the explanation, the coins; its items are the
    // potion, HP and MP upgrades and the first chapter's map.
    public static UI_Shop Shop()
    {
        GameObject root = Scenes.Inactive("ShopCanvas", null);
        root.AddComponent<Canvas>();
        UI_Shop shop = Menus.UI<UI_Shop>("UI_Shop", root.transform);
        Transform t = shop.ShopPanel.transform;
        shop.BuyPanel.transform.SetParent(t, false);
        shop.btn_Back = Menus.Button("Back", t, shop.OffShopPanel);
        shop.shopitem = new[] { Item("PotionUp", UI_Shop.ShopItemType.BasicShop, 0, t), Item("HPMaxUp", UI_Shop.ShopItemType.BasicShop, 1, t),
            Item("MPMaxUp", UI_Shop.ShopItemType.BasicShop, 2, t), Item("Map", UI_Shop.ShopItemType.Map, 0, t) };
        shop.tmpitems = new GameObject[shop.shopitem.Length];
        shop.background = new GameObject[shop.shopitem.Length];
        GameObject[][] rows = new GameObject[shop.shopitem.Length + 1][];
        rows[0] = new[] { shop.btn_Back };
        for (int i = 0; i < shop.shopitem.Length; i++)
        {
            shop.tmpitems[i] = Menus.Button("Item" + i, t, shop.OnShopBuySel);
            shop.background[i] = Menus.UI("Background" + i, t);
            rows[i + 1] = new[] { shop.tmpitems[i] };
        }
        shop.sel_Items = Menus.Selecter("ItemSelecter", t, rows);
        shop.sel_Items.ui_shop = shop;
        Transform buy = shop.BuyPanel.transform;
        shop.sel_Buy = Menus.Selecter("BuySelecter", buy, new[] { Menus.Button("Yes", buy, shop.GetItem), Menus.Button("No", buy, shop.OffShopBuySel) });
        shop.spr_PotionUp = Scenes.Blanks("PotionUp", 4);
        shop.spr_HPMaxUp = Scenes.Blanks("HPMaxUp", 4);
        shop.spr_MPMaxUp = Scenes.Blanks("MPMaxUp", 4);
        shop.spr_Map = Scenes.Blanks("Map", 1);
        shop.spr_Explain_PotionUp = Scenes.Blanks("ExplainPotionUp", 4);
        shop.spr_Explain_HPMaxUp = Scenes.Blanks("ExplainHPMaxUp", 4);
        shop.spr_Explain_MPMaxUp = Scenes.Blanks("ExplainMPMaxUp", 4);
        shop.spr_Explain_Map = Scenes.Blanks("ExplainMap", 1);
        shop.spr_ExplainDefault = Scenes.Blank("ExplainDefault");
        shop.spr_SoldOut = Scenes.Blank("SoldOut");
        shop.str_ExplainDefaultName = new[] { "상점", "Shop", "ショップ", "商店" };
        shop.ShopPanel.SetActive(false);
        root.SetActive(true);
        return shop;
    }

    static UI_Shop.ShopItems Item(string name, UI_Shop.ShopItemType type, int itemNo, Transform parent)
    {
        return new UI_Shop.ShopItems
        {
            str_NameforInspector = name, itemtype = type, n_ItemNo = itemNo,
            img_Shop = Menus.UI<Image>(name + "Image", parent), img_Coin = Menus.UI<Image>(name + "Coin", parent),
            txt_Price = Menus.UI<TextMeshProUGUI>(name + "Price", parent),
        };
    }

    // A progress trigger on the ground at x: when the player steps in, it sets the story or an NPC's progress.
    public static ProgressChanger ProgressTrigger(float x, ProgressChanger.e_Type type, int npcId, int toChange)
    {
        GameObject go = Scenes.Inactive("ProgressChanger", null);
        go.layer = LayerMask.NameToLayer("PlayerFinder");
        go.transform.position = new Vector3(x, 0f, 0f);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.AddComponent<PlayerFinder>();
        ProgressChanger changer = go.AddComponent<ProgressChanger>();
        changer.ProgressType = type;
        changer.n_NPCID = npcId;
        changer.n_ToChange = toChange;
        changer.b_NpcisInThisScene = true;
        go.SetActive(true);
        return changer;
    }

    // The cutscene scene: a stage whose StartPosSetter plays the cutscene clip when the story is at 0
    // (CinematicEvent on its object, with the skip notice and BGMChangeBlocker), and the LoadNextScene that
    // goes on to the next stage; a villager takes part in it.
    public const string CutsceneScene = "Ch1_Event";
    public const string CutsceneClip = "Ch1_Event_Cinematic";

    public static CinematicEvent Cutscene(string next)
    {
        StartPosSetter setter = Object.FindObjectOfType<StartPosSetter>();
        GameObject go = setter.gameObject;
        setter.anim = go.AddComponent<Animator>();
        setter.str_AnimName = CutsceneClip;
        setter.e_EventType = CinematicEventType.byMainProgress;
        setter.e_InEquality = e_InEquality.Same;
        setter.n_ProgressChecker = 0;
        go.AddComponent<BGMChangeBlocker>();
        CinematicEvent cinematic = go.AddComponent<CinematicEvent>();
        cinematic.b_IsOnlyEvent = true;
        cinematic.SkipNotice = Notice("SkipNotice", go.transform).obj[0];
        cinematic.skipactiver = cinematic.SkipNotice.transform.parent.GetComponent<Obj_SetActiver>();
        cinematic.bgmdata = new[] { new BGM_Manager.BGMData { str_FmodBGM_Loc = "event:/BGM/Cinematic", b_UseBGMBlock = true } };
        cinematic.shakepreset = new ShakePreset[0];
        cinematic.sfx_ForAnim = new SFX_Manager.SFXData[0];
        cinematic.CamPos = new[] { Point("CamPos0", go.transform, new Vector3(6f, 1f, 0f)) };
        NPC_Base npc = Npc<NPC_Base>("Villager", 2, 5f, "NPC_Villager");
        npc.b_isOnlyEvent = true;
        npc.gameObject.SetActive(true);
        cinematic.npc = new[] { npc };
        GameObject loader = Scenes.Inactive("LoadNextScene", null);
        loader.AddComponent<LoadNextScene>().str_SceneToGo = next;
        loader.SetActive(true);
        return cinematic;
    }

    // The demo ending scene: DemoEndingEvent and the ending screen (UI_DemoEnding) with its title, thanks and
    // entries (store, home page, Twitter, feedback, back to the title).
    public const string DemoEndingScene = "Ending_1";

    public static UI_DemoEnding DemoEnding()
    {
        GameObject root = Scenes.Inactive("DemoEnding", null);
        root.AddComponent<DemoEndingEvent>();
        root.AddComponent<Canvas>();
        UI_DemoEnding ending = Menus.UI<UI_DemoEnding>("UI_DemoEnding", root.transform);
        ending.rect_Title = ending.Img_Title.rectTransform;
        ending.spr_Title = Scenes.Blanks("DemoTitle", 4);
        ending.btnDemo = new UI_BtnImageChanger[5];
        for (int i = 0; i < ending.btnDemo.Length; i++)
        {
            UI_BtnImageChanger button = Menus.UI<UI_BtnImageChanger>("Entry" + i, ending.transform);
            button.ImgToChange = new[] { button.gameObject.AddComponent<Image>() };
            button.SprNull = new[] { Scenes.Blank("EntryNull") };
            button.SprPositive = new[] { Scenes.Blank("EntryOn") };
            button.SprNegative = new[] { Scenes.Blank("EntryOff") };
            button.SprNeedRoot = new[] { Scenes.Blank("EntryNeedRoot") };
            ending.btnDemo[i] = button;
        }
        ending.SteamLink = ending.SteamLink_Eng = "https://store.steampowered.com/";
        ending.HomePamgeLink = ending.HomePamgeLink_Eng = "https://example.com/";
        ending.TwitterLink = ending.TwitterLink_Eng = "https://twitter.com/";
        ending.FeedBackLink = ending.FeedBackLink_Eng = "https://example.com/feedback";
        root.SetActive(true);
        return ending;
    }

    // A fugitive soul: an NPC of the Runner kind whose body (a trigger on the ObjMon_Hit layer) a scythe hit
    // finds; its last animation is its leaving.
    public static NPC_Runner Runner(int runnerId, float x)
    {
        NPC_Base npc = Npc<NPC_Swag>("Runner" + runnerId, 8, x, "NPC_Runner");
        npc.e_Npctype = NPC_Base.e_NPCType.Runner;
        npc.gameObject.layer = LayerMask.NameToLayer("ObjMon_Hit");
        npc.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        NPC_Runner runner = npc.gameObject.AddComponent<NPC_Runner>();
        runner._NPC = npc;
        runner.i_RunnerID = runnerId;
        runner.n_SoulIncreaseAmount = 1;
        GameObject boom = Point("Boom", npc.transform, Vector3.zero);
        boom.AddComponent<ParticleSystem>();
        runner.boomAndTracking = boom.AddComponent<BoomAndTracking>();
        runner.boomAndTracking.isTrackingToPlayer = true;
        runner.boomAndTracking.useOffDelay = true;
        return runner;
    }

    // The soul guide: an NPC whose choice 999 hands the fugitive souls over, paid by its reward table.
    public static NPC_SoulGuide SoulGuide(float x, params CollectedSoulCount[] rewards)
    {
        NPC_Base npc = Npc<NPC_Clab>("SoulGuide", 4, x, "NPC_SoulGuide");
        NPC_SoulGuide guide = npc.gameObject.AddComponent<NPC_SoulGuide>();
        guide.npc = npc;
        guide.soulcount = rewards;
        npc.soulguide = guide;
        return guide;
    }

    // The blocker some NPCs carry: a box (Object layer) in its check area, or one the player carries, turns
    // the player finder off.
    public static NPC_FindBlocker Blocker(NPC_Base npc)
    {
        NPC_FindBlocker blocker = npc.gameObject.AddComponent<NPC_FindBlocker>();
        blocker.PlayerFinder = npc.playerchecker.gameObject;
        GameObject area = Point("ObjChecker", npc.transform, Vector3.zero);
        Scenes.Trigger(area, new Vector2(6f, 3f));
        area.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        area.AddComponent<NPC_ObjChecker>().findblocker = blocker;
        return blocker;
    }

    static NPC_Effector.AnimData Anim(string name)
    {
        return new NPC_Effector.AnimData { str_AnimName = name };
    }

    // An inspector value of a private [SerializeField] field.
    public static void Serialized(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }

    public static GameObject Point(string name, Transform parent, Vector3 local)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = local;
        return go;
    }
}

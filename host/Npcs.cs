using TMPro;
using UnityEngine;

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
        BoxCollider2D area = finder.AddComponent<BoxCollider2D>();
        area.size = new Vector2(6f, 1f);
        area.isTrigger = true;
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

    // The blocker some NPCs carry: a box (Object layer) in its check area, or one the player carries, turns
    // the player finder off.
    public static NPC_FindBlocker Blocker(NPC_Base npc)
    {
        NPC_FindBlocker blocker = npc.gameObject.AddComponent<NPC_FindBlocker>();
        blocker.PlayerFinder = npc.playerchecker.gameObject;
        GameObject area = Point("ObjChecker", npc.transform, Vector3.zero);
        area.layer = LayerMask.NameToLayer("PlayerFinder");
        BoxCollider2D box = area.AddComponent<BoxCollider2D>();
        box.size = new Vector2(6f, 1f);
        box.isTrigger = true;
        area.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        area.AddComponent<NPC_ObjChecker>().findblocker = blocker;
        return blocker;
    }

    static NPC_Effector.AnimData Anim(string name)
    {
        return new NPC_Effector.AnimData { str_AnimName = name };
    }

    public static GameObject Point(string name, Transform parent, Vector3 local)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = local;
        return go;
    }
}

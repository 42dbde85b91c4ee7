/*
 * Holds dialog text effect definitions as inspector-edited arrays of serializable structs, one
 * array per effect kind, with enums for effect subtypes and loop modes. The class has no methods
 * and only stores these arrays.
 */
using UnityEngine;

public class Dialog_EffectLibrary : Singleton<Dialog_EffectLibrary>
{
    //Enums
    public enum ShakeType { ShakeAll = 1, ShakeX = 2, ShakeY = 3 };
    /// <summary>
    /// Subtype codes continue across these enums (Shake 1-3, UpDown 4, Scale 5-6, Rotate 7, Color
    /// 8, Reset 9), so each number names exactly one subtype across all kinds.
    /// </summary>
    public enum UpDownType { UpDown = 4 };
    public enum ScaleByType { ScaleBy = 5, ShakeScale = 6 };
    public enum RotateType { ShakeRotate = 7 };
    public enum ColorType { ColorTo = 8 }; //Lerp면 그냥 시간 재는거 하나만 있어도 됨
    public enum ResetType { Reset = 9 };
    /// <summary>
    /// LoopStyle None is 0, so a newly added entry, whose fields default to zero, does not loop.
    /// The subtype enums above have no 0 member, so a default entry holds an unnamed subtype value
    /// of 0 until one is chosen.
    /// </summary>
    public enum LoopStyle { None = 0, Loop = 1, PingPong = 2 };

    /// <summary>
    /// Shake, UpDown, Scale, Rotate and Color share one layout: a name, a subtype, one effect
    /// amount, a loop style and start, end and delay times.
    /// </summary>
    [System.Serializable] //Shake
    public struct Lib_Shake
    {
        public string str_ShakeName;

        public ShakeType e_Shaketype;
        public float f_ShakeSpeed; //Collection

        public LoopStyle e_Looptype;
        public float f_StartTime;
        public float f_EndTime;
        public float f_DelayTime;
    }

    [System.Serializable] //Up&Down
    public struct Lib_UpDown
    {
        public string str_UpDownName;

        public UpDownType e_UpDowntype;
        public float f_MoveUpDownSpeed;//Collection

        public LoopStyle e_Looptype;
        public float f_StartTime;
        public float f_EndTime;
        public float f_DelayTime;
    }

    [System.Serializable] //Scale
    public struct Lib_Scale
    {
        public string str_ScaleName;

        public ScaleByType e_Scaletype;
        public Vector3 v_ScaleAmount;

        public LoopStyle e_Looptype;
        public float f_StartTime;
        public float f_EndTime;
        public float f_DelayTime;
    }

    [System.Serializable] //Rotate
    public struct Lib_Rotate
    {
        public string str_RotateName;

        public RotateType e_Rotatetype;
        public Vector3 v_RotateAngle;

        public LoopStyle e_Looptype;
        public float f_StartTime;
        public float f_EndTime;
        public float f_DelayTime;
    }

    /// <summary>
    /// Text speed has the three timing fields but no subtype or loop style.
    /// </summary>
    [System.Serializable] //TextSpeed
    public struct Lib_TextSpeed
    {
        public string str_TxtSpeedName;
        public float f_Speed;

        public float f_StartTime;
        public float f_EndTime;
        public float f_DelayTime;
    }

    /// <summary>
    /// Font size and Stop carry only a name and one value, with no timing.
    /// </summary>
    [System.Serializable] //FontSize
    public struct Lib_FontSize
    {
        public string str_FontSizeName;
        public float f_FontSize;
    }

    [System.Serializable] //Color
    public struct Lib_Color
    {
        public string str_ColorName;

        public ColorType e_Colortype;
        public Color ColorToChange;

        public LoopStyle e_Looptype;
        public float f_StartTime;
        public float f_EndTime;
        public float f_DelayTime;
    }

    [System.Serializable] //Stop
    public struct Lib_Stop
    {
        public string str_StopName;

        public float f_StopTime;
    }

    [System.Serializable] //Reset
    public struct Lib_Reset
    {
        public string str_ResetName;

        public ResetType e_ResetType;
        public float f_StartTime;
        public float f_EndTime;
        public float f_DelayTime;
    }

    /// <summary>
    /// Emoticon keeps a GameObject reference assigned in the inspector, with a start time and a
    /// removal time in place of end and delay times.
    /// </summary>
    [System.Serializable] //Emoticon
    public struct Lib_Emoticon
    {
        public string str_EmoticonName;

        public GameObject Emoticon;
        public float f_StartTime;
        public float f_RemoveTime;
    }

    [System.Serializable] //Select
    public struct Lib_Select
    {
        public string str_SelectName;
        public int n_SelectNo;
    }

    [System.Serializable] //Animation Play
    public struct Lib_AnimPlay
    {
        public string str_AnimName;
    }

    /// <summary>
    /// Unlike the other entries, this one begins with the target number instead of the name string.
    /// </summary>
    [System.Serializable] //Animation Play Others
    public struct Lib_AnimPlayOthers
    {
        public int n_Target;

        public string str_AnimOtherName;
        public string str_AnimToPlay;
    }

    [System.Serializable] //Save
    public struct Lib_Save
    {
        public string str_SaveName;

        public int n_SaveType;
        public int n_StartPos;
    }
    
    [System.Serializable] //Change Dialog Pos
    public struct Lib_ChangeDialogPos
    {
        public string str_ChangeDialogPosName;

        public int n_Pos;
    }

    [System.Serializable] //Change Default Anim
    public struct Lib_ChangeDefaultAnim
    {
        public string str_ChangeAnimName;

        public int n_ChangeToAnimNo;
    }

    [System.Serializable] //Change Page
    public struct Lib_ChangePage
    {
        public string str_ChangePageName;

        public int n_ChangeToPageNo;
    }

    [System.Serializable] //Increase Status
    public struct Lib_IncreaseStatus
    {
        public string str_IncreaseStatusName;

        public int n_IncreaseStatusNo;
        public bool b_DontPlayTributeAnim;
    }

    [System.Serializable] //Change Progress
    public struct Lib_ChangeProgress
    {
        public string str_ChangeProgressName;

        public int n_ChangeToProgressNo;
        public bool b_InitAllNPC;
    }

    [System.Serializable] //Change NPC Progress
    public struct Lib_ChangeNPCProgress
    {
        public string str_ChangeNPCProgressName;

        public bool b_ChangeMyID;

        [Tooltip("다른 NPC의 프로그레스 변경하고 싶을때")]
        public int n_NPCID;

        public int n_ChangeToProgress;
    }

    [System.Serializable] //Change Selecter NPC Progress
    public struct Lib_ChangeSelecterNPCProgress
    {
        public string str_ChangeSelecterNPCProgressName;

        public int n_ChangeToProgress;
    }

    [System.Serializable] //Change NPC Name
    public struct Lib_NameChange
    {
        public string str_NameChange;

        public int n_NameChangeTo;
    }

    [System.Serializable] //Talk with Other NPC
    public struct Lib_TalkWithOther
    {
        public string str_TalkWithOtherName;

        public int n_OtherNPCNo;
    }

    [System.Serializable] //Play Audio
    public struct Lib_AudioPlay
    {
        public string str_AudioPlayName;

        public int n_AudioNo;
        public float f_Time;
    }

    [System.Serializable] //Change BGM
    public struct Lib_ChangeBGM
    {
        public string str_ChangeBGMName;

        public int n_BGMNo;

        public float f_Time;

        public bool b_BlockBGM;
        public bool b_BlockAMB;
    }

    [System.Serializable] //CamSett
    public struct Lib_CamSet
    {
        public string str_CamSet;

        public int n_CamNo;
    }

    [System.Serializable] //QuestLine
    public struct Lib_QuestLine
    {
        public string str_QuestLineName;

        public int n_ChangeQuestLineTo;
    }

    /// <summary>
    /// Entries are structs, so code must write through the array element, e.g.
    /// lib_Shake[i].f_ShakeSpeed = x; changing a local copy leaves the stored entry unchanged.
    /// </summary>
    [Header("Prefab에서 일괄 설정")]
    public Lib_Shake[] lib_Shake;
    public Lib_UpDown[] lib_UpDown;
    public Lib_Scale[] lib_Scale;
    public Lib_Rotate[] lib_Rotate;
    public Lib_TextSpeed[] lib_TxtSpeed;
    public Lib_FontSize[] lib_FontSize;
    public Lib_Color[] lib_Color;
    public Lib_Stop[] lib_Stop;
    public Lib_Reset[] lib_Reset;
    public Lib_Emoticon[] lib_Emoticon;
    public Lib_Select[] lib_Select;
    public Lib_AnimPlay[] lib_AnimPlay;
    public Lib_AnimPlayOthers[] lib_AnimPlayOthers;
    public Lib_Save[] lib_Save;
    public Lib_ChangeDialogPos[] lib_ChangeDialogPos;
    public Lib_TalkWithOther[] lib_TalkWithOther;
    public Lib_CamSet[] lib_CamSet;
    public Lib_NameChange[] lib_NameChange;
    
    [Header("개별 씬에서 설정")]
    public Lib_ChangeDefaultAnim[] lib_ChangeDefaultAnim;
    public Lib_ChangePage[] lib_ChangePage;
    public Lib_IncreaseStatus[] lib_IncreaseStatus;
    public Lib_ChangeProgress[] lib_ChangeProgress;
    public Lib_ChangeNPCProgress[] lib_ChangeNPCProgress;
    public Lib_ChangeSelecterNPCProgress[] lib_ChangeSelecterNPCProgress;
    public Lib_AudioPlay[] lib_PlayAudio;
    public Lib_ChangeBGM[] lib_ChangeBGM;
    public Lib_QuestLine[] lib_QuestLine;
}

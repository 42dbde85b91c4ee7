/*
 * Drives an NPC's paged conversation. Progress data chooses a page number, SetPage loads that
 * page's paragraph strings through StringManager, and SetParagraph splits each paragraph on '%'
 * into lines. DialogPooling then fills a pooled text box with those lines, and they are typed one
 * after another. Each frame, Update watches the player checker to show or hide a ready marker,
 * steers the player toward a stand position, and ends the talk when the player leaves;
 * TypingChecker chains the typing of the following lines. Choice boxes map the chosen index to a
 * result page. FinishDialog applies any queued requests and then recomputes the page from
 * progress. The NPC registers with StopManager so that StopObject and Resume can freeze and
 * unfreeze it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//2016-08-17 작업
//다양한 방식의 대화를 출력
//1. 페이지 5개 (최대 10개) : 대화 페이지 5개 (최대 10개)
//2. 파라그라프 5개 (최대 10개) : 3칸 대화 문장 5개. (0 ~ 4개 지원.) (최대 10개)

//4. 대화창 위치1. : 초기값으로 설정
//5. 대화창 Inspector에서 지정.

//2016-08-22 작업
//exec-선택지
//예 아니오 선택이 될 수 있게함.
//선택에 따라 다음 페이지로 넘어감.


//2016-12-28 작업
//Page 정리
//Progress에 따른 페이지의 랜덤의 다름


//NPC_Base
//NPC는 대화 정보만 알고 있어야함.

public class NPC_Base : MonoBehaviour, StopInterface {

    public NPC_Base.MyProgress[] myprogress;

    [Header("기본 정보")]
    public NPC_PlayerChecker playerchecker;
    //내 플레이어 체커

    bool b_OriginalSetted;
    /// <summary>
    /// Captured once in Start from the checker's BoxCollider2D and the first stand position. They
    /// let a progress entry without a custom finder size restore the original size, offset and
    /// stand position. b_OriginalSetted guards the capture.
    /// </summary>
    Vector2 v_OriginFinderSize;
    Vector2 v_OriginFinderOffset;
    Vector2 v_OriginMovePos;

    [Header("현재 상태")]
    public int n_NPCID;
    //Progress에 메니저에 들어있는 값을 받아옴

    [Tooltip("Tomb 전용")]
    public bool b_isTomb;

	public bool b_IsPointTomb;
    //메니저 배열값

    public int n_MgrArrNo;

    /// <summary>
    /// Normal is an alias of Human, so both are 0, Object is 1 and Runner is 2.
    /// </summary>
    public enum e_NPCType
{
    Human,
    Normal = Human,
    Object,
    Runner//런너
}
public e_NPCType e_Npctype;
    

    /// <summary>
    /// When set, Update skips all player-checker and stand-position handling. StartDialogOper,
    /// StartTalk and FinishDialog also leave player input and the player's NPC-dialog flag
    /// untouched.
    /// </summary>
    public bool b_isOnlyEvent;

    public bool b_isForceDialog;

    /// <summary>
    /// Index into the paragraph list. ChangePage and FinishDialog reset it to 0, and DialogOnTyping
    /// advances it.
    /// </summary>
    public int n_CurrentParagraphNo;

    /// <summary>
    /// Counts the lines of the current paragraph whose typing has been started. DialogOnOnce may
    /// set it to the text box's effector count, which can exceed the paragraph's line count.
    /// </summary>
    public int n_CurrentDialogNo;
    //대화를 진행 중인 상태

    public bool b_isPlaying;
    public bool b_isPlayerIn;

    /// <summary>
    /// Held true only for the duration of ChangePage.
    /// </summary>
    public bool b_isPageChanging;
    //페이지를 변경중임. 오류 방지

    public bool b_isDialogReady;
    //대화 준비 중인 상태
    public bool b_isOnDialog;
    //대화중인 상태            

    public bool b_isTyping;
    //대화가 입력되는 상태인지.
    public bool b_isSelectOn;
    //선택지가 열려있으면 다른 조작불가능.
    public bool b_isSkipBlocked_Anim;
    /// <summary>
    /// While set, NextDialog ignores presses. TypingChecker clears it when the last line finishes
    /// typing, unless b_isSkipBlocked_Anim is also set.
    /// </summary>
    public bool b_isSkipBlocked_Text;

    NPC_Effector mEffector;
    /// <summary>
    /// Looked up lazily with GetComponent and cached after the first non-null result.
    /// </summary>
    public NPC_Effector _Effector
    {
        get
        {
            if (mEffector == null)
            {
                mEffector = GetComponent<NPC_Effector>();
            }
            return mEffector;
        }
    }

    [Header("대화창")]
    public Dialog_TextBoxScaler txtscaler;
    //대화창을 Scaling하는 스크립트(대화창에 부착하면 됨)
    
    public Transform[] Tr_DialogPos;
    //대화창 출력할 위치. NPC위치 기준이 아니라 월드 좌표가 기준임.
    //대화창 출력 위치
    //0 : 일반위치
    //1 : NPC 위 (타일보다 높은 경우)

    public int n_DialogPos;

    public GameObject DialogBoxPrefab;
    //대화창 Prefab
    
    [Tooltip("머리위 Aide 전용")]
    public bool b_DialogPosOnPlayerHead;
    [Tooltip("머리위 Aide 전용")]
    public Vector3 v_Offset;

    [Header("대화대기")]
    public Transform Tr_DialogReadyPos;
    //준비 위치
    //대화가 어딘가에서 출력될 준비 중인 표시.

    public GameObject DialogReadyPrefab;
    /// <summary>
    /// Taken from the dialog pool by SetDialogReady and kept so that RemoveDialogReady and
    /// OnDisable can hide it again.
    /// </summary>
    private GameObject ReadyObj;
    //대화 Ready시 준비중 표시



    [Header("선택지 (없어도됨)")]
    public bool b_isSelected;
    //선택하지 않으면 선택지 Out
    //선택하면 선택지 -> n_Select에 있는 값으로 페이지 선택



    public Dialog_SelectBoxScaler selscaler;
    public Transform Tr_SelectPos;
    //선택지 위치. 없으면 가운데.
    //지정하면 이 위치에 선택지 창이 열림. ex NPC 머리 위. NPC 가슴. 

    public GameObject SelectPrefab;
    //Select시 나타나는 content

    //선택지 시스템
    //SelListNo
    //기본 0
    //아래값 list제공
    //int SelectNo로 대화마다 리스트 선택가능
    public int n_CurrentSelListNo;

    /// <summary>
    /// Index into sel.ia_SelectResultPage used by AfterSelectedFunction, where -1 means take no
    /// action. FinishDialog resets it to 0.
    /// </summary>
    public int n_SelectedItem;

    public int[] n_Selected_NextPage;
    //선택에 따라 다음 페이지 정해짐.



    [Header("페이지")]
    public int n_CurrentPage;

    public int n_StartPage;

    public int n_EndPage;

    /// <summary>
    /// SetPageByProgress scans these entries in array order, and every entry whose n_MyProgress is
    /// at or below the NPC's progress overwrites page, position and activation. The last match
    /// therefore wins. For example, with entries for progress 0, 2 and 5 and an NPC progress of 3,
    /// entries 0 and 2 apply in turn and entry 2's settings remain.
    /// </summary>
    public MyProgress[] progressdata;
    /// <summary>
    /// A negative n_SavedPage makes the page a random pick from n_Pagedata. The finder fields are
    /// applied through SetPlayerChecker only when b_UseCustomFinderSize is set.
    /// </summary>
    [System.Serializable]
    public struct MyProgress
    {
        //해당 페이지 설정이 적용되는 NPC progress
        public int n_MyProgress;
        //NPC_Page내에서 시작 페이지
        [Tooltip("-값을 넣으면 랜덤페이지. 아니면 해당 페이지")]
        public int n_SavedPage;
        //NPC_Page내의 페이지 목록
        public int[] n_Pagedata;
        //NPC 위치
        public Transform[] tr_Pos;
        //NPC 외형
        public bool b_Enable;
        //Forcing
        public bool b_isForceDialog;

        //기본 PlayerFinder에서 변경할 것들
        public bool b_UseCustomFinderSize;
        public Vector2 v_FinderSize;
        public Vector2 v_FinderOffSet;
        public Vector2 v_MovePos;

        public int n_DefaultAnim;

        public bool b_UseTopBotMask;

        public bool b_UseChangePlayer;
        public PlayerMover.PlayerType changeplayertypeto;
    }

    //프로그레스 변경.
    public bool b_MainProgressChangeRequested;
    /// <summary>
    /// The value -1 means no change. Start and FinishDialog reset it to -1.
    /// </summary>
    public int n_MainProgressChangeTo;

    //NPC progress 변경.
    public bool b_NPCProgressChangeRequested;
	/// <summary>
	/// FinishDialog handles this by saving this NPC's progress through StaticDataManager and asking
	/// NPCManager to re-initialise NPC pages.
	/// </summary>
	public bool b_OtherNPCPrgsChangeRequested;

    public int n_NPCProgressChangeTo;
    //페이지변경
    public bool b_PageChangeRequested;
    public int n_PageChangeTo;

    //다른 NPC와 대화
    [Header("다른 NPC와 대화")]
    public bool b_TalkToOtherRequested;
    public int n_TalkToOtherNPC;

    String source;

    //NPC 페이지
    [Serializable]
    public struct NPC_Page
    {
        [HideInInspector]
        public String name;
        /// <summary>
        /// Indexes Dialog_NameManager.l_Npc_Name when DialogPooling writes the speaker name, and
        /// NPCNameChange(-1) restores the name from it.
        /// </summary>
        public int npcNo;
        //NPC Paragraph배열
        public string[] str_paragraph;
    }
    //NPC 대화 데이터 배열
    public NPC_Page page;

    //선택의 경우에만 있는 멤버. Select .txt에 해당 종류 다 넣어놔야 오류 안남.
    [Serializable]
    public struct Select
    {
        [HideInInspector]
        public String name;
        //1~5개의 선택지
        public int MaxSelect;
        //위의 갯수에 해당하는 숫자
        public string[] str_Select;
        //선택 결과 페이지. 음수면 진행하지 않음. 999면 영혼인도
        public int[] ia_SelectResultPage;
    }
    String selsource;
    //선택지
    public Select sel = new Select();

    //NPC 대화 데이터 배열
    public List<NPCParagraph> paragraph;
    int n_page;
    //파라그라프 구조체
    [Serializable]
    public struct NPCParagraph
    {
        /// <summary>
        /// Each Dialog entry is one line of text and goes into the text-box effector slot with the
        /// same index.
        /// </summary>
        [HideInInspector]
        public String name;
        //각파라그라프에 적힌 내용
        public string[] Dialog;
    }

    [Header("이름 바꾸기")]
    public bool b_NameChangeRequested;
    public int n_NameChangeTo;

    /// <summary>
    /// StopObject sets these Animators' speed to 0, and Resume sets it to 1.
    /// </summary>
    public Animator[] stopAnim;


    [Header("추가기능")]

    [Header("저장")]
    public bool b_NPCSaveRequested;
    /// <summary>
    /// When set and the manager reports a first meeting, SetPageByProgress uses only
    /// progressdata[0] through SetPageByFirstMeet.
    /// </summary>
    public bool b_UseFirstMeet;

    [Header("1_6 튜토리얼 전용")]
    public bool b_OpenPassiveMenu;

    [Header("------")]
    //UI키기.
    public NPC_UIPopup _UIPopup;
    /// <summary>
    /// When set, DialogOnTyping triggers the effector's glow highlight before each line starts
    /// typing.
    /// </summary>
    public bool useHighlight;


    [Header("Shop")]
    //UI 키기.
    public UI_Shop ui_shop;
    //Shop 연결해주기.
    public bool b_ShopRequested;

    /// <summary>
    /// Calls GetComponent up to twice per access and does not cache the result. Start, Update and
    /// StartDialogOper use the result directly, so those paths need an NPC_PlayerMover on the same
    /// GameObject.
    /// </summary>
    public NPC_PlayerMover _playermover
    {
        get
        {
            if (GetComponent<NPC_PlayerMover>())
            {
                return GetComponent<NPC_PlayerMover>();
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Returns null when the component is absent, and FinishDialog checks for that before resetting
    /// the camera.
    /// </summary>
    public NPC_CamController _CamController
    {
        get
        {
            if (GetComponent<NPC_CamController>())
            {
                return GetComponent<NPC_CamController>();
            }
            else
            {
                return null;
            }
        }
    }

    public NPC_TalkWithOther _TalkWithOther
    {
        get
        {
            if (GetComponent<NPC_TalkWithOther>())
            {
                return GetComponent<NPC_TalkWithOther>();
            }
            else
            {
                return null;
            }
        }
    }

    NPC_ForceDialog mForceDialog;
    /// <summary>
    /// Looked up lazily like _Effector. FinishDialog reads b_IsRepeatable from it only when
    /// b_isForceDialog is set.
    /// </summary>
    public NPC_ForceDialog _ForceDialog
    {
        get
        {
            if (mForceDialog == null)
            {
                mForceDialog = GetComponent<NPC_ForceDialog>();
            }
            return mForceDialog;
        }
    }

    /// <summary>
    /// Passed to StringManager with the page or choice-list number and the language index.
    /// SelectPooling refuses to open a choice box when the select path is the empty string.
    /// </summary>
    public string str_JsonPath_Dialog;
    public string str_JsonPath_Select;

    [Header("tmpmax")]
    public int tmpMax;
    /// <summary>
    /// Holds 1 while running and 0 while stopped by StopObject.
    /// </summary>
    public int stoptime = 1;

    /// <summary>
    /// A choice result of 999 asks this component for the page number through CheckCollectedSoul.
    /// FinishDialog pays the reward when b_SoulguideRewardRequested is set.
    /// </summary>
    public NPC_SoulGuide soulguide;
    //영혼인도 연결
    public bool b_SoulguideRewardRequested;
    /// <summary>
    /// In scenes whose name contains "Opening", registration with StopManager happens only through
    /// an explicit SetStopInterFace call.
    /// </summary>
    private void Awake()
    {
        if (!Application.loadedLevelName.Contains("Opening")) { SetStopInterFace(); }          
    }
    public void SetStopInterFace()
    {
        Singleton<StopManager>.Instance.AddStopInterface(this);
    }
    /// <summary>
    /// The order matters here. GetDataFromProgressMgr must run before SetPageByProgress, because
    /// the latter indexes the progress manager with n_MgrArrNo.
    /// </summary>
    protected virtual void Start()
    {
		// When the status increaser's first entry is marked used, the idle animation switches to
		// the used animation before it is played.
		if (GetComponent<NPC_StatusIncreaser> ()&&GetComponent<NPC_StatusIncreaser> ().increasedata.Length>0&& GetComponent<NPC_StatusIncreaser> ().increasedata[0].b_IsUsed) {
			
			_Effector.n_DefaultAnim = _Effector.n_UsedAnim;
		}
        _Effector.PlayAnim(_Effector.n_DefaultAnim);
        GetDataFromProgressMgr();
        SetPageByProgress();
        //시작 단계
        //페이지 자동 설정

        b_MainProgressChangeRequested = false;
        n_MainProgressChangeTo = -1;
        b_PageChangeRequested = false;
        n_PageChangeTo = -1;

        // The first SetPageByProgress call above runs before the originals are captured, so it
        // skips SetPlayerChecker. The second call, after the capture, applies the finder size and
        // offset.
        if (!b_OriginalSetted)
        {
            v_OriginFinderSize = playerchecker.GetComponent<BoxCollider2D>().size;
            v_OriginFinderOffset = playerchecker.GetComponent<BoxCollider2D>().offset;
            // Saved only when the mover uses stand positions; otherwise v_OriginMovePos stays
            // zero.
            if (_playermover.b_UsePlayerPosSet)
            { v_OriginMovePos = _playermover.PlayerPos[0].localPosition; }
            b_OriginalSetted = true;
                SetPageByProgress();
        }
    }


    /// <summary>
    /// Set by StopObject; while true, Update does nothing at all.
    /// </summary>
    bool isStopUI;



    /// <summary>
    /// NPC Update
    /// </summary>
    protected virtual void Update()
    {
        // Nothing runs until SetPageByProgress or SetPageByFirstMeet has enabled the NPC through
        // b_isPlaying.
        if (b_isPlaying && !isStopUI)
        {
            if (!b_isOnlyEvent)
            {
                if (playerchecker.b_isPlayerIn)//플레이어가 들어왔고
                {
                    b_isPlayerIn = true;
                    // The ready marker is shown once per entry. It is removed again once a dialog
                    // is running or while the mover is steering the player to a stand position.
                    if (!b_isDialogReady && !b_isOnDialog)
                    { SetDialogReady(); }

                    if (b_isOnDialog)//대화상태일시 제거
                    { RemoveDialogReady(); }
                    if (_playermover.GetPlayerPosSetting())
                    { RemoveDialogReady(); }
                }
                else//플레이어가 들어오지 않았거나 나갔을시
                {
                    b_isPlayerIn = false;
                    if (b_isDialogReady)
                    { RemoveDialogReady(); }
                }


                bool b_isPlayerTouchedPlayerPosSet = false;

                // GetPlayerPosSetting is true while the mover is walking the player to
                // n_PlayerPos. Arrival is detected here each frame.
                if (_playermover.GetPlayerPosSetting())
                {  //강제대화 쓰는지 안쓰는지.
                    if (b_isPlayerIn)
                    {
                        //플레이어가 왼쪽으로 이동시 x가 목표값 보다 작은 경우 도착한 것
                        //플레이어가 오른쪽으로 이동시 x가 목표값 보다 큰 경우 도착한 것

                        if (_playermover.b_isLeftMoving)
                        {
                            if (Singleton<PlayerBase>.Instance.transform.position.x < _playermover.PlayerPos[_playermover.n_PlayerPos].position.x
                                && Singleton<PlayerBase>.Instance._Mover.b_isLanded)
                            {
                                _playermover.PlayerStopAtPlayerPos(_playermover.n_PlayerPos);
                                b_isPlayerTouchedPlayerPosSet = true;
                            }
                        }
                        else if (_playermover.b_isRightMoving)
                        {
                            // The mirrored test for rightward movement uses
                            // CustomMath.AisBiggerThanB on the player's x against the target x.
                            if (CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance.transform.position.x, _playermover.PlayerPos[_playermover.n_PlayerPos].position.x)
                                && Singleton<PlayerBase>.Instance._Mover.b_isLanded)
                            {
                                _playermover.PlayerStopAtPlayerPos(_playermover.n_PlayerPos);
                                b_isPlayerTouchedPlayerPosSet = true;
                            }
                        }
                    }
                    else
                    {
                        // When the player is outside the checker while being steered, a go-back
                        // walk stops once the player passes the target. Otherwise the direction is
                        // reversed and the move is re-issued toward n_PlayerPos.
                        if (_playermover.b_isGoToBack)
                        {
                            if (_playermover.b_isLeftMoving)
                            {
                                if (Singleton<PlayerBase>.Instance.transform.position.x < _playermover.PlayerPos[_playermover.n_PlayerPos].position.x
                                    && Singleton<PlayerBase>.Instance._Mover.b_isLanded)
                                {
                                    _playermover.PlayerStopAtGoBack();
                                    b_isPlayerTouchedPlayerPosSet = true;
                                }
                            }
                            else if (_playermover.b_isRightMoving)
                            {
                                if (CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance.transform.position.x, _playermover.PlayerPos[_playermover.n_PlayerPos].position.x)
                               && Singleton<PlayerBase>.Instance._Mover.b_isLanded)
                                {
                                    _playermover.PlayerStopAtGoBack();
                                    b_isPlayerTouchedPlayerPosSet = true;
                                }
                            }
                        }
                        else if (!b_isPlayerTouchedPlayerPosSet)
                        {
                            //강제대화 처리 2017-1-6
                            //방향전환
                            if (_playermover.b_isLeftMoving)
                            {
                                // Flips a leftward walk to rightward, for example after the player
                                // has overshot the checker to the left, and restarts the move to
                                // the same stand position.
                                _playermover.b_isLeftMoving = false;
                                _playermover.b_isRightMoving = true;
                                _playermover.PlayerMoveToPlayerPos(_playermover.n_PlayerPos);
                                b_isPlayerTouchedPlayerPosSet = true;
                            }
                            else if (_playermover.b_isRightMoving)
                            {
                                _playermover.b_isLeftMoving = true;
                                _playermover.b_isRightMoving = false;
                                _playermover.PlayerMoveToPlayerPos(_playermover.n_PlayerPos);
                                b_isPlayerTouchedPlayerPosSet = true;
                            }
                        }
                    }
                }

                // Leaving the checker mid-conversation runs the full FinishDialog, so any queued
                // progress, page, shop or save requests are applied at that point.
                if (!b_isPlayerIn && b_isOnDialog)
                {
                    FinishDialog();
                }
            }




            //대화중상태
            if (b_isOnDialog)
            {
                // Runs every frame of a conversation to chain line typing and update b_isTyping.
                // It needs txtscaler to be set.
                TypingChecker();
            }
        }

    }

    /// <summary>
    /// 대화 시작 메서드
    /// </summary>
    protected virtual void StartDialog()
    {
        // The b_isOnDialog check stops the first press from restarting a running talk, and
        // b_isSelectOn blocks starting while a choice box is open.
        if (b_isPlaying && //활성화 되고
            !b_isOnDialog && //첫 입력 때문에
            !b_isSelectOn)  //선택하는 때가 아닐 때 
        {
            // When a UI popup component exists and is currently showing, the start request is
            // dropped.
            if (_UIPopup != null)
            {
                if (!_UIPopup.b_isPopUp)
                {
                    StartDialogOper();

                }
                else { }//유아이 있는데 팝업 중이면 => 일어나지마.
            }
            else//유아이 없으면 => 일어나
            {
                StartDialogOper();
            }
        }
    }

    /// <summary>
    /// Player type and top/bottom masking apply only for progress entries equal to the current NPC
    /// progress, unlike the at-or-below rule in SetPageByProgress. This method does not set
    /// b_isOnDialog; StartTalk does that.
    /// </summary>
    private void StartDialogOper()
    {

        //progressdata 길이만큼
        for (int i = 0; i < progressdata.Length; i++)
        {
            //i와 매칭하는 progressdata.

            //TopBot Config (TopBotMask 쓰는 NPC에서만)
            if (progressdata[i].b_UseTopBotMask
                && Singleton<Manager_NPCProgress>.Instance.NpcProgress[n_MgrArrNo].n_NPCProgress == progressdata[i].n_MyProgress)
            {
                TopBotMaskingOn();
            }

            if (progressdata[i].b_UseChangePlayer
                && Singleton<Manager_NPCProgress>.Instance.NpcProgress[n_MgrArrNo].n_NPCProgress == progressdata[i].n_MyProgress)
            {
                if (Singleton<PlayerBase>.Instance._Mover.playertype != progressdata[i].changeplayertypeto)
                { Singleton<PlayerBase>.Instance._Mover.ChangePlayerTypeTo(progressdata[i].changeplayertypeto); }

            }
        }

        //대쉬 중지
        if (Singleton<PlayerBase>.Instance._Mover.b_isDashing)
        {
            // Ends a dash or roll in progress and clears the stored coroutine reference so that
            // the mover sees no active coroutine.
            Singleton<PlayerBase>.Instance._Mover.StopDashing();
            StopCoroutine(Singleton<PlayerBase>.Instance._Mover._dashCoroutine);
            Singleton<PlayerBase>.Instance._Mover._dashCoroutine = null;
        }
        //구르기 중지
        else if (Singleton<PlayerBase>.Instance._Mover.b_isRolling)
        {
            Singleton<PlayerBase>.Instance._Mover.StopRolling();
            StopCoroutine(Singleton<PlayerBase>.Instance._Mover._RollingCoroutine);
            Singleton<PlayerBase>.Instance._Mover._RollingCoroutine = null;
        }

        // Cancels movement, any queued jump and attack movement so the player stands still for the
        // talk.
        Singleton<PlayerBase>.Instance._Mover.StopMoving();
        Singleton<PlayerBase>.Instance._Mover.b_JumpReserved = false;
        Singleton<PlayerBase>.Instance._Attacker.StopAttackMove();

        // Input stays blocked from here until StartTalk calls UnBlockInput.
        if (!b_isOnlyEvent)
        {
            Singleton<PlayerBase>.Instance.b_isNPCDialog = true;
            Singleton<PlayerBase>.Instance.BlockInPut();
            Singleton<PlayerBase>.Instance.InitPressed();

            //강제대화 처리
            _playermover.PlayerMoveToPlayerPos(_playermover.n_PlayerPos);
            _playermover.b_TimeCheckForError = true;
        }
        //대화 중 리셋
        RemoveDialogReady();
    }

    /// <summary>
    /// 현재 Page에 해당하는 대화 데이터를 불러옴
    /// </summary>
    public void SetPage()
    {
        // A fresh struct replaces the previous page on every call. The StringManager result is
        // then copied into a new array, one paragraph string at a time.
        page = new NPC_Page();

        ////////////////json///////////
        Singleton<StringManager>.Instance.SetDialogPage(str_JsonPath_Dialog, n_CurrentPage, (int)Singleton<OptionManager>.Instance.langType);

        //1 Page
        page.npcNo = Singleton<StringManager>.Instance.GetDialogPage().npcNo;
        page.str_paragraph = new string[Singleton<StringManager>.Instance.GetDialogPage().str_paragraph.Length];
        for (int i = 0; i < page.str_paragraph.Length; i++)
        {
            page.str_paragraph[i] = Singleton<StringManager>.Instance.GetDialogPage().str_paragraph[i];
        }
        ////////////////json///////////
    }

    /// <summary>
    /// 현재 파라그라프 갯수와 현재 Page에 따라 Paragraph짜기.
    /// 
    /// n_paragraph가 문장 하나단위임.
    /// </summary>
    /// <param name="n_paragraph"></param>
    public void SetParagraph(int n_paragraph)
    {
        //초기화.
        paragraph.Clear();

        for (int i = 0; i < n_paragraph; i++)
        {
            // The caller must pass a count no larger than page.str_paragraph.Length; ChangePage
            // passes exactly that length.
            string _str = page.str_paragraph[i];


            // The break makes this loop run at most once, so a null paragraph string adds nothing
            // and later paragraphs shift down one index in the list.
            while (_str != null)
            {
                //한 파라그라프를 '%'로 나눠 한문장씩 별도로 가지고 있는 것임.
                string[] words = _str.Split('%');

                // Splitting "Hi%How are you%Bye" on '%' gives a Dialog array of three lines, each
                // shown in its own effector slot.
                NPCParagraph tmpParagraph = new NPCParagraph();
                for (int j = 0; j < words.Length; j++)
                {
                    tmpParagraph.Dialog = words;
                }
                paragraph.Add(tmpParagraph);
                break;
            }
        }
    }

    public void SetSelect(int n_paragraph)
    {

        sel = new Select();
        // The argument is the choice-list number, not a paragraph index.
        Singleton<StringManager>.Instance.SetSelectPage(str_JsonPath_Select, n_paragraph, (int)Singleton<OptionManager>.Instance.langType);
        
        sel.MaxSelect = Singleton<StringManager>.Instance.GetSelect().MaxSelect;
        // Both arrays are sized by MaxSelect, so the StringManager source must hold at least
        // MaxSelect strings and result pages.
        sel.str_Select = new string[sel.MaxSelect];

        for (int i = 0; i < sel.str_Select.Length; i++)
        {
            sel.str_Select[i] = Singleton<StringManager>.Instance.GetSelect().str_Select[i];
        }

        sel.ia_SelectResultPage = new int[sel.MaxSelect];
        for (int i = 0; i < sel.ia_SelectResultPage.Length; i++)
        {
            sel.ia_SelectResultPage[i] = Singleton<StringManager>.Instance.GetSelect().ia_SelectResultPage[i];
        }
    }

    /// <summary>
    /// The NPC id is used directly as its index into Manager_NPCProgress.NpcProgress.
    /// </summary>
    public void GetDataFromProgressMgr()
    {
        //NPC가 ProgressMgr에 있는 값을 가져옴.
        n_MgrArrNo = n_NPCID;

        //실시간 갱신형식은 아님.
    }

    public void SetPageByTalkCount()
    {

    }
    /// <summary>
    /// Uses progressdata[0] regardless of the current progress value. Unlike SetPageByProgress, it
    /// does not apply n_DefaultAnim.
    /// </summary>
    public void SetPageByFirstMeet()
    {
        //처음 하는 대화.
        if (progressdata[0].n_SavedPage < 0)
        {
            // Random.Range with int arguments excludes the upper bound. With n_Pagedata {3, 7, 9},
            // the page is 3, 7 or 9.
            n_CurrentPage = progressdata[0].n_Pagedata[UnityEngine.Random.Range(0, progressdata[0].n_Pagedata.Length)];
        }
        else
        {
            n_CurrentPage = progressdata[0].n_SavedPage;
        }

        //위치 변화
        int rand = UnityEngine.Random.Range(0, progressdata[0].tr_Pos.Length);
        //NPC 등장 위치를 배열 길이만큼 Random으로 짬.
        if (progressdata[0].tr_Pos.Length > 0)
        {
            transform.position = progressdata[0].tr_Pos[rand].position;
        }
        else
        {
            // With no positions, Random.Range(0, 0) gives 0. A one-element array holding this
            // transform is stored, so the NPC stays where it is and later calls find one entry.
            progressdata[0].tr_Pos = new Transform[1];
            progressdata[0].tr_Pos[0] = transform;
            transform.position = progressdata[0].tr_Pos[rand].position;
        }

        //담당 npc는 progress에 따라 달라짐.
        if (progressdata[0].b_Enable) { gameObject.SetActive(true); b_isPlaying = true; }
        else { gameObject.SetActive(false); b_isPlaying = false; }

        b_isForceDialog = progressdata[0].b_isForceDialog;

        //위치 확인 완료한 경우
        if (b_OriginalSetted)
        {
            // Skipped until Start has captured the original finder values.
            if (progressdata[0].b_UseCustomFinderSize)
            { SetPlayerChecker(progressdata[0].v_FinderSize, progressdata[0].v_FinderOffSet, progressdata[0].v_MovePos); }
            else
            { SetPlayerChecker(v_OriginFinderSize, v_OriginFinderOffset, v_OriginMovePos); }
        }

    }
        

    /// <summary>
    /// progress를 불러 온 후 NPC의 Page와 활성화, 위치를 변경 시킴
    /// </summary>
    public void SetPageByProgress()
    {
        //first meet 여부
        if (b_UseFirstMeet
            && Singleton<Manager_NPCProgress>.Instance.NpcProgress[n_MgrArrNo].b_isFirstMeet)
        {
                // A first meeting bypasses the progress scan entirely.
                SetPageByFirstMeet();
        }
        else
        {
            // Entries are not required to be sorted. Every matching entry is applied in full, and
            // the last matching one determines the final state.
            for (int i = 0; i < progressdata.Length; i++)
            {
                //i와 매칭하는 progressdata.
                if (Singleton<Manager_NPCProgress>.Instance.NpcProgress[n_MgrArrNo].n_NPCProgress >= progressdata[i].n_MyProgress )//src의 progress
                {
                    //Random Page가 있으면 랜덤. 아니면 해당 페이지로
                    if (progressdata[i].n_SavedPage < 0)
                    {
                        // Requires a non-empty n_Pagedata whenever n_SavedPage is negative.
                        n_CurrentPage = progressdata[i].n_Pagedata[UnityEngine.Random.Range(0, progressdata[i].n_Pagedata.Length)];
                    }
                    else
                    {
                        n_CurrentPage = progressdata[i].n_SavedPage;
                    }

                    //위치 변화
                    int rand = UnityEngine.Random.Range(0, progressdata[i].tr_Pos.Length);
                    //NPC 등장 위치를 배열 길이만큼 Random으로 짬.
                    if (progressdata[i].tr_Pos.Length > 0)
                    {
                        transform.position = progressdata[i].tr_Pos[rand].position;
                    }
                    else
                    {
                        // Same empty-position handling as SetPageByFirstMeet: the NPC keeps its
                        // current position.
                        progressdata[i].tr_Pos = new Transform[1];
                        progressdata[i].tr_Pos[0] = transform;
                        transform.position = progressdata[i].tr_Pos[rand].position;
                    }


                    //담당 npc는 progress에 따라 달라짐.
                    if (progressdata[i].b_Enable) { gameObject.SetActive(true); b_isPlaying = true; }
                    else { gameObject.SetActive(false); b_isPlaying = false; }


                    // Deactivating the GameObject above triggers OnDisable, which hides any open
                    // text box, ready marker and choice box.
                    if (Singleton<Manager_NPCProgress>.Instance.NpcProgress[n_MgrArrNo].n_NPCProgress == progressdata[i].n_MyProgress)
                    {
                        // Only an exact progress match with a positive animation number changes
                        // the idle animation; 0 keeps the current one.
                        if (progressdata[i].n_DefaultAnim > 0) //혹시 몰라서 기본값이면 실행안하고 기존 애니메이션으로 하게함.
                        {
                            _Effector.n_DefaultAnim = progressdata[i].n_DefaultAnim;
                            _Effector.PlayAnim(_Effector.n_DefaultAnim);
                        }
                    }
                   
                    // The last matching entry decides whether FinishDialog may walk the player
                    // back after a forced dialog.
                    b_isForceDialog = progressdata[i].b_isForceDialog;

                    //기본 PlayerFinder에서 변경할 것들
                    if (b_OriginalSetted)
                    {
                        if (progressdata[i].b_UseCustomFinderSize)
                        { SetPlayerChecker(progressdata[i].v_FinderSize, progressdata[i].v_FinderOffSet, progressdata[i].v_MovePos); }
                        else
                        { SetPlayerChecker(v_OriginFinderSize, v_OriginFinderOffset, v_OriginMovePos); }
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// PlayerFinder의 사이즈와 오프셋 조정
    /// playerFinder에는 rigidbody2d type을 kinematic으로
    /// boxcolloder2d의 istrigger 체크해줘햐 함
    /// </summary>
    public void SetPlayerChecker(Vector2 _Size, Vector2 _OffSet, Vector2 _PlayerPos)
    {
        // Each value is written only when it differs from the collider's current value.
        if (_Size != playerchecker.GetComponent<BoxCollider2D>().size)
        { playerchecker.GetComponent<BoxCollider2D>().size = _Size; }

        if (_OffSet != playerchecker.GetComponent<BoxCollider2D>().offset)
        { playerchecker.GetComponent<BoxCollider2D>().offset = _OffSet; }

        // The stand position is assigned as a local position built from _PlayerPos, so its z
        // becomes 0.
        if (_playermover.b_UsePlayerPosSet)
        {
            if (_PlayerPos.x != _playermover.PlayerPos[0].position.x)
            { _playermover.PlayerPos[0].localPosition = new Vector2(_PlayerPos.x, _PlayerPos.y); }
        }
    }

    /// <summary>
    /// 페이지간 이동. 기존 페이지의 파라그라프를 지움
    /// </summary>
    /// <param name="n_ChangeTo"></param>
    public void ChangePage(int n_ChangeTo)
    {

        //페이지 체인지 시작.
        b_isPageChanging = true;

        //처음 파라그라프, 처음 대화 진입
        n_CurrentParagraphNo = 0;
        // Both counters are reset so that the new page starts from its first paragraph and first
        // line.
        n_CurrentDialogNo = 0;
        n_CurrentPage = n_ChangeTo;

        //활성화된 상태에서만 시작함
        if (gameObject.activeSelf)
        {
            //페이지 갱신
            SetPage();
        }

        // When the GameObject is inactive, SetPage is skipped and the paragraphs are rebuilt from
        // whichever page was last loaded.
        SetParagraph(page.str_paragraph.Length);

        //페이지 체인지 끝.
        b_isPageChanging = false;
    }

    /// <summary>
    /// 대화 준비 : 준비 표시 출력
    /// 누르면 출력됨.
    /// 대화가 아직 시작 상태가 아님
    /// </summary>
    public void SetDialogReady()
    {
        // The marker is positioned and rotated at Tr_DialogReadyPos, which must be assigned.
        b_isDialogReady = true;

        //대화 읽기 전 출력해둠으로 출력을 준비중이라는 표시
        ReadyObj = Singleton<ObjectPooler_DialogManager>.Instance.GetDialogReady();
        ReadyObj.SetActive(true);
        ReadyObj.transform.position = Tr_DialogReadyPos.position;
        ReadyObj.transform.rotation = Tr_DialogReadyPos.rotation;
    }

    //대화 준비 : 준비 표시 제거
    public void RemoveDialogReady()
    {
        // The ready flag is cleared even when no marker object exists.
        b_isDialogReady = false;
        if (ReadyObj)
        {
            ReadyObj.SetActive(false);
        }
    }

    /// <summary>
    /// 대화창 출력 위치 결정
    /// </summary>
    /// <param name="_DialogPosNo"></param>
    public void ChangeDialogPosNo(int _DialogPosNo)
    {
        n_DialogPos = _DialogPosNo;
    }

    //대화창 입력
    public void SetTyping(bool _TF)
    {
        b_isTyping = _TF;
    }

    //선택지 열림
    public void SetSelectOn(bool _TF)
    {
        b_isSelectOn = _TF;
    }

    //선택 여부
    public void SetIsSelected(bool _TF)
    {
        b_isSelected = _TF;
    }


    /// <summary>
    /// (줄)대화 시작
    /// </summary>
    public void StartTalk()
    {
        // Releases the input blocked by StartDialogOper now that the conversation itself begins.
        if (Singleton<PlayerBase>.Instance && !b_isOnlyEvent)
        {
            Singleton<PlayerBase>.Instance.UnBlockInput();
        }
        if (!b_isOnDialog)
        {
            b_isOnDialog = true;
        }

        // Hides the previous text box before the page reload and the new pooled box.
        PullObj(txtscaler);

        // Reloads the current page, which also resets the paragraph and line counters.
        ChangePage(n_CurrentPage);

        DialogPooling();

        n_CurrentDialogNo = 0;
        NextDialog();
    }
    //대화 말 출력
    public void DialogPooling()
    {
        // A text box is taken from the pool on every call; the previous one must already be hidden
        // through PullObj.
        txtscaler = Singleton<ObjectPooler_DialogManager>.Instance.GetTextBoxScaler();
        txtscaler.gameObject.SetActive(true);
        //컨텐츠 출력 위치
        //0 : 일반위치
        //1 : NPC 위 (타일보다 높은 경우)

        if (b_DialogPosOnPlayerHead && Tr_DialogPos[n_DialogPos] != null)
        {
            // For aides that speak above the player's head, the selected position slot is moved to
            // the player's position plus v_Offset before the box is placed.
            Tr_DialogPos[n_DialogPos].position = new Vector3(Singleton<PlayerBase>.Instance.transform.position.x + v_Offset.x, Singleton<PlayerBase>.Instance.transform.position.y + v_Offset.y, 0);
        }

        // Without a position slot, the box goes to the player's position plus v_Offset with no
        // rotation. n_DialogPos must still be a valid index into Tr_DialogPos.
        if (Tr_DialogPos[n_DialogPos] == null)
        {
            txtscaler.gameObject.transform.position = new Vector3(Singleton<PlayerBase>.Instance.transform.position.x + v_Offset.x, Singleton<PlayerBase>.Instance.transform.position.y + v_Offset.y, 0);
            txtscaler.gameObject.transform.rotation = Quaternion.identity;
        }
        else
        {
            txtscaler.gameObject.transform.position = Tr_DialogPos[n_DialogPos].position;
            txtscaler.gameObject.transform.rotation = Tr_DialogPos[n_DialogPos].rotation;
        }

        //대화창 하나 출력
        if (txtscaler)
        {
            txtscaler.CalledNPC = this;

            // A pending name change from NPCNameChange keeps the name already set on the box, and
            // this call consumes the request.
            if (b_NameChangeRequested)
            {
                //다른 이름이라는 예약이 있음.
                b_NameChangeRequested = false;
            }
            else
            {
                // Language types other than these four leave the name writer's text unchanged.
                switch (Singleton<OptionManager>.Instance.langType)
                {
                    case LangType.Kor:
                        txtscaler._NameEffector._writer.str_TextToWrite = Singleton<Dialog_NameManager>.Instance.l_Npc_Name[page.npcNo].kor;
                        break;
                    case LangType.Eng:
                        txtscaler._NameEffector._writer.str_TextToWrite = Singleton<Dialog_NameManager>.Instance.l_Npc_Name[page.npcNo].eng;
                        break;
                    case LangType.Chn:
                        txtscaler._NameEffector._writer.str_TextToWrite = Singleton<Dialog_NameManager>.Instance.l_Npc_Name[page.npcNo].chn;
                        break;
                    case LangType.Jpn:
                        txtscaler._NameEffector._writer.str_TextToWrite = Singleton<Dialog_NameManager>.Instance.l_Npc_Name[page.npcNo].jpn;
                        break;
                }
            }

            //2020-05-18 이름 fontAsset
            txtscaler._NameEffector._writer.SetFontAsset_Base();

            // The box needs at least as many effectors as the current paragraph has lines.
            for (int i = 0; i < paragraph[n_CurrentParagraphNo].Dialog.Length; i++)
            {
                txtscaler._Effector[i]._writer.SetFontAsset_Base(); //2020-05-18 텍스트 폰트 바꾸기
                txtscaler._Effector[i]._writer.str_TextToWrite = paragraph[n_CurrentParagraphNo].Dialog[i];

            }
        }
    }


    /// <summary>
    /// 다음대화 출력
    /// </summary>
    public void NextDialog()
    {
        if (b_isOnDialog)
        {
            // Presses are ignored while a choice box is open; the choice flow calls NextDialog
            // itself.
            if (b_isSelectOn)
            {
                return;
            }
            else if (!b_isSkipBlocked_Text)
            {
                // A press during typing completes every line at once; otherwise it starts the next
                // line or moves on.
                if (b_isTyping)
                {
                    DialogOnOnce();
                }
                else
                {
                    DialogOnTyping();
                }
            }
        }

    }

    //한번에 대화 출력
    public void DialogOnOnce()
    {
        Debug.Log("DialogOnOnce");
        for (int i = 0; i < txtscaler._Effector.Length; i++)
        {
            txtscaler._Effector[i]._writer.SetText_OnceAtAll();
        }

        txtscaler._NameEffector._writer.SetText_OnceAtAll();

        // Setting the counter to the effector count makes the next DialogOnTyping take the advance
        // branch. For example, with 3 effectors and a 2-line paragraph, the counter becomes 3, and
        // 3 is at least 2.
        n_CurrentDialogNo = txtscaler._Effector.Length;
        SetTyping(false);
    }

    //대화 타이핑 진행
    public void DialogOnTyping()
    {
        Debug.Log("DialogOnTyping");
        // Lines remain, so the next one starts typing and the counter moves past it.
        if (n_CurrentDialogNo < paragraph[n_CurrentParagraphNo].Dialog.Length)
        {
            if (useHighlight)
            {
                _Effector.OnGlowHighlight();
            }

            //2020-05-18 활성화 시점 확인
            txtscaler.SetTextBox();
            txtscaler.gameObject.SetActive(true);

            //텍스트 출력
            txtscaler._Effector[n_CurrentDialogNo]._writer.StartSetText_TypingEffect();
            txtscaler._NameEffector._writer.SetText_OnceAtAll();
            n_CurrentDialogNo++;
        }
        else
        {
            //다음 파라그라프가 있으면 출력
            if (n_CurrentParagraphNo < paragraph.Count - 1)
            {
                // Each pass of this loop re-pools the text box and resets n_CurrentDialogNo to 0
                // before calling NextDialog for the new paragraph.
                n_CurrentParagraphNo++;
                for (int i = 0; i < paragraph[n_CurrentParagraphNo].Dialog.Length; i++)
                {
                    PullObj(txtscaler);
                    DialogPooling();
                    n_CurrentDialogNo = 0;
                    NextDialog();
                }
            }
            else//넘어가는 순간 대화 종료. 
            {
                // Past the last paragraph, the conversation ends and all queued requests are
                // applied.
                FinishDialog();
            }
        }
    }


    /// <summary>
    /// 대화창 제거
    /// </summary>
    public void DialogOff()
    {
        Debug.Log("DialogOff");
        // Stops any running effects, hides the box and clears b_isTyping; it is a no-op when no
        // box has been pooled.
        if (txtscaler != null)
        {
            for (int i = 0; i < txtscaler._Effector.Length; i++)
            {
                if (txtscaler._Effector[i].b_isPlaying)
                {
                    txtscaler._Effector[i].StopEffect();
                }
            }
            PullObj(txtscaler);

            //대화창이 제거되었으므로 타이핑 상태 해제.
            SetTyping(false);
        }
    }

    /// <summary>
    /// When line i has finished and line i+1 has not, typing of i+1 is started. Lines therefore
    /// type in sequence without further presses, and the counter is capped at the effector count.
    /// </summary>
    void TypingChecker()
    {
        for (int i = 0; i < txtscaler._Effector.Length; i++)
        {
            if (i + 1 < txtscaler._Effector.Length &&
                    txtscaler._Effector[i]._writer.b_isTypingEnd && !txtscaler._Effector[i + 1]._writer.b_isTypingEnd)
            {
                txtscaler._Effector[i + 1]._writer.StartSetText_TypingEffect();
                if (n_CurrentDialogNo < txtscaler._Effector.Length)
                {
                    n_CurrentDialogNo++;
                }
            }
        }

        //페이지가 모두 출력된 상태
        if (txtscaler._Effector[txtscaler._Effector.Length - 1]._writer.b_isTypingEnd)
        {
            // The page counts as fully shown only when the box's last effector reports typing
            // ended.
            SetTyping(false);

            // An animation skip block keeps the text skip block in place. BlockAnimSkip sets both
            // flags, and only UnBlockAnimSkip clears both.
            if (b_isSkipBlocked_Anim)
            {
            }
            else
            { UnBlockSkip(); }
        }
        else
        {
            SetTyping(true);
        }
    }

    /// <summary>
    /// 선택지 출력
    /// </summary>
    public void SelectPooling(int _SelListNo)
    {
        // The list number is recorded even when a choice box is already open and the call does
        // nothing else.
        n_CurrentSelListNo = _SelListNo;

        //선택지 패널 출력중이 아니면 출력
        if (!b_isSelectOn)
        {
            // The select JSON path must be set for any choice box to open.
            if (!str_JsonPath_Select.Equals(string.Empty))
            {
                //선택지 배열 가지고 오기
                SetSelect(_SelListNo);

                selscaler = Singleton<ObjectPooler_DialogManager>.Instance.GetSelectBoxScaler();
                selscaler.gameObject.SetActive(true);

                if (Tr_SelectPos != null)
                {
                    selscaler.gameObject.transform.position = Tr_SelectPos.position;
                    selscaler.gameObject.transform.rotation = Tr_SelectPos.rotation;
                }
                else
                {
                    // Without Tr_SelectPos, the screen's pixel centre is used directly as the
                    // box's position.
                    selscaler.gameObject.transform.position = new Vector3(Screen.width / 2, Screen.height / 2);
                }

                if (selscaler.gameObject)
                {
                    selscaler.CalledNPC = this;

                    //몇지선다까지 하는지 모름. Max까지만 수행함
                    for (int i = 0; i < sel.str_Select.Length; i++)
                    {
                        // Only the first MaxSelect effectors are filled, so the box must have at
                        // least that many.
                        selscaler._Effector[i]._writer.str_TextToWrite = sel.str_Select[i];
                        selscaler._Effector[i]._writer.b_isTyping = true;
                    }
                }

                //선택 출력함
                SetSelectOn(true);

                selscaler.SetSelectBox();
            }
            else { Debug.LogError("Select Path 설정 안했는데 들어옴"); }

        }
    }

    //해당하는 선택한 순간
    public void RemoveSelect_Selected()
    {
        // The choice box closes first so that NextDialog is no longer blocked when
        // AfterSelectedFunction runs. n_SelectedItem must already hold the chosen index.
        SetSelectOn(false);
        SetIsSelected(true);
        PullObj(selscaler);

        AfterSelectedFunction();
    }

    //선택 거절.
    /// <summary>
    /// 선택지 삭제
    /// </summary>
    public void RemoveSelect_Canceled()
    {

    }

    //선택지 후 동작.
    protected virtual void AfterSelectedFunction()
    {
        // With no selection, or with item -1, the dialog simply continues. Otherwise the chosen
        // item's result page is used.
        if (b_isSelected == true)
        {
			if (n_SelectedItem == -1)
            {
                AfterSelectedFunction_DonotAnyAction();
            }
			else
            {
				Debug.Log("selecteditem" + n_SelectedItem + "/ "+ tmpMax);

                // The result value 999 asks the soul guide for the page to continue on. For
                // example, result pages {12, 999} send item 0 to page 12 and item 1 to
                // CheckCollectedSoul's result.
                if (sel.ia_SelectResultPage[n_SelectedItem] == 999)
                {
                    Debug.LogError("영혼인도");
                    AfterSelectedFunction_CPAndTalk(soulguide.CheckCollectedSoul());
                }
                else
                {
                    AfterSelectedFunction_CPAndTalk(sel.ia_SelectResultPage[n_SelectedItem]);
                }
            }
        }
        else
        {
            AfterSelectedFunction_DonotAnyAction();
        }
    }

    /// <summary>
    /// 선택한 것을 안함
    /// </summary>
    private void AfterSelectedFunction_DonotAnyAction()
    {
        NextDialog();
    }

    /// <summary>
    /// 선택한 것을 함
    /// 2016-12-31
    /// instance from Dialog_SelectBoxScaler
    /// </summary>
    private void AfterSelectedFunction_CPAndTalk(int n_page)
    {
        // A negative result page changes nothing here and does not call NextDialog.
        if (n_page >= 0)
        {
            // Loads the new page and resets the counters, then swaps in a fresh text box and
            // starts typing its first line.
            ChangePage(n_page);

            PullObj(txtscaler);

            //대화의 한번 출력
            DialogPooling();

            NextDialog();
        }
        else { }//선택을 한 경우가 아님
    }

    //대화 출력 끄기
    public void EndDialog()
    {
        // Unlike FinishDialog, this only hides the box and clears the player's NPC-dialog flag.
        // Counters and queued requests stay as they are.
        DialogOff();
        //플레이어 조작 변화.
        Singleton<PlayerBase>.Instance.b_isNPCDialog = false;
    }

    //지정된 페이지까지 대화가 출력 된 형태의 완전한 종료 상태
    public void FinishDialog()
    {
        // The steps below run in a fixed order: flags and counters are cleared first, progress
        // changes come before the page change, and SetPageByProgress runs near the end.
        if (!b_isOnlyEvent)
        {
            Singleton<PlayerBase>.Instance.b_isNPCDialog = false;
            Singleton<PlayerBase>.Instance.InitPressed();
        }

        // Masking is turned off unconditionally, even when StartDialogOper never turned it on.
        TopBotMaskingOff();

        _Effector.PlayAnim(_Effector.n_DefaultAnim);

        EndAideTalk();

        //대화 출력의 끝
        b_isOnDialog = false;
        SetTyping(false);
        //파라그라프 초기화.
        n_CurrentParagraphNo = 0;
        n_CurrentDialogNo = 0;
        n_DialogPos = 0;

        b_NameChangeRequested = false;

        // The talk count is updated each time a conversation finishes, including when the player
        // walks away.
        Singleton<Manager_NPCProgress>.Instance.ChangeNPCTalkCount(n_NPCID);

        // Opens the passive menu only when the flag is set and the finishing page is page 1.
        if (b_OpenPassiveMenu && n_CurrentPage == 1)
        {
            Singleton<UIMainMenu>.Instance.passiveuiopen();
        }

        if (_CamController)
        {
            _CamController.ResetCam();
        }

        //progress 변경
        if (b_MainProgressChangeRequested)
        {
            // The value -1 means the request carries no target progress.
            if (n_MainProgressChangeTo != -1)
            {
                Singleton<StaticDataManager>.Instance.SetProgress(n_MainProgressChangeTo);
            }
            b_MainProgressChangeRequested = false;
            n_MainProgressChangeTo = -1;

            //페이지 변화도 초기화 해줌
            n_PageChangeTo = -1;
            // A main progress change also discards any pending page change.
            b_PageChangeRequested = false;
        }
        //progress 변경
        if (b_NPCProgressChangeRequested)
        {
            if (n_NPCProgressChangeTo != -1)
            {
                // Saves the NPC's new progress through the manager, keyed by this NPC's id.
                Singleton<Manager_NPCProgress>.Instance.ChangeNPCProgress_Save(n_NPCID, n_NPCProgressChangeTo);
            }
            b_NPCProgressChangeRequested = false;
            n_NPCProgressChangeTo = -1;
        }

        if(b_OtherNPCPrgsChangeRequested)
        {
            Singleton<StaticDataManager>.Instance.Save_NPCProgress_Target(n_NPCID);
            Singleton<NPCManager>.Instance.InitNPCPage();

            b_OtherNPCPrgsChangeRequested = false;
        }

        //progress 변경후 다음 대화 page로 설정해줌
        //progress변경에 따른 강제적인 page 설정. n_PageChangeTo에 미리 적어놓아야함
        if (b_PageChangeRequested)
        {
            // Loads the requested page's content. SetPageByProgress below still reassigns
            // n_CurrentPage whenever a progress entry matches, and StartTalk reloads
            // n_CurrentPage.
            ChangePage(n_PageChangeTo);
            b_PageChangeRequested = false;
        }
        else
        { ChangePage(n_CurrentPage); }

        //다른 NPC와 얘기를 시작함.
        if (b_TalkToOtherRequested)
        {
            if(_TalkWithOther)
            {
                _TalkWithOther.TalkOther(n_TalkToOtherNPC);
                b_TalkToOtherRequested = false;
                n_TalkToOtherNPC = 0;
            }
            else { Debug.LogError("NPC_TalkWithOther 있는지 체크"); }
            
        }



        //선택지.
        if(b_isSelectOn)
        {
            RemoveSelect_Canceled();
        }

        // A repeatable forced dialog walks the player back out of the checker, which needs a
        // second stand position.
        if (b_isForceDialog && 
            _ForceDialog.b_IsRepeatable)
        {
            if(_playermover.PlayerPos.Length > 1)
            {
                _playermover.GoBackAfterTalk();
            }
            else
            {
                Debug.LogError("PlayerFinder밖으로 나갈 수 있게 PlayerMover에서 Pos를 추가해 주세요");
            }
        }

        if(_Effector.str_SetOtherAnimEndDialog.Length > 0) 
        {
            for(int i = 0; i < _Effector.str_SetOtherAnimEndDialog.Length;i++)
            {
                // Plays the animation named at each index on the controller with the same index;
                // null controllers are skipped.
                if(_Effector.OthersController[i] != null)
                {
                    _Effector.OthersController[i].Play(_Effector.str_SetOtherAnimEndDialog[i]);
                }
            }
           
        }
        if(soulguide && b_SoulguideRewardRequested)
        {
            soulguide.GetReward(soulguide.n_CurrentRewardLV);
            b_SoulguideRewardRequested = false;
        }

        // Resets the choice index to 0, not to -1.
        n_SelectedItem = 0;

        // The flag is cleared before saving so that a second finish does not save again.
        if(b_NPCSaveRequested)
        {
            b_NPCSaveRequested = false;
            SaveByNPC();
        }

        if(b_ShopRequested)
        {
            ui_shop.OnShopPanel();
            b_ShopRequested = false;
        }
        //혹시 몰라서 직접적으로 index값 지정해줌
        SetPageByProgress();

        // Runs after SetPageByProgress so that the box is hidden last. If SetPageByProgress has
        // disabled the NPC, OnDisable has already run DialogOff.
        DialogOff();
    }

    /// <summary>
    /// progress 변경
    /// </summary>
    public void ChangeProgress(int n_Progress)
    {
        // Sets the main game progress directly, without changing this NPC's page.
        Singleton<StaticDataManager>.Instance.SetProgress(n_Progress);
    }

    //NPC애니에서 실행하는 NPC_Effector 스크립트 영역
    public void SavebyNPCAnimDelay(float f_Time)
    {
        // Invoke uses the method name as a string, so renaming SaveByNPC stops the delayed save
        // without any compile error.
        Invoke("SaveByNPC", f_Time);
    }

    public void SaveByNPC()
    {
        Debug.LogError("NPC에서 Save요청함 AutoSave 필요 (AutoSaver Prefab)");
        // Saving happens only when an Event_PlayerForceChanger exists in the scene; otherwise just
        // a log message is written.
        if (GameObject.FindObjectOfType<Event_PlayerForceChanger> () != null) {
			Singleton<PopUpUICanvas>.Instance.OnSave_Auto();
            GameObject.FindObjectOfType<Event_PlayerForceChanger> ().SaveData (); }
		else
			Debug.Log("AutoSaver 없어서 저장이 안됨");
    }

    //대화 Skip을 막음
    //Anim 옵션 : 조작하지 말아야 하는 타이밍
    public void BlockAnimSkip() { b_isSkipBlocked_Anim = true; BlockSkip(); }
    //Anim skip 막음 해제
    public void UnBlockAnimSkip() { b_isSkipBlocked_Anim = false; UnBlockSkip(); }

    //대화 Skip을 막음
    public void BlockSkip() { b_isSkipBlocked_Text = true; }
    //대화 Skip의 막음을 풂
    public void UnBlockSkip() { b_isSkipBlocked_Text = false; }

    //Aide 대화 모션 진행
    public void PlayAideTalk(int _AnimNo)
    {
        // Hides the player's aide sprite and shows the talk animator playing the animation at
        // _AnimNo, which must be a valid index into str_animName.
        if(Singleton<PlayerBase>.Instance)
        {
            //Dialog : 공중에서 잠깐 숨는 문제가 계속 생김(기본 idle이 5f애니메이션 6회 도는데 도중에 바꾸면 생기는 문제) 22_16_03/24
            Singleton<PlayerBase>.Instance._Status.AideSprite.GetComponent<SpriteRenderer>().enabled = false;
            Singleton<PlayerBase>.Instance._Effector._AideAnimForTalk.gameObject.SetActive(true);
            Singleton<PlayerBase>.Instance._Effector._AideAnimForTalk.Play(
                Singleton<PlayerBase>.Instance._Effector.AideTalkEff.str_animName[_AnimNo]);
        }
    }

    /// <summary>
    /// FinishDialog calls this on every finish, so the aide sprite is restored even if no aide talk
    /// was played.
    /// </summary>
    public void EndAideTalk()
    {
        if(Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance._Status.AideSprite.GetComponent<SpriteRenderer>().enabled = true;
            Singleton<PlayerBase>.Instance._Effector._AideAnimForTalk.gameObject.SetActive(false);
        }    
    }

    //해당 obj 꺼버림
    public void PullObj(GameObject obj)
    {
        // Hides the object without destroying it.
        if (obj != null)
        {
            obj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the text box without destroying it, so it can be taken from the pool again.
    /// </summary>
    public void PullObj(Dialog_TextBoxScaler obj)
    {
        if (obj != null)
        {
            obj.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Hides the choice box without destroying it; callers do not reset selscaler afterwards.
    /// </summary>
    public void PullObj(Dialog_SelectBoxScaler obj)
    {
        if (obj != null)
        {
            obj.gameObject.SetActive(false);
        }
    }

    //대화 진행중 이름 변경
    public void NPCNameChange(int _ChangeTo)
    {
        //-1이면 원래 이름으로 돌림
        if (_ChangeTo == -1)
        {
            // The value -1 restores the page's speaker name and cancels any pending name change.
            n_NameChangeTo = page.npcNo;
            txtscaler.SetNameText_Text(n_NameChangeTo);
            txtscaler.SetNameText();
            txtscaler.SetNameBox();
            b_NameChangeRequested = false;
        }
        else
        {
            // Setting the flag makes the next DialogPooling keep this name instead of writing the
            // page speaker's name; that call, or FinishDialog, clears the flag.
            b_NameChangeRequested = true;
            n_NameChangeTo = _ChangeTo;
            txtscaler.SetNameText_Text(_ChangeTo);
            txtscaler.SetNameText();
            txtscaler.SetNameBox();
        }
    }

    /// <summary>
    /// Cleans up the pooled text box and ready marker whenever the NPC is deactivated, including by
    /// SetPageByProgress.
    /// </summary>
    private void OnDisable()
    {
        if(txtscaler!=null)
        {
            DialogOff();
        }

        if(ReadyObj!=null)
        {
            RemoveDialogReady();
        }

        if(selscaler!=null)
        {
            RemoveSelect_Canceled();
        }
    }

    /// <summary>
    /// 대사 출력이 보이지 않고 진행만 멈추는 것
    /// </summary>
    public void StopObject()
    {
        // Freezes Update's dialog handling and the listed animators without hiding any text.
        isStopUI = true;
        stoptime = 0;
        for (int i = 0; i < stopAnim.Length; i++)
        {
            stopAnim[i].speed = 0;
        }
    }

    /// <summary>
    /// StopObject를 역실행함
    /// </summary>
    public void Resume()
    {
        isStopUI = false;
        stoptime = 1;
        for (int i = 0; i < stopAnim.Length; i++)
        {
            // Speed is set back to 1 regardless of each animator's speed before StopObject.
            stopAnim[i].speed = 1;
        }
    }


    /// <summary>
    /// Called from StartDialogOper for progress entries with b_UseTopBotMask, and undone in
    /// FinishDialog.
    /// </summary>
    public void TopBotMaskingOn()
    { CameraEffectManager.TopBotMaskingOn(); }

    public void TopBotMaskingOff()
    { CameraEffectManager.TopBotMaskingOff(); }


}

/*
 * Places the player at one of the scene's start points when a scene loads, and decides whether an
 * intro cinematic plays first. Awake resets input and player state. The Start coroutine reads the
 * shared start index n_StartPos from StaticDataManager and caches a SceneMover for each StartPos
 * transform. It then either runs CheckEquality, which plays the animator clip or falls back to
 * SetPlayerPos, or calls SetPlayerPos directly. After one end-of-frame wait it starts the fade-in,
 * and the FadeInEnd callback walks or jumps the player from the start point toward its target.
 * StartPos, b_LookRight, b_UsePlayerMoveToTarget and scenemover are all indexed by the same
 * n_StartPos.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using System.Collections;
using UnityEngine;

/// <summary>
/// Comparison modes for CheckEquality, which tests the configured value against the current
/// progress, with the configured value on the left. MoreThan therefore plays the cinematic when the
/// current progress is at or below the configured value.
/// </summary>
public enum e_InEquality
{
    Same,
    MoreThan,
    LessThan,
    Over,
    Under,
    Between,
    NotBetween,
    Not
}
public class StartPosSetter : Singleton<StartPosSetter>
{
    public Animator anim;
    public StartPosOperation startoper;
    public bool b_UseDifferentStartBoundary;
    public bool b_StatusUIEnable = true;
    

    /// <summary>
    /// Each transform must carry SceneMover and ProCamera2DTriggerBoundaries components, because
    /// Start and SetPlayerPos read them with GetComponent and use the result without a null check.
    /// </summary>
    public Transform[] StartPos;
    /// <summary>
    /// Filled in Start, parallel to StartPos, so Test_PosSet and every PosData lookup only work
    /// after Start has run.
    /// </summary>
    SceneMover[] scenemover;
    /// <summary>
    /// Facing at load, per start index. Start replaces a mismatched array with an all-false one,
    /// which makes the player face left from every entry.
    /// </summary>
    public bool[] b_LookRight;
    public bool b_UseCustomMoveToTarget;
    /// <summary>
    /// Read only when b_UseCustomMoveToTarget is set. Start fills a null array with true for each
    /// start point.
    /// </summary>
    public bool[] b_UsePlayerMoveToTarget;
    /// <summary>
    /// Set in Start to whether the target point lies to the right of the start point on x.
    /// </summary>
    bool b_isTargetRight;
    public bool b_TurnOnLightToStart;

    [Header("시네마틱")]
    // 시네마틱 작동 조건
    public string str_AnimName;
    public CinematicEventType e_EventType;
    public e_InEquality e_InEquality;
    [Header("EventType MainProgress")]
    public int n_ProgressChecker;
    [Tooltip("Between, NotBetween 쓸때만 사용 (이게 큰 쪽)")]
    public int n_ProgressCheckerToBetween;
    [Header("EventType NPCProgress")]
    public int n_NPCID;
    public int n_NPCProgressChecker;
    [Tooltip("Between, NotBetween 쓸때만 사용 (이게 큰 쪽)")]
    public int n_NPCProgressCheckerToBetween;
    /// <summary>
    /// When true, Start skips the cinematic check and positions the player at once.
    /// </summary>
    public bool b_AnimPlayed; // 연출 있는 씬의 경우, 이 씬에서 재생된 후에 돌아와서 다른 씬 갈 때 체크.

    // Ch1_1의 경우 
    public Transform Tr_CamPos;
    public bool b_UseBackLight;
    public bool b_UseWarpGate;
    /// <summary>
    /// When true, Awake leaves the player object's active state as it is.
    /// </summary>
    public bool b_OffPlayer;
    /// <summary>
    /// In CheckEquality, this moves the player and camera to cameraPosSetter index 0 before the
    /// comparison, whichever way it turns out.
    /// </summary>
    public bool b_Ch1_1_Event;
    public CameraPosSetter cameraPosSetter;

    SpriteRenderer[] tmpSpr;
    ParticleSystem tmpPart;

    Coroutine _PlayerAlphaSet;
    #region 이니셜라이징

    /// <summary>
    /// Runs before Start. The SceneMoveStart opened here is closed by SceneMoveEnd in
    /// MovePlayerToTargetPos or MoveToTargetPosStopFunction.
    /// </summary>
    void Awake()
    {
        Singleton<KeyMappingManager>.Instance.SceneMoveStart();
        Singleton<PlayerBase>.Instance.SetPlayerInitNewScene();

        if (!b_OffPlayer)
        {
            Singleton<PlayerBase>.Instance.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Teleports the player to the SceneMover start point at _index. It needs scenemover, which
    /// Start fills.
    /// </summary>
    public void Test_PosSet(int _index)
    {
        Singleton<PlayerBase>.Instance.transform.position = Singleton<StartPosSetter>.Instance.scenemover[_index].PosData.StartPos.position;
    }

    IEnumerator Start()
    {
        Singleton<StaticDataManager>.Instance.InitMouse();
        Singleton<FadeCanvas>.Instance.InitFadeCanvas();

        // Default: every start point uses the forced walk when the custom mode is on.
        if (b_UsePlayerMoveToTarget == null)
        {
            b_UsePlayerMoveToTarget = new bool[StartPos.Length];
            for (int i = 0; i < b_UsePlayerMoveToTarget.Length; i++)
            {
                b_UsePlayerMoveToTarget[i] = true;
            }
        }

        b_UseWarpGate = Singleton<StaticDataManager>.Instance.b_UseWarpGate;
        // 프리팹으로 있을 지 모르니 임시로 넣음.
        Singleton<StaticDataManager>.Instance.SceneStartPreMPCheck();
        Singleton<PlayerBase>.Instance._Status.SetStatusUI(b_StatusUIEnable);
        Singleton<StatusUI>.Instance.DefaultAlpha_PlayerCovered();
        // 체크문 만듦.
        if (b_LookRight.Length != StartPos.Length)
        {
            b_LookRight = new bool[StartPos.Length];
        }


        // n_StartPos must be smaller than StartPos.Length, or this and every later index into the
        // arrays throws.
        if (b_LookRight[Singleton<StaticDataManager>.Instance.n_StartPos] == true)
        {
            Singleton<PlayerBase>.Instance._Mover.ForceFlipTo(true);
        }
        else
        {
            Singleton<PlayerBase>.Instance._Mover.ForceFlipTo(false);
        }


        // 정보 넣어줌. 처음 시작시 정보 넣어줌.
        scenemover = new SceneMover[StartPos.Length];

        for (int i = 0; i < StartPos.Length; i++)
        {
            scenemover[i] = StartPos[i].GetComponent<SceneMover>();
        }


        // Example: start x 2 and target x 5 make b_isTargetRight true; equal x values make it
        // false.
        if (scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.StartPos.position.x < scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.TargetPos.position.x)
        {
            b_isTargetRight = true;
        }
        else
        {
            b_isTargetRight = false;
        }


        if (b_UseBackLight)
        {
            Singleton<PlayerBase>.Instance._Effector.SetLightOn();
        }
        else
        {
            Singleton<PlayerBase>.Instance._Effector.SetLightOff();
        }

        // If anim is set but e_EventType is neither progress type, neither CheckEquality nor
        // SetPlayerPos runs here.
        if (anim != null && !b_AnimPlayed)
        {
            if (e_EventType == CinematicEventType.byMainProgress)
            {
                // 시네마틱 조건에 만족하는지 체크.

                CheckEquality(Singleton<StaticDataManager>.Instance.n_Progress, n_ProgressChecker, n_ProgressCheckerToBetween);
            }

            else if (e_EventType == CinematicEventType.byNPCProgress)
            {
                // NpcProgress is indexed by n_NPCID, so the ID must be a valid index into that
                // collection.
                CheckEquality(Singleton<Manager_NPCProgress>.Instance.NpcProgress[n_NPCID].n_NPCProgress, n_NPCProgressChecker, n_NPCProgressCheckerToBetween);
            }
        }
        else
        {
            SetPlayerPos();
        }


        if (Singleton<SceneNumber>.Instance != null)
        {
            Singleton<SceneNumber>.Instance.AddSceneNumber();
        }

        // Input stays blocked while the player is placed and the fade-in runs.
        Singleton<PlayerBase>.Instance.BlockInPut();

        Singleton<PlayerBase>.Instance._Mover.StopMoving();
        Singleton<PlayerBase>.Instance._Mover.b_isJumpHighest = false;
        if (b_TurnOnLightToStart)
        {
            Singleton<PlayerBase>.Instance._Effector.OnPlayerLightMask();
        }

        // 처음 카메라 설정
        Singleton<ProCameraController>.Instance.SetCameraSmooth_Zero();

        // Waits one frame end so placement and camera settings apply before the fade starts.
        // FadeInEnd runs when the fade completes.
        yield return new WaitForEndOfFrame();
        Singleton<FadeCanvas>.Instance.PlayFadeIn_Usefunc(FadeInEnd);
    }


    #endregion

    #region 이니셜라이징 보조

    // 조건에 맞춰서 시네마틱 재생 혹은 안재생
    // 이니셜라이징(Start 과정)에서 호출됨.
    void CheckEquality(int _WantToCheck, int _CheckBase, int _CheckBetween)
    {
        // Called only from Start. Each case ends in exactly one of PlayCinematicAnim or
        // SetPlayerPos, except the default case.
        if (b_Ch1_1_Event)
        {
            Singleton<PlayerBase>.Instance.transform.position = cameraPosSetter.playerStartPos[0];
            Singleton<ProCameraController>.Instance.CameraRemoveAllTarget();
            Singleton<ProCameraController>.Instance.AddCameraTarget(Singleton<PlayerBase>.Instance.transform);
            Singleton<ProCameraController>.Instance.SetCameraPostion(cameraPosSetter.cameraStartPos[0]);
        }

        switch (e_InEquality)
        {
            case e_InEquality.Same:
                if (_CheckBase == _WantToCheck)
                {
                    PlayCinematicAnim();
                }
                else
                {
                    SetPlayerPos();
                }
                break;
            case e_InEquality.MoreThan:
                // Example: n_ProgressChecker 5 with progress 3 plays the cinematic; progress 6
                // positions the player normally.
                if (_CheckBase >= _WantToCheck)
                {
                    PlayCinematicAnim();
                }
                else
                {
                    SetPlayerPos();
                }
                break;
            case e_InEquality.LessThan:
                // Example: checker 5 with progress 7 plays the cinematic; progress 4 does not.
                if (_CheckBase <= _WantToCheck)
                {
                    PlayCinematicAnim();
                }
                else
                {
                    SetPlayerPos();
                }
                break;
            case e_InEquality.Over:
                if (_CheckBase > _WantToCheck)
                {
                    PlayCinematicAnim();
                }
                else
                {
                    SetPlayerPos();
                }
                break;
            case e_InEquality.Under:
                if (_CheckBase < _WantToCheck)
                {
                    PlayCinematicAnim();
                }
                else
                {
                    SetPlayerPos();
                }
                break;
            case e_InEquality.Between:
                // Example: bounds 3 and 7 with progress 5 play the cinematic; progress 8 calls
                // SetPlayerPos.
                if (_CheckBase <= _WantToCheck && _CheckBetween >= _WantToCheck)
                {
                    PlayCinematicAnim();
                }
                else
                {
                    SetPlayerPos();
                }
                break;
            case e_InEquality.NotBetween:
                // The exact complement of Between: with bounds 3 and 7, progress 2 or 8 plays the
                // cinematic.
                if (_CheckBase > _WantToCheck || _CheckBetween < _WantToCheck)
                {
                    PlayCinematicAnim();
                }
                else
                {
                    SetPlayerPos();
                }
                break;
            case e_InEquality.Not:
                if (_CheckBase != _WantToCheck)
                {
                    PlayCinematicAnim();
                }
                else
                {
                    SetPlayerPos();
                }
                break;

            // An unlisted value neither plays the cinematic nor positions the player.
            default:
                break;
        }
    }

    /// <summary>
    /// Marks the CinematicEvent as playing, runs the optional StartPosOperation and applies the
    /// entry's camera boundaries before the clip starts. Player positioning then waits for
    /// AnimPlayed.
    /// </summary>
    void PlayCinematicAnim()
    {
        if (GetComponent<CinematicEvent>())
        {
            GetComponent<CinematicEvent>().b_isPlaying = true;
        }

        if (startoper != null)
        {
            startoper.StartPosOperate();
        }

        StartPos[Singleton<StaticDataManager>.Instance.n_StartPos].GetComponent<ProCamera2DTriggerBoundaries>().SetBoundaries();
        anim.Play(str_AnimName);
    }

    /// <summary>
    /// Passed as the fade-in callback in Start. It picks a jump or a walk from the entry's PosData
    /// and the static b_JumpToLeft flag.
    /// </summary>
    public void FadeInEnd()
    {
        // FadeIn이 끝났을 때 할 동작들.
        Singleton<PlayerBase>.Instance._Mover.b_isJumpHighest = false;
        Singleton<PlayerBase>.Instance.InitPlayerBeforeMoveScene();
        // FadeIn이 끝나고, 동작 (캐릭터가 stop이 아닌 move이면)
        if (scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.b_UseJump)
        {
            if (StaticDataManager.b_JumpToLeft)
            {
                JumpPlayerToTargetPos_Left();
            }
            else
            {
                JumpPlayerToTargetPos();
            }

        }
        else
        {
            MovePlayerToTargetPos();
        }

        // Restores the camera smoothing that Start and SetPlayerPos set to zero.
        Singleton<ProCameraController>.Instance.SetCameraSmooth();

        // Scene-specific hook for start index 2 of "Ch3_19". It needs an active object named "DMT"
        // that has a DemoTutorialFindCheck.
        if (Singleton<StaticDataManager>.Instance.n_StartPos == 2 && Singleton<StaticDataManager>.Instance.str_CurrentSceneName.Equals("Ch3_19"))
        {
            GameObject.Find("DMT").GetComponent<DemoTutorialFindCheck>().OnTuto();
        }
    }

    /// <summary>
    /// Resets time scale to 1, applies camera boundaries, handles a warp entry, then places the
    /// player by entry type and snaps the camera to them.
    /// </summary>
    void SetPlayerPos()
    {
        Singleton<TimeManager>.Instance.PlayTimeScale(1f);

        // List에 추가해넣은 boundary 초기화시켜줌.
        StartPos[Singleton<StaticDataManager>.Instance.n_StartPos].GetComponent<ProCamera2DTriggerBoundaries>().SetBoundaries();

        if (b_UseWarpGate)
        {
            // With no WarpGate in the scene, the warp flag is cleared here and in
            // StaticDataManager, so MovePlayerToTargetPos later skips the fade-in coroutine.
            if (FindObjectOfType<WarpGate>() != null)
            {
                FindObjectOfType<WarpGate>().PlayWarpedGate();
                // Hides the player's sprites and hair particles. PlayerAlphaSet, started in
                // MovePlayerToTargetPos under the same flag, fades them back.
                SetPlayerColorClear();
            }
            else
            {
                b_UseWarpGate = false;
                Singleton<StaticDataManager>.Instance.b_UseWarpGate = false;
            }
        }

        // Only the current entry's boundaries are marked as starting boundaries; all others are
        // cleared first.
        if (b_UseDifferentStartBoundary)
        {
            for (int i = 0; i < StartPos.Length; i++)
            {
                StartPos[i].GetComponent<ProCamera2DTriggerBoundaries>()._setAsStartingBoundaries = false;
            }

            StartPos[Singleton<StaticDataManager>.Instance.n_StartPos].GetComponent<ProCamera2DTriggerBoundaries>()._setAsStartingBoundaries = true;
        }


        // Jump entries start at StartPosLeft when jumping left and at StartPos otherwise, facing
        // the jump direction.
        if (scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.b_UseJump)
        {
            if (StaticDataManager.b_JumpToLeft)
            {
                Singleton<PlayerBase>.Instance._Mover.FlipTo(false);
                Singleton<PlayerBase>.Instance.transform.position = scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.StartPosLeft.position;
            }
            else
            {
                Singleton<PlayerBase>.Instance._Mover.FlipTo(true);
                Singleton<PlayerBase>.Instance.transform.position = scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.StartPos.position;
            }

        }
        else if (scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.b_isMoveDowned)
        {
            // Clears every ground checker so none reports ground at the moment the player is
            // placed at a downward entry.
            for (int i = 0; i < Singleton<PlayerBase>.Instance._Mover._GroundChecker.Length; i++)
            {
                Singleton<PlayerBase>.Instance._Mover._GroundChecker[i].b_isOnGround = false;
            }

            Singleton<PlayerBase>.Instance.transform.position = scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.StartPos.position;
        }
        else
        {
            // moveToTarget이 아닌 걷거나 뛸 때
            if (cameraPosSetter)
            {
                // 캠 세팅 포지션을 이동해 준 경우
                Singleton<PlayerBase>.Instance.transform.position = cameraPosSetter.playerStartPos[Singleton<StaticDataManager>.Instance.n_StartPos];
                // cameraPosSetter arrays are indexed by n_StartPos, so they need an entry per
                // start point.
                Singleton<ProCameraController>.Instance.SetCameraPostion(cameraPosSetter.cameraStartPos[Singleton<StaticDataManager>.Instance.n_StartPos]);
            }
        }

        // Unity's overloaded bool test is false when the PlayerBase object has been destroyed.
        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance.InitPlayerObject();
            Singleton<PlayerBase>.Instance._Mover.InitMover();
        }

        // 카메라 위치 설정
        Singleton<ProCameraController>.Instance.CameraRemoveAllTarget();
        Singleton<ProCameraController>.Instance.AddCameraTarget(Singleton<PlayerBase>.Instance.transform);
        Singleton<ProCameraController>.Instance.SetCameraSmooth_Zero();
        // The camera snaps to the player with zero smoothing, and smoothing returns after 0.5 s.
        // Invoke finds the method by its name string, so renaming SetCamSmoothness stops it being
        // called.
        Invoke("SetCamSmoothness", 0.5f);
    }

    void SetCamSmoothness()
    {
        Singleton<ProCameraController>.Instance.SetCameraSmooth();
    }

    /// <summary>
    /// Forces a walk from the entry's StartPos to its TargetPos. MoveToTargetPosStopFunction runs
    /// on arrival and ends the scene move.
    /// </summary>
    public void MovePlayerToTargetPos()
    {
        if (b_UseCustomMoveToTarget)
        {
            if (b_UsePlayerMoveToTarget[Singleton<StaticDataManager>.Instance.n_StartPos])
            {
                Singleton<PlayerForceMove>.Instance.MoveToTargetPos_Func(scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.StartPos, scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.TargetPos, MoveToTargetPosStopFunction);
            }
            else
            {
                // With forced walking turned off for this entry, the walk is stopped and the scene
                // move ends at once.
                Singleton<PlayerForceMove>.Instance.StopMove();
                Singleton<KeyMappingManager>.Instance.SceneMoveEnd();
            }
        }
        else
        {
            Singleton<PlayerForceMove>.Instance.MoveToTargetPos_Func(scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.StartPos, scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.TargetPos, MoveToTargetPosStopFunction);
        }

        if (b_UseWarpGate)
        {
            // The flags are cleared right after the fade starts, so the next scene load does not
            // treat its entry as a warp.
            _PlayerAlphaSet = StartCoroutine(PlayerAlphaSet());
            b_UseWarpGate = false;
            Singleton<StaticDataManager>.Instance.b_UseWarpGate = false;
        }


    }

    public void MoveToTargetPosStopFunction()
    {
        Singleton<PlayerForceMove>.Instance.StopMove();
        Singleton<KeyMappingManager>.Instance.SceneMoveEnd();
    }

    /// <summary>
    /// Simulates a held right arrow on PlayerBase after one frame end; MoveLeft does the same for
    /// the left arrow.
    /// </summary>
    IEnumerator MoveRight()
    {
        yield return new WaitForEndOfFrame();
        Singleton<PlayerBase>.Instance.b_HorizontalDown = true;
        Singleton<PlayerBase>.Instance.b_Keypressed_RightArrow = true;
    }
    IEnumerator MoveLeft()
    {
        yield return new WaitForEndOfFrame();
        Singleton<PlayerBase>.Instance.b_HorizontalDown = true;
        Singleton<PlayerBase>.Instance.b_Keypressed_LeftArrow = true;

    }

    public void JumpPlayerToTargetPos()
    {
        Singleton<PlayerBase>.Instance._Mover.FlipTo(true);
        Singleton<PlayerBase>.Instance.transform.position = scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.StartPos.position;
        Singleton<PlayerForceMove>.Instance.JumpToTargetPos(scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.StartPos, scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.TargetPos);
    }

    /// <summary>
    /// Falls back to the rightward jump when either left-side point is unassigned.
    /// </summary>
    public void JumpPlayerToTargetPos_Left()
    {
        if (scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.StartPosLeft != null && scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.TargetPosLeft != null)
        {
            Singleton<PlayerBase>.Instance._Mover.FlipTo(false);
            Singleton<PlayerBase>.Instance.transform.position = scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.StartPosLeft.position;
            Singleton<PlayerForceMove>.Instance.JumpToTargetPos(scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.StartPosLeft, scenemover[Singleton<StaticDataManager>.Instance.n_StartPos].PosData.TargetPosLeft);
        }
        else
        {
            JumpPlayerToTargetPos();
        }
    }
    #endregion

    /// <summary>
    /// Public route out of a cinematic: it records that the clip played so it is not replayed, then
    /// positions the player normally.
    /// </summary>
    public void AnimPlayed()
    {
        b_AnimPlayed = true;

        if (GetComponent<CinematicEvent>())
        {
            GetComponent<CinematicEvent>().b_isPlaying = true;
        }

        SetPlayerPos();
    }


    /// <summary>
    /// Reapplies the entry's stored facing and stops any forced move.
    /// </summary>
    void SkipSetPlayerPos()
    {

        if (b_LookRight[Singleton<StaticDataManager>.Instance.n_StartPos] == true)
        {
            Singleton<PlayerBase>.Instance._Mover.ForceFlipTo(true);
        }
        else
        {
            Singleton<PlayerBase>.Instance._Mover.ForceFlipTo(false);
        }
        Singleton<PlayerForceMove>.Instance.StopMove();
    }


    // Ch1_19 텔레포템 사용으로 워프될 때. -> 워프 게이트 말고 이중 출력을 없애버리니까 캐릭터가 돌아옴.
    void SetPlayerColorClear()
    {
        // Caches the renderers and the hair particle system that PlayerAlphaSet later fades. That
        // coroutine depends on this having run first.
        tmpSpr = Singleton<PlayerBase>.Instance._Renderer;
        tmpPart = Singleton<PlayerBase>.Instance._Effector.HairSoul.GetComponent<ParticleSystem>();
        for (int i = 0; i < tmpSpr.Length; i++)
        {
            tmpSpr[i].color = Color.clear;
        }
        tmpPart.startColor = Color.clear;
    }

    // StartCoroutine 변수에 놓고, Stop 걸어줄거임.(타일 보이는 경우 방지)
    public IEnumerator PlayerAlphaSet()
    {
        // Runs while CustomMath.AisBiggerThanB(1.5f, timer) holds. Each frame every sprite's alpha
        // rises by 0.02 and its RGB is set to white, so a sprite at 0 reaches 1 after 50 frames.
        float timer = 0;
        while (CustomMath.AisBiggerThanB(1.5f, timer))
        {
            // Time.deltaTime already reflects timeScale, so the product shrinks twice over: at a
            // timeScale of 0.5 the timer advances at a quarter of real time.
            timer += Time.deltaTime * Time.timeScale;
            for (int i = 0; i < tmpSpr.Length; i++)
            {
                tmpSpr[i].color = new Color(1, 1, 1, tmpSpr[i].color.a + 0.02f);
                // Inside the renderer loop, the particle alpha rises 0.02 per renderer per frame,
                // for example 0.08 per frame with four renderers.
                tmpPart.startColor = new Color(1, 1, 1, tmpPart.startColor.a + 0.02f);
            }
            yield return null;
        }
    }
}

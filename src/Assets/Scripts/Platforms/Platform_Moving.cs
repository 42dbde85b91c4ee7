/*
 * Moves a platform along an ordered list of Transform waypoints with iTween, wrapping back to the
 * first after the last. Each frame Update moves, pauses or resumes it according to
 * e_platformmovingtype: always, only while the player stands on it, or while b_isSwitchOn is set.
 * MovePlatform starts one tween per leg and uses b_isMoving to avoid starting another until the
 * position equals the target, then moves n_CurrentTarget on. Awake registers with StopManager so
 * StopObject and Resume can pause and continue the tween.
 */
using FMODUnity;
using UnityEngine;

public class Platform_Moving : MonoBehaviour, StopInterface
{
    /// <summary>
    /// Filled on first use by the platformbase getter; it stays null when no Platform_Base is
    /// attached.
    /// </summary>
    private Platform_Base mPlatformbase;

    private bool isStopUI;

    public Platform_Base platformbase
    {
        get
        {
            if (mPlatformbase == null)
            {
                mPlatformbase = GetComponent<Platform_Base>();
            }
            return mPlatformbase;
        }
    }


    [Tooltip("플랫폼이 움직이는 조건 (항상/플레이어가 밟았을때/스위치로 켜짐")]
    public E_Platform_MovingType e_platformmovingtype;
    [Tooltip("시간을 이용한 가속이동 / 속도를 이용한 등속이동")]
    public bool b_UseAccelation;
    [Tooltip("n회 이동후 스위치 꺼짐 (-값, 0이면 무한이동) 스위치 이용할때만 씀")]
    public int n_SwitchMoveTo; // n회 이동후 스위치 꺼짐 (-값, 0이면 무한이동)
    [Tooltip("시간 이용할때만 씀")]
    public float f_MoveTime; // 이동 시간
    [Tooltip("속도 이용할때만 씀")]
    public float f_MoveSpeed; // 이동 속도
    public float f_DelayTime;
    public Transform[] Tr_MoveToThisPos; // 순서대로 목적지 위치 저장
    public int n_CurrentTarget;// 현재 이동할 목적지

    [Header("상태")]
    public bool b_isPaused; // 잠깐 정지 했나?
    public bool b_isMoving; // 움직이는중인가?
    public bool b_isReverseMoving; // 역재생인가?
    public bool b_isSwitchOn; // 음 스위치에 의해 움직이나?

    [Header("보스방 막는 창살 버그막기전용")]
    public bool b_BlockPlayerOn; //걍 플레이어 밟으면 일단 벽으로 인식

    [Header("움직일때 소리")]
    public string str_SFXMoveStartLoc;
    public bool b_UseIndividualSound;
    public string[] str_SFXIndiviualLoc;


    private Vector2 oldVelocity;
    private float oldGravityScale;

    private int stoptime = 1;

    /// <summary>
    /// Also used by Platform_Disappeared, which reads only e_Always and e_OnlyPlayerOn.
    /// </summary>
    public enum E_Platform_MovingType
    {
        e_Always, e_OnlyPlayerOn, e_Switch, e_DontMove
    }

    private void Awake()
    {
        SetStopInterFace();
    }

    public void SetStopInterFace()
    {
        Singleton<StopManager>.Instance.AddStopInterface(this);
    }

    private void Start()
    {
        Init();
    }

    // Update is called once per frame
    private void Update()
    {
        switch (e_platformmovingtype)
        {
            case E_Platform_MovingType.e_Always:
                MovePlatform();
                break;
            case E_Platform_MovingType.e_OnlyPlayerOn:
                if (platformbase.b_isPlayerOn)
                {
                    // While the player is on it a paused tween is resumed, otherwise legs keep
                    // being driven; once the player leaves it is paused a single time.
                    if (b_isPaused) { ResumMove(); }
                    else { MovePlatform(); }
                }
                else
                {
                    if (!b_isPaused) { PauseMove(); }
                }
                break;
            case E_Platform_MovingType.e_Switch:
                if (b_isSwitchOn)
                {
                    if(n_SwitchMoveTo >= 0)
                    {
                        if(n_CurrentTarget == n_SwitchMoveTo)
                        {
                            if (b_isPaused) { ResumMove(); }
                            else { MovePlatform(); }
                        }
                    }
                    else
                    {
                        if (b_isPaused) { ResumMove(); }
                        else { MovePlatform(); }
                    }
                }
                else
                {
                    if (!b_isPaused) { PauseMove(); }
                }
                break;
            case E_Platform_MovingType.e_DontMove:
                break;
        }
    }

    public void Init() //맨 첨에 초기화 및, 시작 지점으로 워프
    {
        b_isMoving = false;
        b_isPaused = false;
        n_CurrentTarget = 0;
        if(Tr_MoveToThisPos.Length > 0)
        {
            // Starting on waypoint 0 means the first MovePlatform call finds that target already
            // reached and moves on to index 1.
            transform.position = Tr_MoveToThisPos[0].position;
        }
    }
    private void MovePlatform()
    {
        // Unity's Vector3 equality allows a tiny tolerance, so arrival is seen once iTween brings
        // the platform onto the target.
        if (transform.position != Tr_MoveToThisPos[n_CurrentTarget].position) //목적지랑 현재위치 다를때
        {
            if (!b_isMoving) //이동중 판별
            {
                // Camera shake is triggered once at the start of each leg when Platform_Base asks
                // for it.
                if (platformbase != null && platformbase.b_isMoveShake) { CameraEffectManager.OnBlockWallMoveEffect(this.transform.position); }
                //iTween 등록해서 다시 판별 방지
                if (GetComponent<iTween>() == null)
                {
                    //이동

                    if (b_UseAccelation)
                    {
                        // Time mode: each leg takes f_MoveTime after an f_DelayTime wait, whatever
                        // its length.
                        iTween.MoveTo(this.gameObject, iTween.Hash("name", "platformmove", "position", Tr_MoveToThisPos[n_CurrentTarget].transform.position, "time", f_MoveTime, "easeType", "Linear", "delay", f_DelayTime));
                    }
                    else
                    {
                        // Speed mode: each leg's duration grows with its distance at f_MoveSpeed.
                        iTween.MoveTo(this.gameObject, iTween.Hash("name", "platformmove", "position", Tr_MoveToThisPos[n_CurrentTarget].transform.position, "speed", f_MoveSpeed, "easeType", "Linear", "delay", f_DelayTime));
                    }
                    if(platformbase != null)
                    {
                        if (b_UseIndividualSound)
                        {
                            // Indexed by target, so str_SFXIndiviualLoc needs an entry for each
                            // waypoint used.
                            platformbase.PlayAudio(str_SFXIndiviualLoc[n_CurrentTarget]);
                        }
                        else
                        {
                            platformbase.PlayAudio(str_SFXMoveStartLoc);
                        }
                    }
                }

                // Set even when an iTween component already exists, so no second tween starts
                // until arrival clears it.
                b_isMoving = true;//move중..
                b_isReverseMoving = false;
            }
        }
        else
        {
            b_isMoving = false; //목적지랑 현재위치랑 같으면 이동 판별 종료
            // With three waypoints the target runs 0, 1, 2, 0 and so on.
            if (n_CurrentTarget < Tr_MoveToThisPos.Length-1) // 목적지 도달시 target 1 증가
            {
                n_CurrentTarget++;
            }
            else // 목적지 다 돈경우 0으로 초기화
            {
                n_CurrentTarget = 0;
            }
        }
    }
    public void MoveByOuter()
    {
        MovePlatform();
    }
    public void StopMove()
    {
        iTween.Stop(this.gameObject);
    }
    /// <summary>
    /// Puts the target back to n_SwitchMoveTo and clears b_isMoving so a tween toward it can start
    /// at once, unless an iTween component is still present.
    /// </summary>
    public void StopAndReMove()
    {
        n_CurrentTarget = n_SwitchMoveTo;
        b_isMoving = false;
        MovePlatform();
    }
    public void ResumMove()
    {
        iTween.Resume(this.gameObject);
        b_isPaused = false;
    }
    /// <summary>
    /// Clearing b_isMoving here lets MovePlatform start a fresh leg if the tween ends while paused.
    /// </summary>
    public void PauseMove()
    {
        iTween.Pause(this.gameObject);
        b_isPaused = true;
        b_isMoving = false;
    }

    /// <summary>
    /// StopManager callback; it pauses the tween the same way the player-off pause does.
    /// </summary>
    public void StopObject()
    {
        isStopUI = true;
        stoptime = 0;
        PauseMove();
    }

    public void Resume()
    {
        isStopUI = false;
        stoptime = 1;
        ResumMove();
    }

}

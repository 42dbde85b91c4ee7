/*
 * Moves the player from this boundary to the spawn point of a paired TargetBoundaryMover in the
 * same scene. BoundaryMoverOperate optionally fades out and calls SetPlayerPos, which turns the
 * player and places them on the target's StartPos or position. SetPlayerPos then either fades in,
 * starts a timed camera sequence, or goes straight to MovePlayerToTargetPos. That last step hands
 * a walk or jump to PlayerForceMove and switches the target boundary off for half a second. Fading
 * follows the target's PosData, while the facing, delay, camera and jump settings come from this
 * object.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class BoundaryMover : MonoBehaviour
{
    //기본 정보

    private ProCamera2D procam;

    [System.Serializable]
    public struct PlayerPosData
    {
        [Tooltip("캐릭터가 나오는 위치 (설정 안하면 이 게임Obj의 중앙)")]
        public Transform StartPos;                //처음 나타나는 위치 설정 / 혹은 자신 중앙
        [Tooltip("캐릭터가 나온 후 입력불가 상태로 이동하는 위치 (설정 안하면 이동 안함)")]
        public Transform TargetPos;              //움직이는 목표 지점 / 혹은 아무 동작 안함
        [Tooltip("페이드인 사용 여부")]
        public bool b_UseFadeInOut;               //Fade 사용 유무 : false인 경우 바로 실행
    }

    [Header("Scene 이동이 아닌 한 Scene에서 다른 위치로 이동 하고 싶을때 사용")]
    public BoundaryMover TargetBoundaryMover;

    [Header("Ch7 하수구 이동 전용")]
    [Header("점프 사용")]
    public bool b_UseJump;
    //점프 관련
    [Header("Delay 사용")]
    public bool b_UseDelay;
    public bool b_isDelay;
    public float f_DelayTime;                     //지연시간
    private float f_DelayTimer;                   //지연시간체크 타이머
    [Header("카메라 이동 사용 (Delay랑 같이 사용)")]
    public bool b_UseCamMove;                     //Delay가 사용중일 경우 카메라 이동에 대해 사용가능
    //카메라 관련
    private bool isCamMoving;
    private bool isMovingtoTarget;                      //카메라 무브투가 전달중일 경우 트랜스폼 갱신 X하기
    public Transform tr_Cam;                          //카메라 이동시킬 객체
    public Transform tr_CamPos_Start;                 //카메라 최초시작 위치
    public Transform[] tr_CamPos;                     //카메라 과정 별 이동할 목표 위치
    public float[] f_MoveTime;                        //카메라 과정 별 이동에 걸리는 시간 체크
    public int n_CurTarget;                           //카메라 최종 위치

    //기모으기 카메라연출용 빛
    private float f_CamSmoothX;
    private float f_CamSmoothY;
    public GameObject obj_CamLight;

    //플레이어 위치 정보
    public PlayerPosData PosData;

    /// <summary>
    /// True when this mover's TargetPos lies to the right of its StartPos, or of this object when
    /// StartPos is unset; false when TargetPos is unset.
    /// </summary>
    private bool b_isTargetRight;                         //효과 객체 국한 방향 설정 (사용 안할 경우 무시해도 됨)

    // Use this for initialization
    void Start()
    {
        procam = ProCamera2D.Instance;

        if (obj_CamLight != null)
            obj_CamLight.SetActive(false);

        if (PosData.TargetPos != null && (PosData.StartPos != null ? PosData.StartPos.position.x : transform.position.x) < PosData.TargetPos.position.x)
        {
            b_isTargetRight = true;
        }
        else
        {
            b_isTargetRight = false;
        }

        // Saves the camera's follow smoothness so SetcamSmoothOriginal can restore it after
        // SetCamSmoothZero; the zero and restore calls come in pairs around each camera target
        // swap.
        f_CamSmoothX = procam.HorizontalFollowSmoothness;
        f_CamSmoothY = procam.VerticalFollowSmoothness;

    }

    private void SetCamSmoothZero()
    {
        procam.HorizontalFollowSmoothness = 0f;
        procam.VerticalFollowSmoothness = 0f;
    }

    private void SetcamSmoothOriginal()
    {
        procam.HorizontalFollowSmoothness = f_CamSmoothX;
        procam.VerticalFollowSmoothness = f_CamSmoothY;
    }


    // Update is called once per frame
    void Update()
    {
        //딜레이 체크
        if (b_UseDelay && b_isDelay)
        {
            // Counts frame time while a delay is pending. Once the timer passes f_DelayTime, the
            // camera follows the player again, the player is moved from the parked spot to the
            // target boundary's own position, and MovePlayerToTargetPos runs. Example: an
            // f_DelayTime of 2 ends the wait on the first frame after 2 s.
            if (f_DelayTimer > f_DelayTime)
            {
                b_isDelay = false;
                f_DelayTimer = 0f;

                SetCamSmoothZero();

                procam.RemoveAllCameraTargets(0f);
                procam.AddCameraTarget(PlayerBase.Instance.transform, 1f, 1f, 0f);

                SetcamSmoothOriginal();

                PlayerBase.Instance.transform.position = TargetBoundaryMover.transform.position;

                MovePlayerToTargetPos();
            }
            else
            {
                f_DelayTimer += Time.deltaTime;
            }
        }
        //카메라 이동
        if (isCamMoving)
        {
            // Starts one iTween move per camera position and schedules GoToNextTarget after the
            // same duration. isMovingtoTarget stops a second move from starting in the meantime,
            // and once n_CurTarget passes the last index nothing more starts. f_MoveTime needs an
            // entry for each position. Example: times of 1 and 1.5 reach the final position after
            // about 2.5 s.
            if (n_CurTarget < tr_CamPos.Length)
            {
                if (isMovingtoTarget == false)
                {
                    iTween.MoveTo(tr_Cam.gameObject, tr_CamPos[n_CurTarget].position, f_MoveTime[n_CurTarget]);
                    Invoke("GoToNextTarget", f_MoveTime[n_CurTarget]);
                    isMovingtoTarget = true;

                    if (obj_CamLight != null)
                    {
                        obj_CamLight.SetActive(true);
                        // The light is placed at this boundary, not at the camera.
                        obj_CamLight.transform.position = this.transform.position;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the camera sequence.
    /// </summary>
    public void GoToNextTarget()
    {
        isMovingtoTarget = false;
        n_CurTarget++;
    }

    //캐릭터 화면에 나타나게 하기
    public void SetPlayerPos()
    {

        // The direction is recomputed on each call, so changes to this mover's positions after
        // Start are used.
        if (PosData.TargetPos != null && (PosData.StartPos != null ? PosData.StartPos.position.x : transform.position.x) < PosData.TargetPos.position.x)
        {
            b_isTargetRight = true;
        }
        else
        {
            b_isTargetRight = false;
        }

        if (b_isTargetRight)
        {
            PlayerBase.Instance._Mover.FlipTo(true);
        }
        else
        {
            PlayerBase.Instance._Mover.FlipTo(false);
        }

        if (TargetBoundaryMover.PosData.StartPos != null)
        {
            PlayerBase.Instance.transform.position = TargetBoundaryMover.PosData.StartPos.position;
        }
        else
        {
            PlayerBase.Instance.transform.position = TargetBoundaryMover.gameObject.transform.position;
        }

        // Input is blocked and movement stopped for the fade-in; MovePlayerToTargetPos runs only
        // when the fade-in ends.
        if (TargetBoundaryMover.PosData.b_UseFadeInOut)
        {
            PlayerBase.Instance.BlockInPut();
            PlayerBase.Instance._Mover.StopMoving();

            Singleton<FadeCanvas>.Instance.PlayFadeIn_Usefunc(MovePlayerToTargetPos);
        }
        else
        {
            // The delay path is taken only without fading. The camera follows tr_Cam from
            // tr_CamPos_Start through the sequence while the player is parked at (9999, 9999)
            // until Update's timer ends; the timer and the camera moves run independently.
            if (b_UseDelay)
            {
                b_isDelay = true;

                SetCamSmoothZero();

                procam.RemoveAllCameraTargets(0f);
                tr_Cam.transform.position = tr_CamPos_Start.transform.position;
                procam.AddCameraTarget(tr_Cam, 1f, 1f, 0f);

                SetcamSmoothOriginal();

                isCamMoving = true;
                n_CurTarget = 0;
                PlayerBase.Instance.transform.position = new Vector2(9999, 9999);
            }
            else
            {
                MovePlayerToTargetPos();
            }

        }
    }

    public void MovePlayerToTargetPos()
    {
        if (obj_CamLight != null)
        {
            obj_CamLight.SetActive(false);
        }

        // Records the foot height as the jump start height before the forced move begins.
        PlayerBase.Instance._Mover.f_JumpStartPos = PlayerBase.Instance._Mover.FootPos.transform.position.y;

        if (b_UseJump)
        {
            PlayerBase.Instance._Mover.Land();
            PlayerForceMove.Instance.JumpToTargetPos(TargetBoundaryMover.PosData.StartPos, TargetBoundaryMover.PosData.TargetPos);
        }
        else
        {
            PlayerForceMove.Instance.MoveToTargetPos(TargetBoundaryMover.PosData.StartPos, TargetBoundaryMover.PosData.TargetPos);
        }

        // Keeps the target boundary inactive for the first 0.5 s after the move starts;
        // SetEnableTargetBoundary is invoked by name to switch it back on.
        TargetBoundaryMover.gameObject.SetActive(false);

        Invoke("SetEnableTargetBoundary", 0.5f);
    }

    public void SetEnableTargetBoundary()
    {
        TargetBoundaryMover.gameObject.SetActive(true);
    }

    /// <summary>
    /// With fading on the target, SetPlayerPos runs once the screen is fully black and then starts
    /// the fade-in itself; otherwise it runs at once.
    /// </summary>
    public void BoundaryMoverOperate()
    {
        if (TargetBoundaryMover.PosData.b_UseFadeInOut)
        {
            PlayerBase.Instance.BlockInPut();
            PlayerBase.Instance._Mover.StopMoving();
            Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(SetPlayerPos);
        }
        else
        {
            SetPlayerPos();
        }
    }

}

/*
 * Runs the player character's 2D movement as a flag-driven state machine: ground, cliff, stair,
 * water and wall sensing, jumps, falls and landings, rolls, dashes, wall holds, Aide-only super
 * jumps, object carrying, camera look and character-type switching. Each action sets b_is* flags,
 * raises b_Blocked_* flags against conflicting actions and replays animation. Its Stop or End
 * counterpart lowers them again, often after an Invoke or coroutine timer. Per-type tuning and
 * collider layouts sit in playerstatus and playerColliders, indexed by (int)playertype and copied
 * into the current fields on init and on type change. Sensing and timer ticks are public, for the
 * owning player code to call each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using FMOD.Studio;
using Com.LuisPedroFonseca.ProCamera2D;

/// <summary>
/// As a StopInterface, StopObject and Resume toggle isStopUI and stoptime. isStopUI gates the
/// bodies of Update and FixedUpdate, and stoptime multiplies into most timers, so a stopped mover
/// freezes those countdowns without touching Time.timeScale. Several delays use Invoke with method
/// names given as strings, so renaming any Invoke target here breaks it silently at runtime.
/// </summary>
public class PlayerMover : MonoBehaviour, StopInterface {
    /// <summary>
    /// Extra downward speed that RollPlayerRight and RollPlayerLeft subtract only while b_isOnStair
    /// is set, through the 0/1 multiplier tmponstair. Example: with f_RollingDownSpeed 3 and a
    /// current y velocity of 0, a roll gives y -5 on a stair and -3 off it.
    /// </summary>
    private float f_StairPressDown = 2f;

    /// <summary>
    /// The int value of each type is used as an index into playerstatus, playerColliders,
    /// PlayerSprite-related sfx arrays and animation name arrays, so inspector arrays must follow
    /// this order: Lilly 0, Aide 1, Lilly_Umbrella 2, Lilly_Soul 3. FallingOperation reads
    /// playerstatus[2] directly for umbrella gliding, so it also depends on Lilly_Umbrella staying
    /// at index 2.
    /// </summary>
    public enum PlayerType
    {
        Lilly, Aide, Lilly_Umbrella, Lilly_Soul
    }

    /// <summary>
    /// Per-type collider layout that SetPlayerCol copies onto the live colliders and checker
    /// transforms. The checker arrays in each entry must be at least as long as Tr_GroundChecker,
    /// _GroundRayCaster and Tr_WallChecker, or SetPlayerCol throws when it indexes them.
    /// </summary>
    [System.Serializable]
    public struct PlayerColliders
    {
        public string Name;

        [Header("기본 Collider")]
        [Tooltip("플레이어 collider_Box 크기")]
        public Vector2 v_MainCol_BoxSize;
        [Tooltip("플레이어 collider_Box 위치")]
        public Vector2 v_MainCol_BoxOffset;
        [Tooltip("플레이어 발 collider_Box 크기")]
        public Vector2 v_BotCol_BoxSize;
        [Tooltip("플레이어 발 collider_Box 위치")]
        public Vector2 v_BotCol_BoxOffset;
        [Tooltip("플레이어 collider_Cap 크기")]
        public Vector2 v_MainCol_CapSize;
        [Tooltip("플레이어 collider_Cap 위치")]
        public Vector2 v_MainCol_CapOffset;
        [Tooltip("피격 collider 크기")]
        public Vector2 v_DamagedColSize;
        [Tooltip("피격 collider 위치")]
        public Vector2 v_DamagedColOffset;
        /// <summary>
        /// SetPlayerCol writes this into the ground checker transforms' localScale, not into a
        /// collider size. The matching offsets also position the _GroundRayCaster objects, shifted
        /// 0.2 to the left.
        /// </summary>
        [Tooltip("땅 체크 Collider 크기")]
        public Vector2[] v_GroundCheckerSize;
        [Tooltip("땅 체크 Collider 위치")]
        public Vector2[] v_GroundCheckerOffset;

        [Tooltip("발 체크 RayCaster 위치")]
        public Vector2 v_FootRayCaster_FrontPos;
        public Vector2 v_FootRayCaster_BackPos, v_FootRayCaster_PrePos;
        public float f_FootRayCaster_PreLength;

        [Tooltip("머리 위 체크 Collider 크기")]
        public Vector2[] v_HeadCheckerSize;
        [Tooltip("머리 위 체크 Collider 위치")]
        public Vector2[] v_HeadCheckerOffset;

        [Tooltip("절벽 위에 올라가 있을때 Collider 크기 (플레이어 Collider랑 맞추는게 좋음)")]
        public Vector2 v_CliffColliderSize;
        [Tooltip("절벽 위에 올라가 있을때 Collidr 위치 (플레이어 Collider랑 맞추는게 좋음)")]
        public Vector2 v_CliffColliderOffset;

        /// <summary>
        /// Besides setting the wall checkers, element 0 of the offsets is reused by WallHold and
        /// EndChangePlayerType. They move the player toward the wall by half of its x value.
        /// </summary>
        [Tooltip("벽 체크 Collider 크기")]
        public Vector2[] v_WallCheckerSize;
        [Tooltip("벽 체크 Collider 위치")]
        public Vector2[] v_WallCheckerOffset;

        [Tooltip("NPC 체크 Collider 크기")]
        public Vector2 v_NPCCheckerSize;
        [Tooltip("NPC 체크 Collider 위치")]
        public Vector2 v_NPCCheckerOffset;
    }

    /// <summary>
    /// Tuning per character type. InitMover_PlayerData copies most of it into the same-named
    /// "current" fields below. StartWaterMove, StopWaterMove, CarryObject, StopCarryObject,
    /// AddSpeed, ResetSpeed and ResetWallfallSpeed read entries straight from the array, so those
    /// paths always use the table values rather than the current ones.
    /// </summary>
    [System.Serializable]
    public struct PlayerStatus
    {
        public string Name;

        [Header("이동")]
        [Tooltip("기본 이동속도")]
        public float f_MovingSpeed;
        public float f_SpecificAddMovingSpeed;
        /// <summary>
        /// Copied into f_CliffFallTurnBlockTime, the time CliffFall keeps the player from moving
        /// back toward the ledge.
        /// </summary>
        public float f_CliffFallBlocktime;

        [Header("점프")]
        [Tooltip("점프해서 올라가는 속도")]
        public float f_JumpUpSpeed;
        [Tooltip("점프 한 후 점점 속도가 줄어듬")]
        public float f_JumpUpDecreaseRate;
        [Tooltip("최소 점프 높이")]
        public float f_JumpLeastPos;

        [Header("더블 점프")]
        [Tooltip("더블점프 해서 올라가는 속도")]
        public float f_DoubleJumpUpSpeed;
        [Tooltip("더블 점프 한 후 점점 속도가 줄어듬")]
        public float f_DoubleJumpUpDecreaseRate;
        [Tooltip("최소 더블 점프 높이")]
        public float f_DoubleJumpLeastPos;

        [Header("하강")]
        [Tooltip("점프 올라가는 속도가 이 수치보다 작아지면 하강을 시작함")]
        public float f_ChangeToFallSpeed;
        [Tooltip("하강을 시작할때 초기 속도")]
        public float f_JumpDownStartSpeed;
        [Tooltip("하강 속도가 점점 빨라짐")]
        public float f_JumpDownDecreaseRate;
        [Tooltip("최대 하강 속도")]
        public float f_MaxFallingSpeed;
        [Tooltip("하강 속도 변환 간격")]
        public float f_JumpDownChangeSpeed;

        [Header("구르기")]
        [Tooltip("구르기 쿨타임")]
        public float f_RollingCooltime;
        /// <summary>
        /// Copied into f_SpeRollingCooltimeReduce; the field names differ in spelling, so search
        /// both when tracing it.
        /// </summary>
        public float f_SpeRoolingCooltimeReduce;
        [Tooltip("구르는 속도")]
        public float f_RollingSpeed;
        /// <summary>
        /// Rolling speed changes in three steps in CoroutineRolling: Start until
        /// f_RollingTime_Start, Mid until f_RollingTime_Mid, then End for the rest of
        /// f_RollingTime.
        /// </summary>
        [Header("구르는 속도 3분할")]
        public float f_RollingSpeed_Start;
        public float f_RollingSpeed_Mid;
        public float f_RollingSpeed_End;
        [Tooltip("구르면서 아래로 내려가는 속도")]
        public float f_RollingDownSpeed;
        [Tooltip("구르는 시간")]
        public float f_RollingTime;
        [Header("구르는 시간 3분할")]
        public float f_RollingTime_Start;
        public float f_RollingTime_Mid;
        [Tooltip("구르기 예약 시간")]
        public float f_RollingReservedTime;

        [Header("대시")]
        [Tooltip("대시 쿨타임")]
        public float f_DashCooltime;
        public float f_SpeDashCooltimeReduce;
        [Tooltip("대시 속도")]
        public float f_DashSpeed;
        public float f_SpeDashSpeedAdd;
        [Tooltip("대시 시간")]
        public float f_DashTime;
        [Tooltip("대시 예약 시간")]
        public float f_DashReservedTime;

        [Header("벽타기")]
        [Tooltip("벽에서 미끄러지는 속도")]
        public float f_WallHoldFallingSpeed;
        [Tooltip("벽에서 미끄러지는 최대 속도")]
        public float f_MaxWallFallingSpeed;
        [Tooltip("벽을 잡고 있는 시간")]
        public float f_WallHoldTime;

        [Header("벽점프")]
        [Tooltip("벽점프 했을때 X축으로 자동 이동하는 시간")]
        public float f_WallJumpMovingTime;

        [Header("물 위 이동")]
        [Tooltip("물 위를 이동하는 속도")]
        public float f_WaterMovingSpeed;
        [Tooltip("물 위에서 점프하는 높이")]
        public float f_WaterJumpSpeed;
        public float f_WaterJumpUpDecreaseRate;

        [Header("오브젝트 옮기기")]
        [Tooltip("옮기는 속도")]
        public float f_CarryObjectSpeed;
    }

    //----------------------------------------------------------------------------

    public Rigidbody2D _Rigidbody;
    /// <summary>
    /// The owning player object. Every velocity change goes through player.VelocityChange, and
    /// animations, audio, attacks and status all go through its components.
    /// </summary>
    public PlayerBase player;
    /// <summary>
    /// Direct view of the Rigidbody2D velocity. Most code reads it here to keep one axis, for
    /// example player.VelocityChange(_Velocity.x, f_JumpUpSpeed), which changes only the vertical
    /// speed.
    /// </summary>
    public Vector2 _Velocity
    {
        get
        {
            return _Rigidbody.velocity;
        }
        set
        {
            _Rigidbody.velocity = value;
        }
    }

    /// <summary>
    /// Indexed by (int)playertype, so it needs one entry per PlayerType value in enum order.
    /// </summary>
    [Tooltip("플레이어의 이동 정보(이동속도, 점프속도 등등)")]
    public PlayerStatus[] playerstatus;
    [Tooltip("플레이어의 이미지")]
    public GameObject[] PlayerSprite;

    /// <summary>
    /// Indexed by (int)playertype in SetPlayerCol and in the wall-hold position nudge.
    /// </summary>
    [Header("Collider")]
    [Tooltip("플레이어에 있는 Collider들 정보")]
    public PlayerColliders[] playerColliders;
    //--------------
    [Tooltip("플레이어 Collider")]
    public BoxCollider2D MainCollider_Box;
    public BoxCollider2D BotCollider_Box;
    public CapsuleCollider2D MainCollider_Cap;
    [Tooltip("피격판정 Collider")]
    public CapsuleCollider2D DamagedCollider;
    [Tooltip("땅 체크 Collider")]
    public Transform[] Tr_GroundChecker;
    /// <summary>
    /// Checker roles as used by GroundCheck: [0] decides grounding and holds the touched collider
    /// and ground type, [3] together with [1] or [2] decides front or back cliff edges, and [4]
    /// feeds the animator's WeaponGroundChecker bool. With [0] off but [1] or [2] on, GroundCheck
    /// starts a cliff fall.
    /// </summary>
    public GroundChecker[] _GroundChecker;
    /// <summary>
    /// Elements [0] and [1] are read for n_GroundType 2, which marks stairs. Element [0]'s target
    /// is the platform that Land and HighLand tell to change layer or disappear.
    /// </summary>
    public GroundRayCastScript[] _GroundRayCaster;
    public LandPosRayCastScript _LandPosRayCaster;
    public GroundRayCastScript _FootRayCaster_Front;
    public GroundRayCastScript _FootRayCaster_Back;
    /// <summary>
    /// Its f_Length is set per type by SetPlayerCol from f_FootRayCaster_PreLength.
    /// </summary>
    public GroundRayCastScript_Horizontal _FootRayCaster_Pre;
    [Tooltip("대시할때 지상과 최소한 어느정도 떨어져야 대시를함. ")]
    public GroundRayCastScript _FootRayCaster_DashLimit;
    [Tooltip("절벽 위에 올라갔을때 생기는 Collider")]
    public BoxCollider2D CliffCollider;
    [Tooltip("벽 체크 Collider")]
    public Transform[] Tr_WallChecker;
    /// <summary>
    /// WallCheck needs [0] and [2] together for b_isOnWall, and [1] alone for b_isOnBackWall.
    /// WallHold and WallFallOperation read [0].CurrentCol to find rail walls.
    /// </summary>
    public WallChecker[] _WallChecker;

    [Tooltip("우산 전용 머리위 방어 Collider")]
    public GameObject go_UmbrellaBlocker;

    [Tooltip("발판 체크용 Pos")]
    public Transform FootPos;
    [Tooltip("머리 체크용 Pos")]
    public Transform HeadPos;

    //--------------
    [Header("플레이어 교체")]
    [Tooltip("플레이어 타입")]
    public PlayerType playertype;
    [Tooltip("플레이어 변신하는 시간")]
    public float f_ChangePlayerTime;
    /// <summary>
    /// Raised by CoolTimeChecker_ChangePlayer once f_ChangePlayerCooltimer passes
    /// f_ChangePlayerCooltime. Only the type change resets the timer, and nothing in this class
    /// lowers the flag.
    /// </summary>
    public bool b_ChangePlayerCooltimeOn;
    [Tooltip("플레이어 변신 쿨타임")]
    public float f_ChangePlayerCooltime;
    /// <summary>
    /// Zeroed on each type change in ChangePlayerTypeToWithOutSound and advanced by
    /// CoolTimer_ChangePlayer.
    /// </summary>
    float f_ChangePlayerCooltimer;

    [Header("현재 정보")]
    [Tooltip("이동속도")]
    public float f_MovingSpeed;

    [Header("점프")]
    [Tooltip("점프해서 올라가는 속도")]
    public float f_JumpUpSpeed;
    [Tooltip("점프 한 후 점점 속도가 줄어듬")]
    public float f_JumpUpDecreaseRate;
    [Tooltip("최소 점프 높이")]
    public float f_JumpLeastPos;

    [Header("더블 점프")]
    [Tooltip("더블점프 해서 올라가는 속도")]
    public float f_DoubleJumpUpSpeed;
    [Tooltip("더블 점프 한 후 점점 속도가 줄어듬")]
    public float f_DoubleJumpUpDecreaseRate;
    [Tooltip("최소 더블 점프 높이")]
    public float f_DoubleJumpLeastPos;

    [Header("하강")]
    [Tooltip("점프 올라가는 속도가 이 수치보다 작아지면 하강을 시작함")]
    public float f_ChangeToFallSpeed;
    [Tooltip("하강을 시작할때 초기 속도")]
    public float f_JumpDownStartSpeed;
    [Tooltip("하강 속도가 점점 빨라짐")]
    public float f_JumpDownDecreaseRate;
    [Tooltip("최대 하강 속도")]
    public float f_MaxFallingSpeed;
    [Tooltip("하강 속도 변환 간격")]
    public float f_JumpDownChangeSpeed;
    /// <summary>
    /// Time since the last falling-speed step. It is only used when f_JumpDownChangeSpeed is above
    /// 0; otherwise the fall speed steps on every FallingOperation call.
    /// </summary>
    float f_JumpDownChangeTimer;
    /// <summary>
    /// f_PastFallPos is the y position sampled every f_PastFallPosTime seconds by FixedUpdate to
    /// notice a fall that has stopped moving without ground contact.
    /// </summary>
    [Tooltip("하강상태로 어딘가 걸렸는지 체크")]
    public float f_PastFallPos;
    public float f_PastFallPosTime;
    public float f_PastFallPosTimer;
    /// <summary>
    /// b_isFallJamedFix marks that a stuck fall was seen. b_isFallJamedFixing keeps
    /// ChangeColliderToBox from swapping back to the box collider until f_FallJamFixTimer exceeds
    /// f_FallJamFixTime.
    /// </summary>
    public bool b_isFallJamedFix;
    public bool b_isFallJamedFixing;
    public float f_FallJamFixTimer, f_FallJamFixTime;

    [Header("구르기")]
    [Tooltip("구르기 쿨타임")]
    public float f_RollingCooltime;
    public float f_SpeRollingCooltimeReduce;
    [Tooltip("구르는 속도")]
    public float f_RollingSpeed;
    [Tooltip("구르는 속도 (시작)")]
    public float f_RollingSpeed_Start;
    public float f_RollingTime_Start;
    [Tooltip("구르는 속도 (중간)")]
    public float f_RollingSpeed_Mid;
    public float f_RollingTime_Mid;
    [Tooltip("구르는 속도 (끝)")]
    public float f_RollingSpeed_End;
    [Tooltip("구르면서 아래로 내려가는 속도")]
    public float f_RollingDownSpeed;
    [Tooltip("구르는 시간")]
    public float f_RollingTime;
    [Tooltip("구르기 예약 시간")]
    public float f_RollingReservedTime;

    [Header("대시")]
    [Tooltip("대시 쿨타임")]
    public float f_DashCooltime;
    public float f_SpeDashCooltimeReduce;
    [Tooltip("대시 속도")]
    public float f_DashSpeed;
    public float f_SpeDashSpeedAdd;
    [Tooltip("대시 시간")]
    public float f_DashTime;
    public float f_SpeDashTimeAdd;
    [Tooltip("대시 예약 시간")]
    public float f_DashReservedTime;

    [Header("벽타기")]
    [Tooltip("벽에서 미끄러지는 속도")]
    public float f_WallHoldFallingSpeed;
    [Tooltip("벽에서 미끄러지는 최대 속도")]
    public float f_MaxWallFallingSpeed;
    [Tooltip("벽을 잡고 있는 시간")]
    public float f_WallHoldTime;

    [Header("벽점프")]
    [Tooltip("벽점프 했을때 X축으로 자동 이동하는 시간")]
    public float f_WallJumpMovingTime;

    [Header("물 위 이동")]
    public float f_WaterMovingSpeed;
    public float f_WaterJumpSpeed;
    public float f_WaterJumpUpDecreaseRate;

    [Header("오브젝트 옮기기")]
    [Tooltip("오브젝트의 위치 (오른쪽 True)")]
    public bool b_isCarryObjOnRight;
    [Tooltip("밀기,당기기 체크")]
    public bool b_isPulling;
    public bool b_isPushing;
    [Tooltip("옮기는 속도")]
    public float f_CarryObjectSpeed;
    /// <summary>
    /// 1 while on a stair and 0 otherwise. Roll methods multiply it by f_StairPressDown so the
    /// stair push is added without a branch.
    /// </summary>
    int tmponstair;
    /// <summary>
    /// Set by StopObject and cleared by Resume; while true, Update and FixedUpdate skip their
    /// bodies.
    /// </summary>
    private bool isStopUI;

    //--------------
    [Header("상태 체크")]
    public bool b_isOnGround;
    public bool b_isLanded;
    public bool b_isOnStair;
    public bool b_isOnCliff, b_isOnCliff_Front, b_isOnCliff_Back;
    public bool b_isCliffFall;
    public bool b_isInWater;
    public bool b_isInPoisonWater;
    public bool b_isOnWall;
    public bool b_isOnBackWall;

    [Header("행동 불가능")]
    public bool b_Blocked_ChangePlayerType;
    public bool b_Blocked_NPCTalk;
    public bool b_Blocked_Land;
    public bool b_Blocked_Move;
    public bool b_Blocked_Jump, b_Blocked_Fall, b_Blocked_DoubleJump, b_Blocked_DownJump, b_Blocked_Rolling, b_Blocked_Dash;
    public bool b_Blocked_WallHold, b_Blocked_WallJump;
    public bool b_Blocked_WaterMove;
    public bool b_Blocked_SuperJump, b_Blocked_WallSuperDash;
    public bool b_Blocked_KnockBack_Damaged;
    public bool b_Blocked_CarryObject;
    public bool b_Blocked_ChangeEff;
    public bool b_Blocked_MoveR, b_Blocked_MoveL;

    [Header("행동 중인 상태")]
    public bool b_isPlayerChanging;
    public bool b_isIdle;
    public bool b_isMoving;
    public bool b_ForcedMove;
    public bool b_isJumping, b_isJumpHighest;
    public bool b_isFalling, b_isFallingOper;
    public bool b_isFallPassBlocked;
    public bool b_isDoubleJumping;
    public bool b_isDownJumping;
    public bool b_isDashing;
    public bool b_isRolling;
    public bool b_isWallholding, b_isWallfalling, b_isWallJumping;
    public bool b_isWaterMoving;
    public bool b_isSuperJumpCharging, b_isWallSuperDashCharging, b_isSuperJumping, b_isWallSuperDashing;
    public bool b_isKnockBacking_Damaged_AddForce, b_isKnockBacking_Damaged;
    public bool b_IsHighLanding;
    public bool b_IsTurning;
    public bool b_IsStopMoving;
    public bool b_isCarryingObject;
    public bool b_isOnRail, b_isRailMoving, b_isRailWallMoving;

    [Header("좌우 반전")]
    public bool b_isFacingRight;
    /// <summary>
    /// +1 facing right, -1 facing left. Update and SetLocalScale keep it in step with
    /// b_isFacingRight, and CarryObject uses it to nudge the carried object.
    /// </summary>
    public int n_LRType;
    /// <summary>
    /// Flip and FlipTo do nothing while this is set. ForceFlipTo ignores it.
    /// </summary>
    public bool b_FlipBlocked;

    [Header("방향 전환")]
    public bool b_CanTurning;
    /// <summary>
    /// f_CliffFallTurnBlockTime is how long CliffFall blocks movement back toward the ledge.
    /// f_CliffFallJumpTime is how long b_CanCliffFallJump stays true after leaving a ledge.
    /// </summary>
    public float f_TurningTime, f_CliffFallTurnBlockTime;
    public float f_CliffFallJumpTime;
    /// <summary>
    /// Set while standing on stairs and cleared 0.2 s after leaving them through
    /// Invoke("UnBlockStairFlipFall"), so the flag outlives the stair contact briefly.
    /// </summary>
    public bool b_StairFlipFallBlock;
    public bool b_CanCliffFallJump;

    [Header("좌우이동")]
    public bool b_CanMove;
    /// <summary>
    /// When a move request arrives while movement is blocked, RequestMovePlayer stores the
    /// direction in n_ReservedLR and sets this. Update then retries every frame until the block
    /// lifts.
    /// </summary>
    public bool b_MoveReserved;
    public int n_ReservedLR;

    [Header("달리다 멈추기")]
    public bool b_CanStopMoving;
    /// <summary>
    /// x position recorded by StopIdle. The move methods compare it with f_StopMoveLength to decide
    /// whether a run was long enough for the stop animation.
    /// </summary>
    float f_MoveStartPos;
    [Tooltip("이만큼 이동하면 달리다 멈추는 애니메이션이 나옴")]
    public float f_StopMoveLength;
    /// <summary>
    /// Set once a landed run covers f_StopMoveLength; cleared by Idle and InitMover_State.
    /// </summary>
    bool b_IsMoreThanStopMove;

    [Header("점프")]
    public bool b_CanJump;
    /// <summary>
    /// Foot y position when the current jump began. CheckLeastJump measures the minimum jump height
    /// from it, and Land sets it to -10000.
    /// </summary>
    public float f_JumpStartPos;
    /// <summary>
    /// True while the jump has not yet risen f_JumpLeastPos (or f_DoubleJumpLeastPos) above its
    /// start. JumpUpOperation keeps the speed undecayed during that time, and CliffFall refuses to
    /// start.
    /// </summary>
    public bool b_IsLessThanLeastJump;

    [Header("점프 예약")]
    public bool b_JumpReserved;
    /// <summary>
    /// Set when a buffered jump fires on landing or at the end of a roll or dash, and cleared by
    /// StopJumping, StopDoubleJump and WallHold.
    /// </summary>
    public bool b_IsReservedJump;
    public float f_JumpReservedTime;
    /// <summary>
    /// Advanced by CoolTimer_JumpReserve; CoolTimeChecker_JumpReserve drops b_JumpReserved once it
    /// passes f_JumpReservedTime.
    /// </summary>
    float f_JumpReservedTimer;

    [Header("더블 점프")]
    public bool b_CanDoubleJump;
    [Tooltip("더블점프 횟수 제한 (지금은 작동안함)")]
    public int n_DoubleJumpLimit;
    /// <summary>
    /// Counted up by DoubleJump and reset to 0 by Jump, Land, CliffFall and StopDoubleJump. No
    /// check against n_DoubleJumpLimit uses it in this class.
    /// </summary>
    public int n_DoubleJumpCount;

    [Header("아래 점프")]
    public bool b_CanDownJump;
    [Tooltip("아래점프했을때 발판이 다시 원래 발판으로 돌아가는 시간")]
    public float f_DownJumpResetTime;
    /// <summary>
    /// b_AfterDownJump turns true f_DownJumpResetTime after a down jump, via Invoke("DownJumped").
    /// LandOperation refuses to land a down-jumping player before then, so the player is not caught
    /// by the platform just left.
    /// </summary>
    public bool b_AfterDownJump;
    public bool b_isDownJumped;

    Collider2D ColTmpPassingUp;
    Collider2D ColTmpPassingDown;
    /// <summary>
    /// Delay after which SetFallPassBlockTrue clears b_isFallPassBlocked again through Invoke.
    /// </summary>
    public float f_FallPassBlockTime;

    [Header("높은곳에서 착지")]
    public bool b_CanHighLanding;
    /// <summary>
    /// Foot y where the current fall began, set by Fall and Dash. FallingOperation flags a high
    /// landing once the player is f_HighLandingLength below it.
    /// </summary>
    public float f_FallStartPos;
    [Tooltip("이만큼 이동하면 높은곳에서 착지하는 애니메이션이 나옴")]
    public float f_HighLandingLength;
    /// <summary>
    /// Set during a fall that has dropped far enough; LandOperation then chooses HighLand over Land
    /// when b_CanHighLanding is set.
    /// </summary>
    public bool b_IsMoreThanHighLanding;
    [Tooltip("이 시간동안 못움직임")]
    public float f_HighLandingDelayTime;

    [Header("구르기")]
    public bool b_CanRolling;
    /// <summary>
    /// Despite its name, true means a roll is allowed: Rolling only runs while it is set, lowers it
    /// at once and zeroes f_RollingCooltimer. CoolTimeChecker_Roll raises it again.
    /// </summary>
    public bool b_RollingCooltimeOn;
    float f_RollingCooltimer;
    /// <summary>
    /// Buffered roll input. RollingReservedTimer clears it after f_RollingReservedTime, and both
    /// InitRollingReservedTime and InitDashReservedTime clear the roll and dash reservations
    /// together.
    /// </summary>
    public bool b_RollingReserved;
    public float f_RollingReservedTimer;

    [Header("대시")]
    public bool b_CanDash;
    [Tooltip("연속대시 만드려고 놓은거임 (아직 작동안함)")]
    public int n_DashLimit, n_DashCount;
    /// <summary>
    /// As with rolling, true means a dash is ready. Dash lowers it and CoolTimeChecker_Dash raises
    /// it only while grounded or on a wall.
    /// </summary>
    public bool b_DashCooltimeOn;
    float f_DashCooltimer;
    public bool b_DashReserved;
    public float f_DashReservedTimer;

    [Header("벽타기")]
    public bool b_CanWallHold;
    [Tooltip("벽 잡기 제한 만드려고 놓은거임 (아직 작동안함)")]
    public int n_WallHoldLimit;
    /// <summary>
    /// n_WallHoldCurrent and n_WallHoldCount both grow by one per WallHold and return to 0 on
    /// landing. CoroutineWallHold compares its captured count with n_WallHoldCurrent - 1 to act
    /// only for the latest hold.
    /// </summary>
    public int n_WallHoldCurrent, n_WallHoldCount;

    [Header("피격 넉백")]
    public float f_KnockBack_Damaged_Power_X;
    public float f_KnockBack_Damaged_Power_Y;
    public float f_KnockBack_Damaged_ForceTime;
    public float f_KnockBack_Damaged_EndTime;
    public bool b_KnockBack_Damaged;

    [Header("우산 하강 전용")]
    [Tooltip("키 홀드 : True, 토글형 : False")]
    public bool b_UseKeyHold_UmbrellaGlide;
    /// <summary>
    /// Set while gliding with the umbrella. FallingOperation then uses the umbrella entry
    /// playerstatus[2] for fall acceleration and cap, and high landings are not flagged.
    /// </summary>
    public bool b_isUmbrellaGliding;

    [Header("기도 (Save, StatusIncrease)")]
    public bool b_isTributing, b_isTributeEnd;

    //--------------
    [Header("이하 두꺼비 전용")]
    public bool b_CanChangePlayer;

    [Header("물속 이동")]
    public GameObject obj_WaterMoveLeg;
    public bool b_CanWaterMove;

    [Header("슈퍼 점프 (위로)")]
    public bool b_CanSuperJump;
    [Tooltip("슈퍼 점프(위로) 쿨타임")]
    public float f_SuperJumpCooltime;
    float f_SuperJumpCooltimer;
    public bool b_SuperJumpCooltimeOn;
    [Tooltip("슈퍼 점프(위로) 충전 시간")]
    public float f_SuperJumpChargetime;
    float f_SuperJumpChargetimer;
    public bool b_SuperJumpChargeFinished;
    [Tooltip("슈퍼 점프(위로) 이동 속도")]
    public float f_SuperJumpSpeed;
    [Tooltip("슈퍼 점프(위로) 이동 시간")]
    public float f_SuperJumpTime;

    [Header("슈퍼 점프(앞으로)")]
    public bool b_CanWallSuperDash;
    [Tooltip("슈퍼 점프(앞으로) 쿨타임")]
    public float f_WallSuperDashCooltime;
    float f_WallSuperDashCooltimer;
    public bool b_WallSuperDashCooltimeOn;
    [Tooltip("슈퍼 점프(앞으로) 충전 시간")]
    public float f_WallSuperDashChargetime;
    float f_WallSuperDashChargetimer;
    public bool b_WallSuperDashChargeFinished;
    [Tooltip("슈퍼 점프(앞으로) 이동 속도")]
    public float f_WallSuperDashSpeed;
    [Tooltip("슈퍼 점프(앞으로) 이동 시간")]
    public float f_WallSuperDashTime;

    [Header("오브젝트 움직이기")]
    public bool b_CanCarryObject;
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    public bool b_isToggleCarryObject;
    public GameObject CurrentCarryObject;
    /// <summary>
    /// Parent the carried object had before CarryObject reparented it under the player.
    /// StopCarryObject puts it back and nulls this. It is only captured when empty, so an object
    /// that had no parent is left unparented.
    /// </summary>
    public GameObject tmpGameObjToCarryObjsOriginalParent;

    [Header("위아래 바라보기")]
    public bool b_LookingOriginalPos;
    public bool b_LookUpPressed;
    /// <summary>
    /// Seconds the look-up input must be held before CheckLookUP returns true. f_LookUpAmount is
    /// the camera target's vertical offset while looking up.
    /// </summary>
    public float f_LookUpRequireTime;
    public float f_LookUpAmount;
    float f_LookUpRequireTimer;
    public bool b_LookDownPressed;
    public float f_LookDownRequireTime;
    public float f_LookDownAmount;
    float f_LookDownRequireTimer;
    //--------------
    [Header("플랫폼 체크 Offset")]
    public float f_PlatformCheckOffset_jump;

    public float f_PlatformCheckOffset_fall;
    public float f_PlatformCheckOffset_footcheck;
    public float f_PlatformCheckOffset_footcheck2;

    EventInstance WallFallEvent;

    /// <summary>
    /// Handles to running coroutines, kept so that starting an action again first stops the
    /// previous run instead of letting two timers end it twice.
    /// </summary>
    public Coroutine _RollingCoroutine;
    public Coroutine _dashCoroutine;
    public Coroutine _CoroutineWallHold;
    public Coroutine _CoroutineWallJump;
    public Coroutine _SuperJumpCoroutine;
    public Coroutine _WallSuperdashCoroutine;

    //--------------
    // UI
    public int stoptime = 1;

    //--------------

    private void Awake()
    {
    }

    /// <summary>
    /// Resets landing and jump/fall start heights to the current foot y, hides the water leg
    /// effect, then loads stats for the current type. After that it enforces the type that fits the
    /// saved weapon and resets colliders. If the type changes, ChangePlayerTypeToWithOutSound loads
    /// the stats again for the new type, so the first load does not stay in effect.
    /// </summary>
    public void InitMover()
    {
        SetLanded(false);
        f_JumpStartPos = FootPos.transform.position.y;
        f_FallStartPos = FootPos.transform.position.y;
        b_IsMoreThanHighLanding = false;
        PlayWaterMoveEndEff();
        InitMover_PlayerData();
        InitMover_PlayerType();
        InitMover_Colliders();
    }

    /// <summary>
    /// Clears the listed action and sensing flags and lifts every block in UnBlockAll. b_isIdle,
    /// b_isCarryingObject, b_isFallingOper, b_ForcedMove, facing and the counters are not touched,
    /// so callers needing those reset must do it separately.
    /// </summary>
    public void InitMover_State()
    {        
        b_isCliffFall = false;
        b_isDashing = false;
        b_isDoubleJumping = false;
        b_isDownJumping = false;
        b_isDownJumped = false;
        b_isFalling = false;
        b_IsHighLanding = false;
        b_isInPoisonWater = false;
        b_isInWater = false;
        b_isJumpHighest = false;
        b_isJumping = false;
        b_isKnockBacking_Damaged = false;
        b_isKnockBacking_Damaged_AddForce = false;
        b_isLanded = false;
        b_IsLessThanLeastJump = false;
        b_IsMoreThanHighLanding = false;
        b_IsMoreThanStopMove = false;
        b_isMoving = false;
        b_isOnBackWall = false;
        b_isOnCliff = false;
        b_isOnCliff_Front = false;
        b_isOnCliff_Back = false;
        b_isOnGround = false;
        b_isOnRail = false;
        b_isOnStair = false;
        b_isOnWall = false;
        b_isPlayerChanging = false;
        b_isPulling = false;
        b_isPushing = false;
        b_isRailMoving = false;
        b_isRailWallMoving = false;
        b_IsReservedJump = false;
        b_isRolling = false;
        b_IsStopMoving = false;
        b_isSuperJumpCharging = false;
        b_isSuperJumping = false;
        b_isTributeEnd = false;
        b_isTributing = false;
        b_IsTurning = false;
        b_isUmbrellaGliding = false;
        b_isWallfalling = false;
        b_isWallholding = false;
        b_isWallJumping = false;
        b_isWallSuperDashCharging = false;
        b_isWallSuperDashing = false;
        b_isWaterMoving = false;
        b_JumpReserved = false;
        b_KnockBack_Damaged = false;
        b_LookDownPressed = false;
        b_LookingOriginalPos = false;
        b_LookUpPressed = false;
        b_MoveReserved = false;
        b_RollingCooltimeOn = false;
        b_RollingReserved = false;
        b_StairFlipFallBlock = false;
        b_SuperJumpChargeFinished = false;
        b_SuperJumpCooltimeOn = false;
        b_WallSuperDashChargeFinished = false;
        b_WallSuperDashCooltimeOn = false;
        b_CanCliffFallJump = false;
        UnBlockAll();
    }

    private void InitMover_PlayerType()
    {
        // When the saved current weapon index is 7, the type is forced to Aide and the Aide weapon
        // is equipped. Any other weapon forces a Lilly type back from Aide or Umbrella and
        // re-equips StaticDataManager.Instance.LastWeaponType. BlockChangeEff suppresses the
        // change effect for this silent switch, and ChangePlayerTypeToWithOutSound clears the
        // block again.
        if (StaticDataManager.Instance.playerstatusdata.n_CurrentWeapon == 7)
        {
            if(PlayerBase.Instance._Mover.playertype != PlayerType.Aide)
            {
                BlockChangeEff();
                ChangePlayerTypeToWithOutSound(PlayerType.Aide);
                player._Status.SetWeaponEquiped(e_WeaponType.Aide);
            }
        }
        else
        {
            // Lilly_Soul is accepted as it is and gets no weapon re-equip here; only plain Lilly
            // gets LastWeaponType re-equipped in the inner else.
            if(PlayerBase.Instance._Mover.playertype != PlayerType.Lilly && PlayerBase.Instance._Mover.playertype != PlayerMover.PlayerType.Lilly_Soul)
            {
                BlockChangeEff();
                ChangePlayerTypeToWithOutSound(PlayerType.Lilly);
                player._Status.SetWeaponEquiped(StaticDataManager.Instance.LastWeaponType);
            }
            else
            {
                if (PlayerBase.Instance._Mover.playertype == PlayerType.Lilly)
                {
                    player._Status.SetWeaponEquiped(StaticDataManager.Instance.LastWeaponType);
                }
            }
        }
    }

    /// <summary>
    /// The body colliders become solid and the damage collider a trigger, then the capsule is made
    /// the active body shape. The capsule is the default shape; GroundCheck swaps to the box only
    /// on cliff edges.
    /// </summary>
    private void InitMover_Colliders()
    {
        MainCollider_Box.isTrigger = false;
        BotCollider_Box.isTrigger = false;
        MainCollider_Cap.isTrigger = false;
        DamagedCollider.isTrigger = true;
        ChangeColliderToCapsule();
    }

    void FixedUpdate()
    {
        if (!isStopUI)
        {
            // Stuck-fall watchdog. Every f_PastFallPosTime seconds while FallingOperation is
            // active, the y position is compared with the last sample. Example: sample y = 5.000,
            // next sample y = 4.995 with no ground, so the move is under 0.01 and the fall counts
            // as stuck.
            if (b_isFallingOper)
            {
                if (CustomMath.AisBiggerThanB(f_PastFallPosTimer, f_PastFallPosTime))
                {
                    if (!b_isOnGround)
                    {
                        // A stuck sample forces the capsule collider and sets b_isFallJamedFixing,
                        // which stops ChangeColliderToBox from undoing it. f_PastFallPos is not
                        // refreshed here, so later samples keep comparing with the old position.
                        if (CustomMath.AisBiggerThanB(0.01f, Mathf.Abs(player.transform.position.y - f_PastFallPos)))
                        {
                            Debug.LogError("걸렸음");
                            // f_FallJamFixTimer only advances by one frame's time per stuck
                            // sample, not per frame, and the fixing state ends once it exceeds
                            // f_FallJamFixTime.
                            if (CustomMath.AisBiggerThanB(f_FallJamFixTimer, f_FallJamFixTime))
                            {
                                f_FallJamFixTimer = 0;
                                b_isFallJamedFixing = false;
                            }
                            else
                            {
                                ChangeColliderToCapsule();
                                b_isFallJamedFix = true;
                                b_isFallJamedFixing = true;
                                f_FallJamFixTimer += Time.deltaTime * stoptime * Time.timeScale;
                            }
                        }
                        else
                        {
                            // A moving or grounded fall refreshes the sample and clears the stuck
                            // mark.
                            f_PastFallPos = player.transform.position.y;
                            b_isFallJamedFix = false;
                        }
                    }
                    else
                    {
                        f_PastFallPos = player.transform.position.y;
                        b_isFallJamedFix = false;
                    }
                    f_PastFallPosTimer = 0;
                }
                else
                {
                    f_PastFallPosTimer += Time.deltaTime * stoptime * Time.timeScale;
                }
            }
        }
    }

    /// <summary>
    /// n_LRType is refreshed first so later code in the frame sees the current facing. A reserved
    /// move is retried each frame until RequestMovePlayer stops finding movement blocked. A falling
    /// flag left set at the top of a jump is cleared, because jumping and falling must not both be
    /// active there.
    /// </summary>
    void Update()
    {
        if (!isStopUI)
        {
            //----------------------------
            //Lr Type Check
            if (b_isFacingRight)
                n_LRType = 1;

            else
                n_LRType = -1;

            //----------------------------
            //플레이어 이동 예약 체크
            if (b_MoveReserved)
                RequestMovePlayer(n_ReservedLR);

            //----------------------------
            if (b_isJumping && b_isJumpHighest && b_isFalling)
                b_isFalling = false;
        }
    }

    /// <summary>
    /// The b_isIdle guard makes repeated calls cheap: the animation is replayed only on the
    /// transition into idle, and the stop-move flag is reset so the next run starts counting
    /// afresh.
    /// </summary>
    public void Idle()
    {
        if (!b_isIdle)
        {
            b_isIdle = true;
            player._Effector.PlayAnimation();
            b_IsMoreThanStopMove = false;
        }
    }

    /// <summary>
    /// Leaving idle records the x position where the run starts, which the move methods later
    /// compare with f_StopMoveLength.
    /// </summary>
    public void StopIdle()
    {
        if (b_isIdle)
        {
            b_isIdle = false;
            player._Effector.PlayAnimation();
            f_MoveStartPos = transform.position.x;
        }
    }


    /// ///////////////////////////////////////
    /// 지상이동 관련
    public void OutOfParent()
    {
        // Detaching returns the player to the scene root. DontDestroyOnLoad only accepts root
        // objects, so it has to come after the reparent. The scale and facing are then re-applied,
        // since a platform parent may have changed the local scale, and the camera is told the
        // player left a moving platform.
        gameObject.transform.parent = null;
        DontDestroyOnLoad(gameObject);
        SetLocalScale(1);
        FlipCheck();
        if(ProCameraController.Instance)
        {
            ProCameraController.Instance.OutMovePlatform();
        }
    }

    /// <summary>
    /// Parenting to a moving platform makes the player ride along with it. SetParent keeps the
    /// world position, and FlipCheck re-applies facing in the new local space.
    /// </summary>
    public void InParent(Transform _parent)
    {
        gameObject.transform.SetParent(_parent);
        FlipCheck();
        if (ProCameraController.Instance)
        {
            ProCameraController.Instance.OnMovePlatform();
        }
    }

    /// <summary>
    /// Three cases per call. The first is on ground, when checker [0] touches and a foot ray sees
    /// ground or an object. The second is just stepped off an edge, when grounded last time and
    /// only a side checker touches; it starts a cliff fall. The third is airborne, where stair
    /// state is dropped unless on type 4/5 ground. Each case also picks the box or capsule collider
    /// and cliff flags.
    /// </summary>
    public void GroundCheck()
    {
        if (_GroundChecker[0].b_isOnGround && (_FootRayCaster_Front.isGround || _FootRayCaster_Back.isGround || _FootRayCaster_Front.isObj || _FootRayCaster_Back.isObj))
        {
            if (_GroundChecker[0].col != null)
            {
                // The player rides a Platform_Moving unless that platform sets b_BlockPlayerOn.
                // Any other ground, including a blocked moving platform, detaches the player.
                if (_GroundChecker[0].col.GetComponent<Platform_Moving>() && !_GroundChecker[0].col.GetComponent<Platform_Moving>().b_BlockPlayerOn)
                    InParent(_GroundChecker[0].col.transform);
                else
                    OutOfParent();
            }

            b_isOnGround = true;
            b_isJumpHighest = false;

            // During a charge down attack the player is kept unlanded. The attack end is started
            // only when the animator is already in that attack's state and the ground is a
            // Platform_Base, so touching other colliders does not end it early.
            if (player._Attacker.b_isChargeDownAttacking)
            {
                SetLanded(false);
                if (player._Animator.GetCurrentAnimatorStateInfo(0).IsName(player._Effector.Effdata_AideOnly[13].str_animName[((int)player._Mover.playertype)]) && _GroundChecker[0].col != null && _GroundChecker[0].col.GetComponent<Platform_Base>() != null)
                {
                    player._Attacker.StopCoroutine_ChargeAttack();
                    player._Attacker.StartCoroutine_ChargeAttack_End();
                }
            }

            else
            {
                // Landing is not set while b_isJumping, so the first frames of a jump that still
                // overlap the ground do not land the player again.
                if (!b_isJumping)
                {
                    SetLanded(true);
                }
            }

            // Cliff detection is skipped on stairs, where the side checkers would read the steps
            // as edges. A front or back edge activates CliffCollider and switches to the box
            // collider; otherwise the capsule is restored.
            if (!b_isOnStair)
            {
                if (_GroundChecker[3].b_isOnGround && !_GroundChecker[1].b_isOnGround)
                {
                    b_isOnCliff = true;
                    b_isOnCliff_Front = true;
                    b_isOnCliff_Back = false;
                    SetCliffCollider(true);
                    ChangeColliderToBox();
                    if (player._Attacker.b_AttackMoveCliffBlock)
                        player._Attacker.BlockAttackMove();
                }

                else if (_GroundChecker[3].b_isOnGround && !_GroundChecker[2].b_isOnGround)
                {
                    b_isOnCliff = true;
                    b_isOnCliff_Front = false;
                    b_isOnCliff_Back = true;
                    SetCliffCollider(true);
                    ChangeColliderToBox();
                    if (player._Attacker.b_AttackMoveCliffBlock)
                        player._Attacker.BlockAttackMove();
                }

                else
                {
                    b_isOnCliff = false;
                    b_isOnCliff_Front = false;
                    b_isOnCliff_Back = false;
                    SetCliffCollider(false);
                    ChangeColliderToCapsule();
                    if (player._Attacker.b_AttackMoveCliffBlock)
                        player._Attacker.UnBlockAttackMove();
                }
            }

            else
            {
                b_isOnCliff = false;
                b_isOnCliff_Front = false;
                b_isOnCliff_Back = false;
                SetCliffCollider(false);
                ChangeColliderToCapsule();
                if (player._Attacker.b_AttackMoveCliffBlock)
                    player._Attacker.UnBlockAttackMove();
            }

            // Ground type 2 from either ground ray marks a stair. Leaving a stair clears
            // b_isOnStair at once but b_StairFlipFallBlock only 0.2 s later through Invoke.
            if (_GroundRayCaster[0].n_GroundType.Equals(2))
            {
                b_isOnStair = true;
                b_StairFlipFallBlock = true;
            }

            else if (_GroundRayCaster[1].n_GroundType.Equals(2))
            {
                b_isOnStair = true;
                b_StairFlipFallBlock = true;
            }

            else
            {
                b_isOnStair = false;
                Invoke("UnBlockStairFlipFall", 0.2f);
            }

            // Type 3 ground is water. Any jump attack is cancelled into a fall, water movement
            // starts, and the water is poisonous when its Platform_Base uses damage, unless the
            // status perk b_SpePoisonWaterSwim is set.
            if(_GroundChecker[0].n_GroundType.Equals(3))
            {
                if(player._Attacker.b_isJumpAttacking)
                {
                    player._Attacker.StopJumpAttack();
                    Fall();
                }
                StartWaterMove();
                b_isInWater = true;

                if(_GroundChecker[0].col != null && _GroundChecker[0].col.GetComponent<Platform_Base>() != null)
                {
                    if(_GroundChecker[0].col.GetComponent<Platform_Base>().b_UseDamage)
                    {
                        if(PlayerBase.Instance._Status.b_SpePoisonWaterSwim)
                        {
                            b_isInPoisonWater = false;
                        }
                        else
                        {
                            b_isInPoisonWater = true;
                        }
                    }
                    else
                    {
                        b_isInPoisonWater = false;
                    }
                }
                player._Effector.PlayAnimation();
            }
            else
            {
                // Leaving water reverses StartWaterMove once, guarded by b_isInWater so it does
                // not repeat every frame.
                if (b_isInWater)
                {
                    PlayWaterMoveEndEff();
                    StopWaterMove();
                    b_isInWater = false;
                    b_isInPoisonWater = false;
                    player._Effector.PlayAnimation();
                }
            }

            // Type 6 ground whose collider carries Object_Base counts as landed only if that
            // object's collider is solid. A trigger object leaves the player unlanded. Cliff edges
            // are then checked again on top of the object.
            if (_GroundChecker[0].n_GroundType == 6 && _GroundChecker[0].col.GetComponent<Object_Base>())
            {
                if (!_GroundChecker[0].col.GetComponent<Object_Base>().GetComponent<Collider2D>().isTrigger)
                {
                    SetLanded(true);

                    if (_GroundChecker[3].b_isOnGround && !_GroundChecker[1].b_isOnGround)
                    {
                        b_isOnCliff = true;
                        b_isOnCliff_Front = true;
                        b_isOnCliff_Back = false;
                        SetCliffCollider(true);
                        ChangeColliderToBox();
                        if (player._Attacker.b_AttackMoveCliffBlock)
                            player._Attacker.BlockAttackMove();
                    }

                    else if (_GroundChecker[3].b_isOnGround && !_GroundChecker[2].b_isOnGround)
                    {
                        b_isOnCliff = true;
                        b_isOnCliff_Front = false;
                        b_isOnCliff_Back = true;
                        SetCliffCollider(true);
                        ChangeColliderToBox();
                        if (player._Attacker.b_AttackMoveCliffBlock)
                            player._Attacker.BlockAttackMove();
                    }

                    else
                    {
                        b_isOnCliff = false;
                        b_isOnCliff_Front = false;
                        b_isOnCliff_Back = false;
                        SetCliffCollider(false);
                        ChangeColliderToCapsule();
                        if (player._Attacker.b_AttackMoveCliffBlock)
                            player._Attacker.UnBlockAttackMove();
                    }
                }
                else
                    SetLanded(false);
            }

            // Rail state follows the touched Platform_Base's b_UseRail flag; no collider or no
            // Platform_Base means off the rail.
            if (_GroundChecker[0].col != null)
            {
                if (_GroundChecker[0].col.GetComponent<Platform_Base>())
                {
                    if (_GroundChecker[0].col.GetComponent<Platform_Base>().b_UseRail)
                        b_isOnRail = true;

                    else
                        b_isOnRail = false;
                }
                else
                    b_isOnRail = false;
            }
            else
                b_isOnRail = false;
        }

        else if (b_isOnGround && (_GroundChecker[1].b_isOnGround || _GroundChecker[2].b_isOnGround))
        {
            // Checker [0] has lost contact but a side checker still touches, so the player has
            // just walked off an edge. The collider goes back to the capsule only when CliffFall
            // actually started a cliff fall.
            b_isOnGround = false;
            SetLanded(false);
            CliffFall();

            if (!b_isCliffFall)
                ChangeColliderToBox();
            else
                ChangeColliderToCapsule();
        }

        else
        {
            // Ground types 4 and 5 keep the stair flag through this airborne frame; any other type
            // drops it and schedules the stair flip block to clear in 0.2 s.
            if(_GroundRayCaster[0].n_GroundType != 4 && _GroundRayCaster[0].n_GroundType != 5)
            {
                b_isOnStair = false;
                Invoke("UnBlockStairFlipFall", 0.2f);
            }
            CliffFall();

            if (!b_isCliffFall)
                ChangeColliderToBox();
            else
                ChangeColliderToCapsule();

            b_isOnGround = false;
            SetLanded(false);

            b_isOnCliff = false;
            b_isOnCliff_Front = false;
            b_isOnCliff_Back = false;
        }

        // Animator
        if(_GroundChecker[4].b_isOnGround)
            player._Animator.SetBool("WeaponGroundChecker", true);
        else
            player._Animator.SetBool("WeaponGroundChecker", false);
    }

    //------------
    //공중이동 관련
    public void SetOnwall(bool _TF)
    {
        b_isOnWall = _TF;
    }

    /// <summary>
    /// A front wall needs both checkers [0] and [2], so a wall touching only one of them does not
    /// count. A back wall stops any iTween running on this object, so a tween cannot push the
    /// player into it.
    /// </summary>
    public void WallCheck()
    {
        if (_WallChecker[0].b_isOnWall && _WallChecker[2].b_isOnWall)
        {
            SetOnwall(true);
        }else
        {
            SetOnwall(false);
        }

        if (_WallChecker[1].b_isOnWall)
        {
            b_isOnBackWall = true;
            iTween.Stop(gameObject);
        }
        else
        {
            b_isOnBackWall = false;
        }
    }

    /// <summary>
    /// The capsule is restored unless a roll or an evading dash (with the b_SpeDashEvade perk) is
    /// under way, so those moves keep their current collider shape.
    /// </summary>
    void SetCliffColTrue()
    {
        if (!(b_isDashing && player._Status.b_SpeDashEvade) && !b_isRolling)
            ChangeColliderToCapsule();
    }

    /// <summary>
    /// The first matching state wins: jumping, damage knockback, stairs, dashing, wall falling,
    /// then default. On a stair an idle player gets gravity 0 so they do not slide down the steps,
    /// and a moving player gets 2 to stay pressed to them. Dashing and wall falling get 0, because
    /// their speeds are driven directly.
    /// </summary>
    public void GravityCheck()
    {
        if (b_isJumping)
        {
            _Rigidbody.gravityScale = 1;
        }
        else if (b_isKnockBacking_Damaged_AddForce)
        {
            _Rigidbody.gravityScale = 1;
        }
        else if (b_isOnStair)
        {
            if (b_isIdle)
            {
                _Rigidbody.gravityScale = 0;
            }
            else
            {
                _Rigidbody.gravityScale = 2f;
            }
        }
        else if (b_isDashing)
        {
            _Rigidbody.gravityScale = 0;
        }
        else if (b_isWallfalling)
        {
            _Rigidbody.gravityScale = 0;
        }
        else
        {
            _Rigidbody.gravityScale = 1;
        }

    }

    /// ///////////////////////////////////////
    /// 이동
    public void BlockMoving()
    {
        b_Blocked_Move = true;
    }

    public void UnBlockMoving()
    {
        b_Blocked_Move = false;
    }

    /// <summary>
    /// Every change replays the animation so the animator picks up the new moving state.
    /// </summary>
    public void SetMoving(bool _TF)
    {
        b_isMoving = _TF;
        player._Effector.PlayAnimation();
    }

    public void BlockMoveR()
    {
        b_Blocked_MoveR = true;
    }
    /// <summary>
    /// Also clears b_isCliffFall because CliffFall schedules this method by name to end its
    /// turn-back block, which ends the cliff-fall state as well.
    /// </summary>
    public void UnBlockMoveR()
    {
        b_isCliffFall = false;
        b_Blocked_MoveR = false;
    }

    /// <summary>
    /// 플레이어 오른쪽 이동
    /// </summary>
    public void MovePlayerRight()
    {
        // Only the per-direction block is checked here; b_Blocked_Move is checked earlier in
        // RequestMovePlayer. That is why CoroutineWallJump can block moving and still push the
        // player with this method. The stop-move flag needs a landed run: with f_MoveStartPos 0
        // and f_StopMoveLength 3, it is set once x passes 3 on the ground.
        if (!b_Blocked_MoveR)
        {
            StopIdle();

            if (!b_isFacingRight)
                Flip();

            player.VelocityChange(f_MovingSpeed, _Velocity.y);

            if (b_isCarryingObject)
            {
                CameraEffectManager.OnMoveObjectEffect(CurrentCarryObject.transform.position);
            }

            SetMoving(true);
            player._Effector.PlayAnimation();

            if (f_MoveStartPos + f_StopMoveLength < transform.position.x && b_isLanded)
            {
                b_IsMoreThanStopMove = true;
            }
        }
        else
        {
            // A blocked direction zeroes horizontal speed instead, so the player stops rather than
            // sliding on.
            StopMoving_X();
        }
    }

    public void BlockMoveL()
    {
        b_Blocked_MoveL = true;
    }
    public void UnBlockMoveL()
    {
        b_isCliffFall = false;
        b_Blocked_MoveL = false;
    }

    /// <summary>
    /// 플레이어 왼쪽 이동
    /// </summary>
    public void MovePlayerLeft()
    {
        if (!b_Blocked_MoveL)
        {
            StopIdle();

            if (b_isFacingRight)
                Flip();

            player.VelocityChange(-f_MovingSpeed, _Velocity.y);
            if (b_isCarryingObject)
            {
                CameraEffectManager.OnMoveObjectEffect(CurrentCarryObject.transform.position);
            }
            SetMoving(true);
            player._Effector.PlayAnimation();

            // The mirror of the right-hand check: starting at x 0 with length 3, x must drop below
            // -3 while landed.
            if (f_MoveStartPos - f_StopMoveLength > transform.position.x && b_isLanded)
            {
                b_IsMoreThanStopMove = true;
            }
        }
        else
        {
            StopMoving_X();
        }
    }

    /// <summary>
    /// Horizontal speed is kept during a requested knockback or a rail ride so those pushes are not
    /// cancelled; otherwise it drops to 0. Gravity returns to 1 and the held-direction flags on
    /// PlayerBase are cleared, so a stale key state cannot resume the run.
    /// </summary>
    public void StopMoving()
    {
        if (b_IsMoreThanStopMove && b_CanStopMoving)
        {
            b_IsStopMoving = true;
        }

        if(player._Status.b_isRequestedKnockBack)
        {
            player.VelocityChange(_Velocity.x, _Velocity.y);
        }
        else
        {
            if(b_isRailMoving)
            {
                player.VelocityChange(_Velocity.x, _Velocity.y);
            }
            else
            {
                player.VelocityChange(0, _Velocity.y);
            }
        }
        
        _Rigidbody.gravityScale = 1;
        b_ForcedMove = false;
        SetMoving(false);
        PlayerBase.Instance.b_HorizontalDown = false;
        PlayerBase.Instance.b_Keypressed_LeftArrow = false;
        PlayerBase.Instance.b_Keypressed_RightArrow = false;
    }
    /// <summary>
    /// Same as StopMoving except that b_ForcedMove is left as it is. This is the version used when
    /// a blocked direction is pressed.
    /// </summary>
    public void StopMoving_X()
    {
        if (b_IsMoreThanStopMove && b_CanStopMoving)
        {
            b_IsStopMoving = true;
        }

        if (player._Status.b_isRequestedKnockBack)
        {
            player.VelocityChange(_Velocity.x, _Velocity.y);
        }
        else
        {
            if (b_isRailMoving)
            {
                player.VelocityChange(_Velocity.x, _Velocity.y);
            }
            else
            {
                player.VelocityChange(0, _Velocity.y);
            }
        }

        _Rigidbody.gravityScale = 1;
        SetMoving(false);
        PlayerBase.Instance.b_HorizontalDown = false;
        PlayerBase.Instance.b_Keypressed_LeftArrow = false;
        PlayerBase.Instance.b_Keypressed_RightArrow = false;
    }

    public void EndStopMove()
    {
        b_IsStopMoving = false;
    }

    /// <summary>
    /// The extra -2 on the y velocity keeps the player pressed onto the sloped steps while walking
    /// them.
    /// </summary>
    public void MovePlayerRightOnStair()
    {
        StopIdle();

        if (!b_isFacingRight)
            Flip();

        player.VelocityChange(f_MovingSpeed, _Velocity.y - 2);
        SetMoving(true);
        player._Effector.PlayAnimation();
    }

    public void MovePlayerLeftOnStair()
    {
        StopIdle();

        if (b_isFacingRight)
            Flip();

        player.VelocityChange(-f_MovingSpeed, _Velocity.y - 2);
        SetMoving(true);
        player._Effector.PlayAnimation();
    }

    /// <summary>
    /// A blocked request is stored instead of dropped, and Update retries it each frame. An
    /// unblocked request clears the reservation and the land block. It runs one FallingOperation
    /// step when airborne so air movement keeps falling, then moves in the direction given by the
    /// sign of n_LRType, with 0 counting as right.
    /// </summary>
    public void RequestMovePlayer(int n_LRType)
    {
        if (!player._Mover.b_Blocked_Move)
        {
            PlayerBase.Instance._Mover.b_isJumpHighest = false;
            UnBlockLand();
            b_MoveReserved = false;
            if (!b_isLanded)
            {
                FallingOperation();
            }

            if (n_LRType < 0)
            {
                MovePlayerLeft();
            }
            else
            {
                MovePlayerRight();
            }

            b_ForcedMove = true;
            player._Effector.PlayAnimation();
        }
        else
        {
            b_MoveReserved = true;
            n_ReservedLR = n_LRType;
        }
    }

    /// <summary>
    /// Sets the current speed without touching the table, so it lasts until ResetSpeed,
    /// InitMover_PlayerData, water or carry code overwrites it.
    /// </summary>
    public void ChangeSpeed(float _ChangedSpeed)
    {
        if (f_MovingSpeed != _ChangedSpeed)
        {
            f_MovingSpeed = _ChangedSpeed;
        }
    }

    /// <summary>
    /// Always adds to the table base, so repeated calls do not stack. Example: base 5 with
    /// _AddSpeed 2 gives 7, and calling it again still gives 7.
    /// </summary>
    public void AddSpeed(float _AddSpeed)
    {
        if (f_MovingSpeed != playerstatus[((int)playertype)].f_MovingSpeed + _AddSpeed)
        {
            f_MovingSpeed = playerstatus[((int)playertype)].f_MovingSpeed + _AddSpeed;
        }
    }

    public void ResetSpeed()
    {
        f_MovingSpeed = playerstatus[((int)playertype)].f_MovingSpeed;
    }

    /// <summary>
    /// Rail movement sets b_isRailMoving, which makes StopMoving keep the rail's horizontal speed.
    /// </summary>
    public void RailMovePlayerRight(float _Railspeed)
    {
        b_isRailMoving = true;
        player.VelocityChange(_Railspeed, _Velocity.y);
    }

    public void RailMovePlayerLeft(float _Railspeed)
    {
        b_isRailMoving = true;
        player.VelocityChange(-_Railspeed, _Velocity.y);
    }

    /// <summary>
    /// The pending call is cancelled first, so repeated calls push the 0.2 s release back instead
    /// of queueing several.
    /// </summary>
    public void EndRailMove()
    {
        CancelInvoke("endrailmoveinvoke");
        Invoke("endrailmoveinvoke", 0.2f);
    }

    private void endrailmoveinvoke()
    {
        b_isRailMoving = false;
    }


    //------------
    //점프 관련
    public void Jump()
    {
        // Starting a jump resets the double jump and dash counts, leaves idle and wall hold, and
        // clears the fall-pass block. It then leaves water, raises the blocks on jumping, rolling,
        // land attacks, skills, talking and carrying, and sets the vertical speed. The water leg
        // is hidden at once, but StopWaterMove runs 0.2 s later through Invoke.
        b_JumpReserved = false;
        n_DoubleJumpCount = 0;
        n_DashCount = 0;
        StopIdle();
        StopWallHold();
        SetFallPassBlockFalse();

        if (b_isInWater)
        {
            PlayWaterMoveEndEff();
            Invoke("StopWaterMove", 0.2f);
            b_isInWater = false;
            b_isInPoisonWater = false;
            player._Effector.PlayAnimation();
        }

        BlockJumping();
        BlockRolling();
        player._Attacker.BlockLandAttack();
        player._Attacker.BlockActiveSkill();
        BlockNPCTalk();
        BlockCarryObject();

        player._Attacker.BlockLandAttack();
        player.VelocityChange(_Velocity.x, f_JumpUpSpeed);

        if (_CoroutineWallHold != null)
            StopCoroutine(_CoroutineWallHold);

        // Detaching before the jump means a moving platform no longer carries the player upward.
        OutOfParent();

        b_StairFlipFallBlock = false;

        b_isJumping = true;
        b_isFalling = false;
        player._Effector.PlayAnimation();
        player._Effector.Particle_AreumJumpStart();

        b_isOnStair = false;
        // Clearing checker [0]'s ground type and attachment keeps the next GroundCheck from acting
        // on the stair, water or down-jump platform just left.
        _GroundChecker[0].n_GroundType = 0;
        _GroundChecker[0].CurrentAttached = null;

        // b_isInWater was cleared above, so this extra splash sound depends on b_isWaterMoving,
        // which stays true until the delayed StopWaterMove runs.
        if (b_isInWater || b_isWaterMoving)
            player._Effector.PlayAudio(player._Effector.Effdata_AideOnly[22].sfxdata[(int)player._Mover.playertype].str_FmodSFX_Loc);

        player._Effector.PlayAudio(player._Effector.Effdata_BasicMove[2].sfxdata[(int)player._Mover.playertype].str_FmodSFX_Loc);
    }

    /// <summary>
    /// While a double jump is active the jump, carry and roll blocks stay raised; DoubleJump calls
    /// this after setting b_isDoubleJumping and then raises the blocks again. The jump start height
    /// is reset to the current foot position.
    /// </summary>
    public virtual void StopJumping()
    {
        if (!b_isDoubleJumping)
        {
            UnBlockJumping();
            UnBlockCarryObject();
            UnBlockRolling();
        }

        player._Attacker.UnBlockLandAttack();
        player._Attacker.UnBlockActiveSkill();

        b_isJumpHighest = false;
        b_isJumping = false;
        b_IsReservedJump = false;
        b_isWallJumping = false;

        player._Effector.PlayAnimation();

        f_JumpStartPos = FootPos.transform.position.y;
    }

    public virtual void BlockJumping()
    {
        b_Blocked_Jump = true;
    }

    public virtual void UnBlockJumping()
    {
        b_Blocked_Jump = false;
    }

    /// <summary>
    /// Decides whether the current rise has reached its minimum height. Example: f_JumpStartPos 2
    /// and f_JumpLeastPos 1.5 give a threshold of 3.5, so a foot at 3.0 is still under it and the
    /// flag stays true. A falling player is never under the minimum, and any other state counts as
    /// under it.
    /// </summary>
    public void CheckLeastJump()
    {
        if (b_isDoubleJumping)
        {
            if (FootPos.position.y > f_JumpStartPos + f_DoubleJumpLeastPos)
            {
                b_IsLessThanLeastJump = false;
            }

            else
            {
                b_IsLessThanLeastJump = true;
            }
        }
        else if (b_isJumping)
        {
            if (FootPos.position.y > f_JumpStartPos + f_JumpLeastPos)
            {
                b_IsLessThanLeastJump = false;
            }

            else
            {
                b_IsLessThanLeastJump = true;
            }
        }
        else if (b_isFalling)
        {
            b_IsLessThanLeastJump = false;
        }
        else
        {
            b_IsLessThanLeastJump = true;
        }
    }

    /// <summary>
    /// The top of a jump is reached once the rising speed drops to f_ChangeToFallSpeed or below.
    /// Umbrella gliding leaves the flag untouched while jumping.
    /// </summary>
    public void CheckHighestJump()
    {
        if (b_isJumping)
        {
            if (!b_isUmbrellaGliding)
            {
                if (_Velocity.y <= f_ChangeToFallSpeed)
                {
                    b_isJumpHighest = true;
                }else
                {
                    b_isJumpHighest = false;
                }
                player._Effector.PlayAnimation();
            }
        }
        else
        {
            b_isJumpHighest = false;
            player._Effector.PlayAnimation();
        }
    }

    /// <summary>
    /// Lets the top-of-jump animation play once, then drops the flag.
    /// </summary>
    public void AfterPlayedHighestAnim()
    {
        b_isJumpHighest = false;
        player._Effector.PlayAnimation();
    }

    /// <summary>
    /// Each call takes one decrease-rate step off the rising speed unless the minimum height has
    /// not been reached. Example: f_JumpUpSpeed 20 and f_JumpUpDecreaseRate 1 leave 15 after five
    /// calls. The step is per call, not scaled by time, so the decay rate depends on how often the
    /// caller runs it.
    /// </summary>
    public void JumpUpOperation()
    {
        if (b_IsLessThanLeastJump)
        {
            player.VelocityChange(_Velocity.x, _Velocity.y);
        }
        else
        {
            if (b_isDoubleJumping)
            {
                player.VelocityChange(_Velocity.x, _Velocity.y - f_DoubleJumpUpDecreaseRate);
            }
            else
            {
                player.VelocityChange(_Velocity.x, _Velocity.y - f_JumpUpDecreaseRate);
            }
        }

        // A falling flag set while still rising is turned back into the rising state, so the jump
        // animation does not switch to falling too early.
        if (b_isDoubleJumping && b_isFalling)
        {
            b_isDoubleJumping = true;
            b_isFalling = false;
            b_IsLessThanLeastJump = false;
            player._Effector.PlayAnimation();
        }

        else if (b_isJumping && b_isFalling)
        {
            b_isJumping = true;
            b_isFalling = false;
            b_IsLessThanLeastJump = false;
            player._Effector.PlayAnimation();
        }
    }

    public void FallingOperation()
    {
        // Continuous collision is used only while falling, so fast falls do not pass through thin
        // platforms; otherwise the rigidbody returns to discrete mode.
        if (b_isFalling)
        {
            b_isFallingOper = true;
            SetCollisionDetection(CollisionDetectionMode2D.Continuous);

            //-------------
            //높은곳에서 착지
            if (f_FallStartPos - f_HighLandingLength > transform.position.y && !b_isUmbrellaGliding)
            {
                b_IsMoreThanHighLanding = true;
            }

            // Landing is resolved before the fall speed changes, so a player who touched ground
            // this frame lands without another downward step.
            LandOperation();

            if (b_isWallfalling)
            {
                WallFall();
            }
            else
            {
                SetCliffCollider(false);
                // With f_JumpDownChangeSpeed at 0 or less the fall speed steps on every call;
                // otherwise it steps once per interval. Each step is clamped to the cap. Example:
                // y -18, rate 3 and max 20 give -21, clamped to -20. An umbrella glide without a
                // jump attack uses the Lilly_Umbrella entry's rate and cap instead.
                if (f_JumpDownChangeSpeed <= 0)
                {
                    if (b_isUmbrellaGliding && !player._Attacker.b_isJumpAttacking)
                    {
                        float f_tmp = _Velocity.y - playerstatus[2].f_JumpDownDecreaseRate;
                        player.VelocityChange(_Velocity.x, (f_tmp > (-playerstatus[2].f_MaxFallingSpeed)) ? f_tmp : (-playerstatus[2].f_MaxFallingSpeed));
                    }
                    else
                    {
                        float f_tmp = _Velocity.y - f_JumpDownDecreaseRate;
                        player.VelocityChange(_Velocity.x, (f_tmp > (-f_MaxFallingSpeed)) ? f_tmp : (-f_MaxFallingSpeed));
                    }
                }

                else
                {
                    if (f_JumpDownChangeTimer > f_JumpDownChangeSpeed)
                    {
                        if (b_isUmbrellaGliding && !player._Attacker.b_isJumpAttacking)
                        {
                            float f_tmp = _Velocity.y - playerstatus[2].f_JumpDownDecreaseRate;
                            player.VelocityChange(_Velocity.x, (f_tmp > (-playerstatus[2].f_MaxFallingSpeed)) ? f_tmp : (-playerstatus[2].f_MaxFallingSpeed));
                        }
                        else
                        {
                            float f_tmp = _Velocity.y - f_JumpDownDecreaseRate;
                            player.VelocityChange(_Velocity.x, (f_tmp > (-f_MaxFallingSpeed)) ? f_tmp : (-f_MaxFallingSpeed));
                        }
                        f_JumpDownChangeTimer = 0;
                    }
                    else
                    {
                        f_JumpDownChangeTimer += Time.deltaTime * stoptime * Time.timeScale;
                    }
                }
            }

            // Once falling, any leftover jump or double-jump state is dropped, so the falling
            // animation and the landing rules apply.
            if (b_isDoubleJumping && b_isFalling)
            {
                b_isJumping = false;
                b_isDoubleJumping = false;
                b_isFalling = true;
                b_IsLessThanLeastJump = false;
                player._Effector.PlayAnimation();
            }

            else if (b_isJumping && b_isFalling)
            {
                b_isJumping = false;
                b_isFalling = true;
                b_IsLessThanLeastJump = false;
                player._Effector.PlayAnimation();
            }
        }
        else
        {
            SetCollisionDetection(CollisionDetectionMode2D.Discrete);
            b_isFallingOper = false;
        }
    }

    void SetFallPassBlock(bool _TF)
    {
        b_isFallPassBlocked = _TF;
    }

    /// <summary>
    /// Blocks fall-pass for f_FallPassBlockTime, then clears it through Invoke by name.
    /// </summary>
    public void SetFallPassBlockTrue()
    {
        SetFallPassBlock(true);

        Invoke("SetFallPassBlockFalse", f_FallPassBlockTime);
    }

    public void SetFallPassBlockFalse()
    {
        SetFallPassBlock(false);
    }

    public void Fall()
    {
        // Does nothing while falls are blocked or a fall is already running. It records the fall
        // start for the high-landing check, leaves water, raises blocks, drops any carried object
        // and stops upward motion, then detaches from platforms. An umbrella type is turned back
        // into Lilly with the change effect suppressed. It then runs one FallingOperation step at
        // once.
        if (!b_Blocked_Fall && !b_isFalling)
        {
            b_IsLessThanLeastJump = false;
            f_FallStartPos = FootPos.transform.position.y;
            b_IsMoreThanHighLanding = false;
            SetFallPassBlockTrue();
            StopIdle();
            if(b_isInWater)
            {
                PlayWaterMoveEndEff();
                Invoke("StopWaterMove", 0.2f);
                b_isInWater = false;
                b_isInPoisonWater = false;
                player._Effector.PlayAnimation();
            }
            BlockJumping();
            BlockNPCTalk();
            BlockCarryObject();
            if (b_isCarryingObject)
            {
                StopCarryObject();
            }

            if (_Velocity.y > 0)
            {
                player.VelocityChange(_Velocity.x, 0);
            }

            OutOfParent();

            if(playertype == PlayerType.Lilly_Umbrella)
            {
                BlockChangeEff();
                ChangePlayerTypeTo(PlayerType.Lilly);
                UnBlockChangeEff();
                b_isUmbrellaGliding = false;
                player._Effector.PlayAnimation();
            }

            SetLanded(false);
            b_isOnStair = false;
            b_isJumping = false;
            b_isWallJumping = false;
            b_isDoubleJumping = false;
            b_isFalling = true;
            player._Effector.PlayAnimation();
            FallingOperation();
        }
    }

    /// <summary>
    /// Lifts only the blocks that Fall raised and clears the falling and top-of-jump flags; landing
    /// itself is handled by Land.
    /// </summary>
    public void StopFalling()
    {
        UnBlockJumping();
        UnBlockNPCTalk();
        UnBlockCarryObject();

        b_isFalling = false;
        b_isJumpHighest = false;
        player._Effector.PlayAnimation();
    }

    public void BlockFall()
    {
        b_Blocked_Fall = true;
    }

    public void UnBlockFall()
    {
        b_Blocked_Fall = false;
    }

    public void CliffFall()
    {
        // Starts only once per ledge and only on a cliff edge, and not while a jump is still under
        // its minimum height. Facing right blocks left movement, or the reverse, for
        // f_CliffFallTurnBlockTime. A jump is allowed until f_CliffFallJumpTime, and the dash and
        // double-jump counts are reset. The delayed calls use Invoke by name.
        if (b_isOnCliff && !b_IsLessThanLeastJump && !b_isCliffFall)
        {
            b_isCliffFall = true;
            b_CanCliffFallJump = true;
            if (b_isFacingRight)
            {
                BlockMoveL();
                Invoke("UnBlockMoveL", f_CliffFallTurnBlockTime);
            }
            else
            {
                BlockMoveR();
                Invoke("UnBlockMoveR", f_CliffFallTurnBlockTime);
            }
            Invoke("CliffJumpBlock", f_CliffFallJumpTime);

            n_DashCount = 0;
            n_DoubleJumpCount = 0;
        }
    }

    /// <summary>
    /// Ends the cliff fall at once, lifting both direction blocks and closing the cliff jump window
    /// without waiting for the Invoke timers.
    /// </summary>
    public void StopCliffFall()
    {
        b_isCliffFall = false;
        UnBlockMoveL();
        UnBlockMoveR();
        CliffJumpBlock();
    }

    public void CliffJumpBlock()
    {
        b_CanCliffFallJump = false;
    }

    /// <summary>
    /// The land block lifts itself after 0.1 s. PassingDownPlatform relies on this so the player
    /// does not land again on the platform just dropped through.
    /// </summary>
    public void BlockLand()
    {
        b_Blocked_Land = true;

        Invoke("UnBlockLand", 0.1f);
    }

    public void UnBlockLand()
    {
        b_Blocked_Land = false;
    }

    public void SetLanded(bool _TF)
    {
        b_isLanded = _TF;
    }

    public void Land()
    {
        if (!b_Blocked_Land)
        {
            // The state reset is skipped during an active skill, a jump attack or a roll, which
            // end their own states. Setting both start heights to -10000 keeps the high-landing
            // test false until Fall or Dash records a real start: -10000 - 6 is below any ordinary
            // y.
            if(!player._Attacker.b_isActiveSkilling && !player._Attacker.b_isJumpAttacking && !b_isRolling)
            {
                f_FallStartPos = -10000;
                f_JumpStartPos = -10000;
                StopJumping();
                StopFalling();
                StopWallHold();
                StopWallFall();
                StopDoubleJump();

                // The landing sound plays only when FadeCanvas reports normal operation and no
                // non-action state, and never for Lilly_Soul. A separate sound is used in water.
                if(FadeCanvas.Instance.b_StartOperation && FadeCanvas.Instance.CheckIsNonAction() && playertype != PlayerType.Lilly_Soul)
                {
                    if(b_isInWater)
                        player._Effector.PlayAudio(player._Effector.Effdata_AideOnly[21].sfxdata[(int)player._Mover.playertype].str_FmodSFX_Loc);
                    else
                        player._Effector.PlayAudio(player._Effector.Effdata_BasicMove[12].sfxdata[(int)player._Mover.playertype].str_FmodSFX_Loc);
                }
            }

            // Landing on a down-jumpable platform makes it change layer, and a disappearing
            // platform is told it was landed on.
            if (_GroundRayCaster[0].target != null)
            {
                Platform_Base tmp_platform = _GroundRayCaster[0].target.GetComponent<Platform_Base>();

                if (tmp_platform != null)
                {
                    if (tmp_platform.PlaformType == E_PlatformType.CanDownJump)
                    {
                        tmp_platform.ChangeLayer_Platform_Falling();

                        if(tmp_platform.GetComponent<Platform_Disappeared>())
                        {
                            tmp_platform.GetComponent<Platform_Disappeared>().RequestDisAppearedByLand();
                        }
                    }
                }
            }

            // These resets and counter clears run even when the state reset above was skipped for
            // an attack or roll.
            b_isDownJumping = false;
            b_isDownJumped = false;
            b_AfterDownJump = false;
            b_isJumpHighest = false;

            n_WallHoldCurrent = 0;
            n_WallHoldCount = 0;
            n_DashCount = 0;
            n_DoubleJumpCount = 0;

            if (b_isUmbrellaGliding)
            {
                player.b_KeyHolded_ActiveSkill = false;
                b_isUmbrellaGliding = false;
                player._Effector.PlayAnimation();
            }
            // A jump buffered in the air fires on touchdown. A disappearing platform is marked as
            // occupied first so it reacts to the player.
            if (b_JumpReserved)
            {
                b_IsReservedJump = true;
                player._Effector.PlayAnimation();
                if (_GroundChecker[0].col.GetComponent<Platform_Disappeared>())
                {
                    _GroundChecker[0].col.GetComponent<Platform_Disappeared>().platformbase.b_isPlayerOn = true;
                }
                Jump();
            }
            // A charge down attack ends on landing: its coroutine is stopped and cleared, the
            // attack state is ended and horizontal motion stops.
            if (player._Attacker.b_isChargeDownAttacking)
            {
                if (player._Attacker._ChargeAttackCoroutine != null)
                {
                    StopCoroutine(player._Attacker._ChargeAttackCoroutine);
                    player._Attacker._ChargeAttackCoroutine = null;
                }
                player._Attacker.StopChargeAttacking();
                player._Mover.StopMoving();
            }

            if (player._Attacker.b_isKnockBacking_JumpAttack)
            {
                player._Attacker.StopKnockBack_JumpAttack_Player();
            }

            // The dash is made ready at once, and the jump attack cooldown is set, so both are
            // usable right after landing.
            SetCoolTime_Dash();
            player._Attacker.SetCoolTime_JumpAttack();
            ResetDownJumping();
        }
    }

    /// <summary>
    /// Runs through Invoke after f_HighLandingDelayTime and lifts the blocks HighLanding raised.
    /// UnBlockAll is not used, so blocks raised elsewhere by other actions stay.
    /// </summary>
    public void EndHighLanding()
    {
        UnBlockChangePlayerType();

        b_IsHighLanding = false;
        player._Effector.PlayAnimation();

        UnBlockMoving();
        UnBlockJumping();
        UnBlockRolling();
        UnBlockDashing();
        UnBlockDownJump();
        UnBlockDoubleJump();
        UnBlockFall();
        UnBlockFlip();
        UnBlockNPCTalk();
        UnBlockSuperJumping();
        UnBlockWallHold();
        UnBlockWallSuperDashing();
        UnBlockWaterMove();
        UnBlockCarryObject();
    }

    /// <summary>
    /// Stops horizontal motion first, then locks out nearly every action for f_HighLandingDelayTime
    /// so the heavy-landing animation plays in place. It also clears the down-jump state.
    /// </summary>
    public void HighLanding()
    {
        BlockChangePlayerType();

        StopMoving();

        BlockMoving();
        BlockJumping();
        BlockRolling();
        BlockDashing();
        BlockDownJump();
        BlockDoubleJump();
        BlockFall();
        BlockFlip();
        BlockNPCTalk();
        BlockSuperJumping();
        BlockWallHold();
        BlockWallSuperDashing();
        BlockWaterMove();
        BlockCarryObject();

        b_IsMoreThanHighLanding = false;
        b_IsHighLanding = true;
        b_isDownJumping = false;
        b_isDownJumped = false;
        b_AfterDownJump = false;

        player._Effector.PlayAnimation();

        Invoke("EndHighLanding", f_HighLandingDelayTime);
    }

    public void HighLand()
    {
        // Ground type 5 always gets a normal landing, even after a long fall.
        if (_GroundChecker[0].n_GroundType == 5)
        {
            Land();
        }
        else
        {
            StopJumping();
            StopFalling();
            StopWallHold();
            StopWallFall();
            StopDoubleJump();

            HighLanding();

            // The heavy-landing sound plays only when FadeCanvas reports normal operation.
            if(FadeCanvas.Instance.b_StartOperation)
                player._Effector.PlayAudio(player._Effector.Effdata_BasicMove[5].sfxdata[(int)player._Mover.playertype].str_FmodSFX_Loc);

            if (_GroundRayCaster[0].target != null)
            {
                Platform_Base tmp_platform = _GroundRayCaster[0].target.GetComponent<Platform_Base>();

                if (tmp_platform != null)
                {
                    // Unlike Land, any Platform_Base hit here changes layer, not only
                    // down-jumpable ones.
                    tmp_platform.ChangeLayer_Platform_Falling();

                    if (tmp_platform.GetComponent<Platform_Disappeared>())
                    {
                        tmp_platform.GetComponent<Platform_Disappeared>().RequestDisAppearedByLand();
                    }
                }
            }

            // n_DoubleJumpCount is not cleared here, but StopDoubleJump above has already set it
            // to 0.
            n_WallHoldCurrent = 0;
            n_WallHoldCount = 0;
            n_DashCount = 0;
            if (player._Attacker.b_isKnockBacking_JumpAttack)
            {
                player._Attacker.StopKnockBack_JumpAttack_Player();
            }
            SetCoolTime_Dash();
            player._Attacker.SetCoolTime_JumpAttack();
        }
    }

    public void LandOperation()
    {
        // Lands only when falling and grounded at the same time. During a down jump, landing waits
        // until b_AfterDownJump is set, so the player drops clear of the platform first. The fall
        // length then picks HighLand or Land, with Land used when high landings are disabled.
        if (b_isFalling)
        {
            if (b_isLanded)
            {
                if (b_isDownJumping)
                {
                    if (b_AfterDownJump)
                    {
                        if (b_IsMoreThanHighLanding)
                        {
                            if (b_CanHighLanding)
                                HighLand();
                            else
                                Land();
                        }
                        else
                        {
                            Land();
                        }
                    }
                }

                else
                {
                    if (b_IsMoreThanHighLanding)
                    {
                        if (b_CanHighLanding)
                            HighLand();
                        else
                            Land();
                    }
                    else
                    {
                        Land();
                    }
                }
            }
        }
    }

    //--------------------------
    // 점프 예약

    public void InitJumpReserveTimer()
    {
        // Restarts the jump-buffer window; CoolTimer_JumpReserve counts it up from here.
        f_JumpReservedTimer = 0;
    }

    void CoolTimer_JumpReserve()
    {
        f_JumpReservedTimer += Time.deltaTime * stoptime * Time.timeScale;
    }

    /// <summary>
    /// An old buffered jump expires once the timer passes f_JumpReservedTime, so a jump pressed
    /// long before landing is dropped.
    /// </summary>
    void CoolTimeChecker_JumpReserve()
    {
        if (CustomMath.AisBiggerThanB(f_JumpReservedTimer, f_JumpReservedTime))
        {
            b_JumpReserved = false;
        }
    }

    void SetCoolTime_JumpReserve()
    {
        f_JumpReservedTimer = f_JumpReservedTime;
        b_JumpReserved = true;
    }

    //--------------------------
    //다운점프

    public void DownJump()
    {
        // b_CanDownJump gates the ability itself; b_Blocked_DownJump is not read here.
        if (b_CanDownJump)
        {
            PassingDownPlatform();
        }
    }

    public void BlockDownJump()
    {
        b_Blocked_DownJump = true;
    }

    public void UnBlockDownJump()
    {
        b_Blocked_DownJump = false;
    }

    public void PassingDownPlatform()
    {
        // Works only on type 4 or 5 ground whose collider is solid. It marks the down jump, forces
        // checker [0] off the ground, starts a fall and briefly blocks landing. A Platform_Base
        // with a layer-change block gets it lifted so the platform can let the player through, and
        // b_AfterDownJump is set after f_DownJumpResetTime.
        if (_GroundChecker[0].CurrentAttached != null)
        {
            if (_GroundChecker[0].n_GroundType == 5 || _GroundChecker[0].n_GroundType == 4)
            {
                if (!_GroundChecker[0].CurrentAttached.isTrigger)
                {
                    player._Effector.PlayAudio(player._Effector.Effdata_BasicMove[11].sfxdata[(int)player._Mover.playertype].str_FmodSFX_Loc);
                    b_isDownJumping = true;
                    _GroundChecker[0].b_isOnGround = false;
                    Fall();
                    BlockLand();

                    if (_GroundChecker[0].CurrentAttached.GetComponent<Platform_Base>() != null)
                    {
                        if (_GroundChecker[0].CurrentAttached.GetComponent<Platform_Base>().blockChangeLayer)
                        {
                            _GroundChecker[0].CurrentAttached.GetComponent<Platform_Base>().UnBlockChangeLayer();
                        }
                    }

                    Invoke("DownJumped", f_DownJumpResetTime);
                }
            }
        }
    }

    /// <summary>
    /// Runs through Invoke after f_DownJumpResetTime; from then on LandOperation may land the
    /// player again.
    /// </summary>
    public void DownJumped()
    {
        b_AfterDownJump = true;
        b_isDownJumped = true;
    }

    /// <summary>
    /// While the down key is still held the down-jump state is kept, so the player keeps dropping
    /// through further down-jumpable platforms.
    /// </summary>
    public void ResetDownJumping()
    {
        if (!player.b_Keypressed_DownArrow)
        {
            b_isDownJumping = false;
            UnBlockLand();
            b_AfterDownJump = false;
        }
    }
    //------------
    //더블점프

    public void DoubleJump()
    {
        // BlockDoubleJump and b_isDoubleJumping are set before StopJumping, so StopJumping leaves
        // the jump blocks in place. The jump is then restarted from the current foot height. With
        // the b_SpeDashAfterDoubleJump perk the dash is made ready again.
        if (FadeCanvas.Instance.b_StartOperation)
            player._Effector.PlayAudio(player._Effector.Effdata_BasicMove[10].sfxdata[(int)player._Mover.playertype].str_FmodSFX_Loc);

        BlockDoubleJump();
        b_isDoubleJumping = true;
        StopJumping();
        StopFalling();
        player._Attacker.StopJumpAttack();
        player._Effector.PlayAnimation();

        n_DoubleJumpCount++;
        f_JumpStartPos = FootPos.transform.position.y;

        if (player._Status.b_SpeDashAfterDoubleJump)
        {
            SetCoolTime_Dash();
            n_DashCount = 0;
        }

        b_JumpReserved = false;

        StopIdle();
        StopWallHold();
        BlockJumping();
        BlockNPCTalk();

        player._Attacker.BlockLandAttack();
        player.VelocityChange(_Velocity.x, f_DoubleJumpUpSpeed);

        if (_CoroutineWallHold != null)
            StopCoroutine(_CoroutineWallHold);

        // b_isJumping is set again after StopJumping cleared it, so the double jump goes through
        // the same rise and top-of-jump handling as a first jump.
        b_isJumping = true;
        b_isFalling = false;

        player._Effector.PlayAnimation();

        b_isOnStair = false;

        _GroundChecker[0].n_GroundType = 0;
        _GroundChecker[0].CurrentAttached = null;
    }

    /// <summary>
    /// Ends a double jump completely: lifts its blocks, clears jump flags, resets the start height
    /// and sets the double jump count back to 0.
    /// </summary>
    public void StopDoubleJump()
    {
        UnBlockDoubleJump();
        UnBlockJumping();
        UnBlockCarryObject();
        UnBlockRolling();
        b_isJumping = false;
        b_IsReservedJump = false;
        b_isWallJumping = false;
        f_JumpStartPos = FootPos.transform.position.y;
        b_isDoubleJumping = false;
        player._Effector.PlayAnimation();

        n_DoubleJumpCount = 0;
    }

    public void BlockDoubleJump()
    {
        b_Blocked_DoubleJump = true;
    }

    public void UnBlockDoubleJump()
    {
        b_Blocked_DoubleJump = false;
    }

    //------------
    //구르기

    public IEnumerator CoroutineRolling()
    {
        // The roll speed follows the elapsed time. Example: f_RollingTime 0.5, f_RollingTime_Start
        // 0.1 and f_RollingTime_Mid 0.3 give Start speed before 0.1 s, Mid speed until 0.3 s and
        // End speed after that. RollPlayerRight and RollPlayerLeft read the updated
        // f_RollingSpeed.
        float timer = 0;

        while (CustomMath.AisBiggerThanB(f_RollingTime, timer))
        {
            timer += Time.deltaTime * stoptime * Time.timeScale;
            if (CustomMath.AisBiggerThanB(timer, f_RollingTime_Mid))
                f_RollingSpeed = f_RollingSpeed_End;
            else if (CustomMath.AisBiggerThanB(timer, f_RollingTime_Start))
                f_RollingSpeed = f_RollingSpeed_Mid;
            else
                f_RollingSpeed = f_RollingSpeed_Start;

            yield return null;
        }
        // At the end a landed player stops moving, while an airborne one is sent down at y -5
        // after StopRolling has started a fall.
        StopRolling();
        if (b_isLanded)
        {
            StopMoving();
        }else
        {
            player.VelocityChange(0, -5);
        }
    }

    public void Rolling()
    {
        // Runs only when a roll is ready. A roll started during a land attack with the opposite
        // key held turns the player around and cancels that attack. Falling is cancelled, nearly
        // every other action and attack is blocked, and the roll coroutine restarts. The player
        // gets evasion for f_RollingTime and moves to the evade physics layer.
        if (b_RollingCooltimeOn)
        {
            if (b_isFalling)
            {
                b_isFalling = false;
                b_isJumpHighest = false;
            }
            if (player._Attacker.b_isLandAttacking)
            {
                if ((b_isFacingRight && player.b_Keypressed_LeftArrow) || (!b_isFacingRight && player.b_Keypressed_RightArrow))
                {
                    Flip();
                    player._Attacker.b_isLandAttacking = false;
                }
            }
            BlockMoving();
            BlockJumping();
            BlockRolling();
            BlockDownJump();
            BlockDashing();
            BlockChangePlayerType();
            BlockCarryObject();
            BlockNPCTalk();

            player._Attacker.StopLandAttackOper();
            player._Attacker.b_isAttackMoving = false;
            player._Attacker.b_AttackMove_Start = false;
            player._Attacker.BlockLandAttack();
            player._Attacker.BlockJumpAttack();
            player._Attacker.BlockActiveSkill();

            StopIdle();
            b_isRolling = true;

            player._Effector.PlayAnimation();

            player.b_Keypressed_Dash = false;
            // The roll is spent at once: the ready flag drops, the cooldown restarts from 0 and
            // any buffered roll or dash is cleared.
            b_RollingCooltimeOn = false;
            f_RollingCooltimer = 0;
            InitRollingReservedTime();

            if (_RollingCoroutine != null)
                StopCoroutine(_RollingCoroutine);

            _RollingCoroutine = StartCoroutine(CoroutineRolling());

            player._Status.OnEvade(f_RollingTime, false);
            player._Status.ChangeMainLayerToPlayerPhysicsEvade();
            player._Effector.PlayAudio(player._Effector.Effdata_BasicMove[6].sfxdata[(int)player._Mover.playertype].str_FmodSFX_Loc);
        }
    }

    public void RollPlayerRight()
    {
        // On type 4 ground the vertical speed is held at 0. Elsewhere the roll pushes down each
        // call by f_RollingDownSpeed plus the stair push: y 0 with down speed 3 gives -3 off
        // stairs and -5 on them.
        if (b_isOnStair)
            tmponstair = 1;
        else
            tmponstair = 0;

        if (_GroundChecker[0].n_GroundType == 4)
        {
            player.VelocityChange(f_RollingSpeed, 0);
        }
        else
        {
            player.VelocityChange(f_RollingSpeed, _Velocity.y - f_RollingDownSpeed - f_StairPressDown * tmponstair);
        }

    }

    public void RollPlayerLeft()
    {
        if (b_isOnStair)
            tmponstair = 1;
        else
            tmponstair = 0;

        if (_GroundChecker[0].n_GroundType == 4)
        {
            player.VelocityChange(-f_RollingSpeed, 0);
        }
        else
        {
            player.VelocityChange(-f_RollingSpeed, _Velocity.y - f_RollingDownSpeed - f_StairPressDown * tmponstair);
        }

    }

    public void StopRolling()
    {
        // An airborne player is put into a fall before the blocks lift, so the roll does not leave
        // them hovering.
        if (!b_isLanded)
        {
            Fall();
        }

        UnBlockMoving();
        UnBlockJumping();
        UnBlockRolling();
        UnBlockDownJump();
        UnBlockDashing();
        UnBlockChangePlayerType();
        UnBlockCarryObject();
        UnBlockFlip();
        UnBlockNPCTalk();

        player._Attacker.UnBlockLandAttack();
        player._Attacker.UnBlockJumpAttack();
        player._Attacker.UnBlockActiveSkill();

        // A buffered jump fires at the end of the roll only when grounded and not falling; in the
        // air the buffer is left to expire.
        if (b_JumpReserved)
        {
            if (b_isOnGround && !b_isFalling)
            {
                b_IsReservedJump = true;
                player._Effector.PlayAnimation();
                Jump();
            }
        }

        player.b_Keypressed_Dash = false;
        b_isRolling = false;
        player._Effector.PlayAnimation();

        // The player returns from the evade physics layer that Rolling set.
        player._Status.ChangeMainLayerToPlayerPhysics();
    }

    public void BlockRolling()
    {
        b_Blocked_Rolling = true;
    }

    public void UnBlockRolling()
    {
        b_Blocked_Rolling = false;
    }

    void CoolTimer_Roll()
    {
        f_RollingCooltimer += Time.deltaTime * stoptime * Time.timeScale;
    }

    void CoolTimeChecker_Roll()
    {
        // The cooldown is shortened by f_SpeRollingCooltimeReduce times CustomMath.BoolToInt of
        // the b_SpeShortenRollingCooltime perk. If that gives 1 for the perk, cooldown 1.0 and
        // reduction 0.3 make a roll ready after 0.7 s.
        if (CustomMath.AisBiggerThanB(f_RollingCooltimer, f_RollingCooltime - CustomMath.BoolToInt(player._Status.b_SpeShortenRollingCooltime) * f_SpeRollingCooltimeReduce))
        {
            b_RollingCooltimeOn = true;
        }
    }

    /// <summary>
    /// Makes a roll ready at once by filling the timer to the full cooldown.
    /// </summary>
    void SetCoolTime_Roll()
    {
        f_RollingCooltimer = f_RollingCooltime;
        b_RollingCooltimeOn = true;
    }

    protected void RollingReservedTimer()
    {
        // A buffered roll is dropped once the timer passes f_RollingReservedTime.
        // InitRollingReservedTime also clears any buffered dash.
        if (b_RollingReserved)
        {
            f_RollingReservedTimer += Time.deltaTime * stoptime * Time.timeScale;
            if (CustomMath.AisBiggerThanB(f_RollingReservedTimer, f_RollingReservedTime))
                InitRollingReservedTime();
        }
    }

    public void InitRollingReservedTime()
    {
        f_RollingReservedTimer = 0;
        b_RollingReserved = false;
        b_DashReserved = false;
    }

    //-----------
    //대시

    public IEnumerator CoroutineDash()
    {
        // The dash lasts f_DashTime, plus f_SpeDashTimeAdd scaled by CustomMath.BoolToInt of
        // b_SpeFasterDashSpeed. Afterwards StopDashing runs before StopMoving, so any fall or
        // buffered double jump is decided before horizontal speed is cleared.
        float timer = 0;

        while (CustomMath.AisBiggerThanB(f_DashTime + CustomMath.BoolToInt(player._Status.b_SpeFasterDashSpeed) * f_SpeDashTimeAdd, timer))
        {
            timer += Time.deltaTime * stoptime * Time.timeScale;

            yield return null;
        }
        StopDashing();
        StopMoving();
    }

    public void Dash()
    {
        // Runs only while n_DashCount is under n_DashLimit. The count is reset by Jump, landing,
        // wall hold, cliff falls and the double-jump perk. The dash records a new fall start,
        // raises blocks and clears buffers, then freezes Y position so it stays level. It detaches
        // from platforms and restarts the dash coroutine, with evasion and a dash attack added
        // when those perks are set.
        if (n_DashLimit > n_DashCount)
        {
            BlockMoving();
            BlockJumping();
            BlockDoubleJump();
            BlockDashing();
            BlockRolling();
            BlockNPCTalk();
            BlockChangePlayerType();
            BlockCarryObject();

            player._Attacker.BlockLandAttack();
            player._Attacker.BlockJumpAttack();
            player._Attacker.BlockActiveSkill();

            StopIdle();

            f_FallStartPos = FootPos.transform.position.y;
            b_IsMoreThanHighLanding = false;
            b_RollingReserved = false;
            InitDashReservedTime();

            b_isDashing = true;
            player.b_Keypressed_Dash = false;

            player._Effector.PlayAnimation();

            
            b_DashCooltimeOn = false;
            f_DashCooltimer = 0;
            n_DashCount++;

            // Y is frozen here and released by StopDashing, which sets the constraints back to
            // rotation only.
            _Rigidbody.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;

            OutOfParent();

            if (_dashCoroutine != null)
                StopCoroutine(_dashCoroutine);

            _dashCoroutine = StartCoroutine(CoroutineDash());

            if(player._Status.b_SpeDashEvade)
            {
                player._Status.OnEvade(f_DashTime, false);
                player._Status.ChangeMainLayerToPlayerPhysicsEvade();
            }

            if(player._Status.b_SpeDashAttack)
            {
                player._Attacker.BasicDashAttack();
                b_isJumping = false;
            }

            player._Effector.PlayAudio(player._Effector.Effdata_BasicMove[7].sfxdata[(int)player._Mover.playertype].str_FmodSFX_Loc);
        }
    }

    public void DashPlayerRight()
    {
        // FlipTo obeys the flip block, so a dash with flipping blocked keeps the old facing.
        // Example speed: f_DashSpeed 15 with f_SpeDashSpeedAdd 5 gives 20 when BoolToInt yields 1
        // for the perk.
        FlipTo(true);
        player.VelocityChange(f_DashSpeed + CustomMath.BoolToInt(player._Status.b_SpeFasterDashSpeed) * f_SpeDashSpeedAdd, _Velocity.y);
    }
    public void DashPlayerLeft()
    {
        FlipTo(false);
        player.VelocityChange(-(f_DashSpeed + CustomMath.BoolToInt(player._Status.b_SpeFasterDashSpeed) * f_SpeDashSpeedAdd), _Velocity.y);
    }

    public void StopDashing()
    {
        UnBlockMoving();
        UnBlockJumping();
        UnBlockDoubleJump();
        UnBlockDashing();
        UnBlockRolling();
        UnBlockChangePlayerType();
        UnBlockCarryObject();

        player._Attacker.UnBlockLandAttack();
        player._Attacker.UnBlockJumpAttack();
        player._Attacker.UnBlockActiveSkill();

        // An airborne player is put into a fall first. A double jump buffered during the dash
        // fires afterwards only if double jumps are enabled, the player is in a jump or fall and
        // no double jump is already running.
        if (!b_isLanded)
        {
            Fall();
        }

        if (b_JumpReserved && b_CanDoubleJump)
        {
            if (b_isJumping || b_isFalling)
            {
                if (!b_isDoubleJumping)
                {
                    b_IsReservedJump = true;
                    player._Effector.PlayAnimation();
                    DoubleJump();
                }
            }
        }

        b_isDashing = false;
        player._Effector.PlayAnimation();

        PlayerBase.Instance.b_Keypressed_Dash = false;
        // Constraints return to rotation only, releasing the Y freeze from Dash or WallSuperDash.
        _Rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
    }

    public void BlockDashing()
    {
        b_Blocked_Dash = true;
    }

    public void UnBlockDashing()
    {
        b_Blocked_Dash = false;
    }


    void CoolTimer_Dash()
    {
        f_DashCooltimer += Time.deltaTime * stoptime * Time.timeScale;
    }

    void CoolTimeChecker_Dash()
    {
        // The dash cooldown only completes while grounded or on a wall, so dashing in the air
        // cannot recharge until the player touches ground or a wall.
        if (b_isLanded || b_isWallholding || b_isWallfalling)
        {
            if (CustomMath.AisBiggerThanB(f_DashCooltimer, f_DashCooltime))
            {
                b_DashCooltimeOn = true;
            }
        }
    }

    /// <summary>
    /// Makes a dash ready at once; used on landing and when grabbing a wall.
    /// </summary>
    void SetCoolTime_Dash()
    {
        f_DashCooltimer = f_DashCooltime;
        b_DashCooltimeOn = true;
    }

    protected void DashReservedTimer()
    {
        if (b_DashReserved)
        {
            f_DashReservedTimer += Time.deltaTime * stoptime * Time.timeScale;
            if (CustomMath.AisBiggerThanB(f_DashReservedTimer, f_DashReservedTime))
                InitDashReservedTime();
        }
    }

    /// <summary>
    /// Also clears any buffered roll, since the dash and roll buffers are cleared together.
    /// </summary>
    public void InitDashReservedTime()
    {
        f_DashReservedTimer = 0;
        b_DashReserved = false;
        b_RollingReserved = false;
    }

    //------------
    //벽
    public IEnumerator CoroutineWallHold(int holdcount)
    {
        // Starts a hold only if airborne, then waits f_WallHoldTime before sliding into a wall
        // fall. The caller passes n_WallHoldCount before WallHold adds one to both counters.
        // Example: both counts 2, the coroutine gets 2, WallHold makes n_WallHoldCurrent 3, and 2
        // == 3 - 1 lets this run fall. A newer hold would make the test fail, so only the latest
        // hold acts.
        if (!b_isLanded)
        {
            WallHold();

            float timer = 0;

            while (CustomMath.AisBiggerThanB(f_WallHoldTime, timer))
            {
                timer += Time.deltaTime * stoptime * Time.timeScale;
                yield return null;
            }

            if (!b_isLanded)
            {
                if (b_isWallholding && holdcount == n_WallHoldCurrent - 1)
                {
                    WallFall();
                }
            }
        }
        else
        {
            StopWallHold();
        }
    }

    public void WallHold()
    {
        // Grabbing a wall stops motion, jumps and falls and blocks moving and dashing. It makes
        // the dash ready again and ends any double jump. The player is moved toward the wall by
        // half the wall checker offset in the facing direction, so the sprite sits against the
        // wall.
        StopIdle();
        StopMoving();
        StopJumping();
        StopFalling();
        BlockMoving();
        BlockDashing();
        BlockNPCTalk();

        n_WallHoldCurrent++;
        n_WallHoldCount++;
        n_DashCount = 0;
        b_isJumping = false;
        b_IsReservedJump = false;
        b_isWallJumping = false;
        f_JumpStartPos = FootPos.transform.position.y;
        SetCoolTime_Dash();
        b_isDoubleJumping = false;
        StopDoubleJump();
        b_isWallholding = true;
        player._Effector.PlayAnimation();

        if (b_isFacingRight)
            transform.localPosition = new Vector3(transform.localPosition.x + playerColliders[(int)playertype].v_WallCheckerOffset[0].x * 0.5f, transform.localPosition.y);
        else
            transform.localPosition = new Vector3(transform.localPosition.x - playerColliders[(int)playertype].v_WallCheckerOffset[0].x * 0.5f, transform.localPosition.y);

        // A wall whose Platform_Base uses an up/down rail starts a wall fall at once, at the
        // rail's speed, so the player rides the rail instead of holding.
        if (_WallChecker[0].CurrentCol != null && _WallChecker[0].CurrentCol.GetComponent<Platform_Base>() && _WallChecker[0].CurrentCol.GetComponent<Platform_Base>().b_UseUpDownRail)
        {
            ChangeWallfallSpeed(_WallChecker[0].CurrentCol.GetComponent<Platform_Base>().f_RailSpeed);
            WallFall();
        }
    }

    public void StopWallHold()
    {
        // During a wall super dash the move, dash and talk blocks stay raised, because that dash
        // lifts them itself when it ends.
        if (!b_isWallSuperDashing)
        {
            UnBlockMoving();
            UnBlockDashing();
            UnBlockNPCTalk();
        }

        SetLocalScale(1);
        b_isWallholding = false;
        player._Effector.PlayAnimation();
        ResetWallfallSpeed();
    }

    public void WallFall()
    {
        // Reaching a wall fall while already landed turns into a normal landing. Otherwise the
        // looped slide sound starts and holding becomes falling.
        if (b_isLanded)
        {
            StopWallFall();
            Land();
        }
        else
        {
            player._Effector.PlayAudio_NotOneShot(player._Effector.Effdata_BasicMove[9].Obj_Effect[((int)player._Mover.playertype)]);
            b_isWallholding = false;
            b_isWallfalling = true;
            player._Effector.PlayAnimation();
        }
    }

    /// <summary>
    /// Stops the looped slide sound and rail wall movement. As in StopWallHold, the blocks stay
    /// raised during a wall super dash.
    /// </summary>
    public void StopWallFall()
    {
        UnBlockWallHold();

        if (!b_isWallSuperDashing)
        {
            UnBlockMoving();
            UnBlockDashing();
            UnBlockNPCTalk();
        }

        player._Effector.StopAudio_NotOneShot(player._Effector.Effdata_BasicMove[9].Obj_Effect[((int)playertype)]);
        b_isWallfalling = false;
        player._Effector.PlayAnimation();
        EndRailWallMove();
    }

    public void WallHoldOperation()
    {
        // The hold continues only while the horizontal input is held toward the wall and the
        // opposite key is not pressed. Each call stops the previous hold coroutine and starts a
        // new one, so the f_WallHoldTime countdown starts again from zero and WallHold runs again.
        // Releasing or reversing ends the hold and continues the fall.
        if (b_isLanded)
        {
            Land();
        }
        else
        {
            if (player.b_HorizontalDown)
            {
                if ((b_isFacingRight && player.b_Keypressed_RightArrow && !player.b_Keypressed_LeftArrow) || (!b_isFacingRight && player.b_Keypressed_LeftArrow && !player.b_Keypressed_RightArrow))
                {
                    if (_CoroutineWallHold != null)
                        StopCoroutine(_CoroutineWallHold);

                    _CoroutineWallHold = StartCoroutine(CoroutineWallHold(n_WallHoldCount));
                }
                else
                {
                    StopWallHold();
                    StopWallFall();
                    FallingOperation();
                }
            }
            else
            {
                StopWallHold();
                StopWallFall();
                FallingOperation();
            }
        }
    }

    public void WallFallOperation()
    {
        // On a rail wall the player moves up or down at f_WallHoldFallingSpeed, following the
        // platform's b_isMoveUp. On a plain wall the slide speeds up by that amount each call,
        // capped at the max. Example: y -4, step 1, cap 5 gives -5, and after that it stays at -5.
        if (_WallChecker[0].CurrentCol.GetComponent<Platform_Base>())
        {
            if (_WallChecker[0].CurrentCol.GetComponent<Platform_Base>().b_UseUpDownRail)
            {
                if (_WallChecker[0].CurrentCol.GetComponent<Platform_Base>().b_isMoveUp)
                {
                    RailWallMovePlayerUp(f_WallHoldFallingSpeed);
                }
                else
                {
                    RailWallMovePlayerDown(f_WallHoldFallingSpeed);
                }
            }
            else
            {
                float f_tmp = _Velocity.y - f_WallHoldFallingSpeed;
                player.VelocityChange(_Velocity.x, (f_tmp > (-f_MaxWallFallingSpeed)) ? f_tmp : (-f_MaxWallFallingSpeed));
            }
        }
    }

    public virtual void BlockWallHold()
    {
        b_Blocked_WallHold = true;
    }

    public virtual void UnBlockWallHold()
    {
        b_Blocked_WallHold = false;
    }

    /// <summary>
    /// Sets both the slide step and its cap to the rail speed. ResetWallfallSpeed later restores
    /// only the step from the table.
    /// </summary>
    public void ChangeWallfallSpeed(float _ChangedSpeed)
    {
        if (f_WallHoldFallingSpeed != _ChangedSpeed)
        {
            f_MaxWallFallingSpeed = _ChangedSpeed;
            f_WallHoldFallingSpeed = _ChangedSpeed;
        }
    }

    public void ResetWallfallSpeed()
    {
        f_WallHoldFallingSpeed = playerstatus[((int)playertype)].f_WallHoldFallingSpeed;
    }

    public void RailWallMovePlayerUp(float _Railspeed)
    {
        b_isRailWallMoving = true;
        player.VelocityChange(_Velocity.x, _Railspeed);
    }

    public void RailWallMovePlayerDown(float _Railspeed)
    {
        b_isRailWallMoving = true;
        player.VelocityChange(_Velocity.x, -1f * _Railspeed);
    }

    public void EndRailWallMove()
    {
        b_isRailWallMoving = false;
    }

    public IEnumerator CoroutineWallJump()
    {
        // Moving is blocked so input cannot steer the push-off, while the chosen move method still
        // sets the speed because it only checks the per-direction blocks. After
        // f_WallJumpMovingTime the wall jump ends, and movement is unblocked unless a dash has
        // started meanwhile.
        BlockMoving();
        if (b_isFacingRight)
            MovePlayerRight();
        else
            MovePlayerLeft();

        float timer = 0;

        while (CustomMath.AisBiggerThanB(f_WallJumpMovingTime, timer))
        {
            timer += Time.deltaTime * stoptime * Time.timeScale;

            yield return null;
        }

        b_isWallJumping = false;
        UnBlockWallJump();
        if (!b_isDashing)
            UnBlockMoving();
    }

    public void WallJump()
    {
        // The flip comes first, so the player faces away from the wall and CoroutineWallJump
        // pushes in that new direction. Wall and cliff states are cleared before Jump so its
        // blocks and vertical speed apply cleanly.
        Flip();

        f_JumpStartPos = FootPos.transform.position.y;

        StopWallFall();
        StopWallHold();
        StopCliffFall();
        Jump();
        BlockWallJump();

        SetLocalScale(-1);

        b_isWallJumping = true;

        if (_CoroutineWallJump != null)
            StopCoroutine(_CoroutineWallJump);

        _CoroutineWallJump = StartCoroutine(CoroutineWallJump());
    }

    public void BlockWallJump()
    {
        b_Blocked_WallJump = true;
    }

    public void UnBlockWallJump()
    {
        b_Blocked_WallJump = false;
    }

    //-----------
    //기도
    public void Tribute()
    {
        // Lilly_Soul cannot pray. For other types the prayer animation starts and everything, NPC
        // talk included, is blocked until EndSave lifts it.
        if(playertype != PlayerType.Lilly_Soul)
        {
            player._Effector.PlayAudio(player._Effector.str_SFX_Status[3].str_FmodSFX_Loc);

            b_isTributing = true;
            player._Effector.PlayAnimation();
            b_isTributeEnd = false;
            BlockAll();
            BlockNPCTalk();
        }
    }

    /// <summary>
    /// Marks the end of the prayer; EndSave clears the mark along with the prayer state.
    /// </summary>
    public void SaveEndSetTrue()
    {
        b_isTributeEnd = true;
    }

    public void EndSave()
    {
        // With an NPC in range the dialogue moves on through SendMessage("NextDialog"); otherwise
        // the NPC dialogue flag is cleared. The top and bottom camera masks are then removed and
        // all blocks lifted.
        if(player.NPCChecker.CurrentNPC != null)
        {
            player.NPCChecker.CurrentNPC.SendMessage("NextDialog");
        }
        else
        {
            player.b_isNPCDialog = false;
        }

        CameraEffectManager.TopBotMaskingOff();
        b_isTributing = false;
        b_isTributeEnd = false;
        player._Effector.PlayAnimation();
        UnBlockAll();
        UnBlockNPCTalk();
    }

    //----------
    //물속 이동
    public void StartWaterMove()
    {
        // Only the Aide can move through water, and only when b_CanWaterMove is set and water
        // movement is not blocked. Any other type is switched through SwitchPlayerType instead.
        // Water speeds replace the current move and jump values, and dashes, rolls, wall holds,
        // super jumps, talk and type changes are blocked.
        if(playertype == PlayerType.Aide)
        {
            if (b_CanWaterMove && !b_Blocked_WaterMove)
            {
                PlayWaterMoveStartEff();

                f_MovingSpeed = playerstatus[(int)playertype].f_WaterMovingSpeed;
                f_JumpUpSpeed = playerstatus[(int)playertype].f_WaterJumpSpeed;
                f_JumpUpDecreaseRate = playerstatus[(int)playertype].f_WaterJumpUpDecreaseRate;
                b_isJumpHighest = false;

                SetLocalScale(1);

                BlockDashing();
                BlockRolling();
                BlockWallHold();
                BlockSuperJumping();
                BlockNPCTalk();
                BlockChangePlayerType();

                b_isWaterMoving = true;
            }
        }
        else
        {
            SwitchPlayerType();
        }
    }

    /// <summary>
    /// Restores move and jump values from the table for the current type and lifts the blocks
    /// StartWaterMove raised. Jump and Fall call it through Invoke with a 0.2 s delay.
    /// </summary>
    public void StopWaterMove()
    {
        f_MovingSpeed = playerstatus[(int)playertype].f_MovingSpeed;
        f_JumpUpSpeed = playerstatus[(int)playertype].f_JumpUpSpeed;
        f_JumpUpDecreaseRate = playerstatus[(int)playertype].f_JumpUpDecreaseRate;

        UnBlockDashing();
        UnBlockRolling();
        UnBlockWallHold();
        UnBlockSuperJumping();
        UnBlockNPCTalk();
        UnBlockChangePlayerType();

        b_isWaterMoving = false;
    }

    public void BlockWaterMove()
    {
        b_Blocked_WaterMove = true;
    }

    public void UnBlockWaterMove()
    {
        b_Blocked_WaterMove = false;
    }

    /// <summary>
    /// The water leg object is only shown or hidden here; no other state changes.
    /// </summary>
    void PlayWaterMoveStartEff()
    {
        obj_WaterMoveLeg.SetActive(true);
    }

    void PlayWaterMoveEndEff()
    {
        obj_WaterMoveLeg.SetActive(false);
    }

    //------------------
    //슈퍼점프 (위로)

    public IEnumerator CoroutineSuperJump()
    {
        // The super jump lasts f_SuperJumpTime; afterwards StopSuperJumping starts a fall if
        // airborne, and StopMoving clears horizontal speed.
        float timer = 0;

        while (CustomMath.AisBiggerThanB(f_SuperJumpTime, timer))
        {
            timer += Time.deltaTime * stoptime * Time.timeScale;

            yield return null;
        }
        StopSuperJumping();
        StopMoving();
    }
    
    public void SuperJump()
    {
        // Aide only. Locks movement, jumping, dashing, another super jump, talk and type changes,
        // spends the cooldown and charge, clears position freezes except rotation, and restarts
        // the coroutine.
        if (playertype == PlayerType.Aide)
        {
            BlockMoving();
            BlockJumping();
            BlockDashing();
            BlockSuperJumping();
            BlockNPCTalk();
            BlockChangePlayerType();

            StopIdle();

            b_isSuperJumping = true;

            player._Effector.PlayAnimation();

            b_SuperJumpCooltimeOn = false;
            Init_ChargeTime_SuperJump();
            f_SuperJumpCooltimer = 0;

            _Rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;

            if (_SuperJumpCoroutine != null)
                StopCoroutine(_SuperJumpCoroutine);

            _SuperJumpCoroutine = StartCoroutine(CoroutineSuperJump());

            player._Effector.PlayAudio(player._Effector.Effdata_AideOnly[17].sfxdata[(int)player._Mover.playertype].str_FmodSFX_Loc);
        }
    }

    public void SuperJumpPlayerUp()
    {
        // Drives the upward launch at f_SuperJumpSpeed.
        player.VelocityChange(-_Velocity.x, f_SuperJumpSpeed);
    }

    public void StopSuperJumping()
    {
        // Undoes SuperJump's blocks for the Aide only, and falls if still airborne.
        if (playertype == PlayerType.Aide)
        {
            UnBlockMoving();
            UnBlockDashing();
            UnBlockSuperJumping();
            UnBlockNPCTalk();
            UnBlockChangePlayerType();

            if (!b_isLanded)
            {
                Fall();
            }

            b_isSuperJumping = false;
            player._Effector.PlayAnimation();
            _Rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
    }

    protected virtual void BlockSuperJumping()
    {
        b_Blocked_SuperJump = true;
    }

    protected virtual void UnBlockSuperJumping()
    {
        b_Blocked_SuperJump = false;
    }


    void CoolTimer_SuperJump()
    {
        f_SuperJumpCooltimer += Time.deltaTime;
    }

    void CoolTimeChecker_SuperJump()
    {
        // The super jump becomes ready only while landed, so its cooldown cannot complete mid-air.
        if (b_isLanded && CustomMath.AisBiggerThanB(f_SuperJumpCooltimer, f_SuperJumpCooltime))
        {
            b_SuperJumpCooltimeOn = true;
        }
    }

    /// <summary>
    /// Makes a super jump ready at once.
    /// </summary>
    void SetCoolTime_SuperJump()
    {
        f_SuperJumpCooltimer = f_SuperJumpCooltime;
        b_SuperJumpCooltimeOn = true;
    }

    public void ChargeTimer_SuperJump()
    {
        // Aide only. Each call stops motion and any wall fall, raises the charge blocks again and
        // adds a frame's time to the charge. The animation is replayed only on the first call of a
        // charge.
        if (playertype == PlayerType.Aide)
        {
            StopMoving();
            StopWallFall();

            BlockMoving();
            BlockRolling();
            BlockJumping();
            BlockNPCTalk();
            BlockChangePlayerType();

            if (!b_isSuperJumpCharging)
            {
                b_isSuperJumpCharging = true;
                player._Effector.PlayAnimation();
            }
            f_SuperJumpChargetimer += Time.deltaTime;
        }
    }

    /// <summary>
    /// Ends a charge without jumping, lifts its blocks and resets the charge timer and finished
    /// flag.
    /// </summary>
    public void EndChargeTimer_SuperJump()
    {
        b_isSuperJumpCharging = false;
        player._Effector.PlayAnimation();

        UnBlockMoving();
        UnBlockRolling();
        UnBlockJumping();
        UnBlockNPCTalk();
        UnBlockChangePlayerType();

        Init_ChargeTime_SuperJump();
    }

    void ChargeTimeChecker_SuperJump()
    {
        // The charge is finished once the timer passes f_SuperJumpChargetime; the flag stays true
        // until Init_ChargeTime_SuperJump.
        if (CustomMath.AisBiggerThanB(f_SuperJumpChargetimer, f_SuperJumpChargetime))
        {
            b_SuperJumpChargeFinished = true;
        }
    }

    public void Init_ChargeTime_SuperJump()
    {
        b_SuperJumpChargeFinished = false;
        f_SuperJumpChargetimer = 0;
    }

    public IEnumerator CoroutineWallSuperDash()
    {
        // The wall super dash lasts f_WallSuperDashTime, then stops and clears horizontal speed
        // like the other timed moves.
        float timer = 0;

        while (CustomMath.AisBiggerThanB(f_WallSuperDashTime, timer))
        {
            timer += Time.deltaTime * stoptime * Time.timeScale;

            yield return null;
        }
        StopWallSuperDashing();
        StopMoving();
    }

    public void WallSuperDash()
    {
        // Aide only. The flip points the player away from the wall, and Y is frozen so the dash
        // stays level until StopWallSuperDashing releases it.
        if (playertype == PlayerType.Aide)
        {
            Flip();

            BlockMoving();
            BlockJumping();
            BlockDashing();
            BlockWallSuperDashing();
            BlockChangePlayerType();
            BlockNPCTalk();

            StopIdle();

            b_isWallSuperDashing = true;

            player._Effector.PlayAnimation();

            b_WallSuperDashCooltimeOn = false;
            Init_ChargeTime_WallSuperDash();
            f_WallSuperDashCooltimer = 0;

            _Rigidbody.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;

            if (_WallSuperdashCoroutine != null)
                StopCoroutine(_WallSuperdashCoroutine);

            _WallSuperdashCoroutine = StartCoroutine(CoroutineWallSuperDash());
        }
    }

    public void SuperDashPlayerRight()
    {
        player.VelocityChange(f_WallSuperDashSpeed, _Velocity.y);
    }
    public void SuperDashPlayerLeft()
    {
        player.VelocityChange(-f_WallSuperDashSpeed, _Velocity.y);
    }

    public void StopWallSuperDashing()
    {
        if (playertype == PlayerType.Aide)
        {
            // Lifts the wall super dash blocks and falls if airborne. StopWallHold and
            // StopWallFall check b_isWallSuperDashing to keep their blocks while this runs.
            UnBlockMoving();
            UnBlockDashing();
            UnBlockWallSuperDashing();
            UnBlockChangePlayerType();
            UnBlockNPCTalk();

            if (!b_isLanded)
            {
                Fall();
            }

            b_isWallSuperDashing = false;
            player._Effector.PlayAnimation();
            _Rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
    }

    protected virtual void BlockWallSuperDashing()
    {
        b_Blocked_WallSuperDash = true;
    }

    protected virtual void UnBlockWallSuperDashing()
    {
        b_Blocked_WallSuperDash = false;
    }


    void CoolTimer_WallSuperDash()
    {
        f_WallSuperDashCooltimer += Time.deltaTime * stoptime * Time.timeScale;
    }

    void CoolTimeChecker_WallSuperDash()
    {
        // Like the dash, this cooldown only completes while grounded or on a wall.
        if (b_isLanded || b_isWallholding || b_isWallfalling)
        {
            if (CustomMath.AisBiggerThanB(f_WallSuperDashCooltimer, f_WallSuperDashCooltime))
            {
                b_WallSuperDashCooltimeOn = true;
            }
        }
    }

    void SetCoolTime_WallSuperDash()
    {
        f_WallSuperDashCooltimer = f_WallSuperDashCooltime;
        b_WallSuperDashCooltimeOn = true;
    }

    /// <summary>
    /// Aide only; each call adds a frame's time to the charge and replays the charging animation.
    /// </summary>
    public void ChargeTimer_WallSuperDash()
    {
        if (playertype == PlayerType.Aide)
        {
            f_WallSuperDashChargetimer += Time.deltaTime;
            b_isWallSuperDashCharging = true;
            player._Effector.PlayAnimation();
        }
    }

    void ChargeTimeChecker_WallSuperDash()
    {
        if (CustomMath.AisBiggerThanB(f_WallSuperDashChargetimer, f_WallSuperDashChargetime))
        {
            b_WallSuperDashChargeFinished = true;
        }
    }

    public void Init_ChargeTime_WallSuperDash()
    {
        b_WallSuperDashChargeFinished = false;
        f_WallSuperDashChargetimer = 0;
    }

    /// <summary>
    /// Ends a wall charge. A player still holding the wall goes back through WallHoldOperation, so
    /// the hold restarts or ends depending on the input held.
    /// </summary>
    public void EndChargeTimer_WallSuperDash()
    {
        b_isWallSuperDashCharging = false;
        player._Effector.PlayAnimation();
        UnBlockRolling();
        UnBlockJumping();
        if (b_isWallholding)
        {
            WallHoldOperation();
        }
        Init_ChargeTime_WallSuperDash();
    }

    //------------
    //오브젝트 옮기기
    public void CarryObject(GameObject _objecttoCarry)
    {
        // Blocks every action that would break the carry, then records the object's original
        // parent. Unless the object sits on a down-jumpable platform, the player is moved 2 units
        // to the object's side. The object is then parented under the player and made kinematic so
        // it moves with them, nudged 0.01 in the facing direction, and movement drops to the carry
        // speed with flipping blocked.
        BlockJumping();
        BlockDoubleJump();
        BlockDownJump();
        BlockChangePlayerType();
        BlockDashing();
        BlockRolling();
        BlockNPCTalk();
        BlockSuperJumping();
        BlockWallSuperDashing();
        BlockWallHold();
        BlockWallJump();
        BlockWaterMove();
        player._Attacker.BlockActiveSkill();
        player._Attacker.BlockLandAttack();
        player._Attacker.BlockJumpAttack();
        CurrentCarryObject = _objecttoCarry;

        // The original parent is only captured if none is stored yet, so a stale stored parent
        // from a previous carry would be reused.
        if (CurrentCarryObject.transform.parent != null && tmpGameObjToCarryObjsOriginalParent == null)
        {
            tmpGameObjToCarryObjsOriginalParent = CurrentCarryObject.transform.parent.gameObject;
        }

        if (CurrentCarryObject.transform.position.x > transform.position.x)
        {
            b_isCarryObjOnRight = true;
            if (!CurrentCarryObject.GetComponent<Object_Moveable>().b_isOnCanDownPlatform)
            {
                transform.position = new Vector3(CurrentCarryObject.transform.position.x - 2, transform.position.y, 0);
            }
        }
        else
        {
            b_isCarryObjOnRight = false;
            if (!CurrentCarryObject.GetComponent<Object_Moveable>().b_isOnCanDownPlatform)
            {
                transform.position = new Vector3(CurrentCarryObject.transform.position.x + 2, transform.position.y, 0);
            }
        }

        CurrentCarryObject.transform.parent = this.gameObject.transform;
        CurrentCarryObject.GetComponent<Object_Moveable>().b_isCarrying = true;
        CurrentCarryObject.GetComponent<Object_Moveable>()._Rigidbody.bodyType = RigidbodyType2D.Kinematic;
        CurrentCarryObject.transform.position = new Vector3(CurrentCarryObject.transform.position.x + 0.01f * n_LRType,CurrentCarryObject.transform.position.y);
        f_MovingSpeed = playerstatus[(int)playertype].f_CarryObjectSpeed;
        BlockFlip();
        StopIdle();

        b_isCarryingObject = true;
        player._Effector.PlayAnimation();
    }

    /// <summary>
    /// Lifts the carry blocks and clears the held dash key. The object gets its original parent
    /// back, if one was stored, and a Dynamic body. Table move speed and flipping return.
    /// </summary>
    public void StopCarryObject()
    {
        UnBlockJumping();
        UnBlockDoubleJump();
        UnBlockDownJump();
        UnBlockChangePlayerType();
        UnBlockDashing();
        UnBlockRolling();
        UnBlockNPCTalk();
        UnBlockSuperJumping();
        UnBlockWallSuperDashing();
        UnBlockWallHold();
        UnBlockWallJump();
        UnBlockWaterMove();
        player._Attacker.UnBlockActiveSkill();
        player._Attacker.UnBlockLandAttack();
        player._Attacker.UnBlockJumpAttack();
        player.b_KeyHolded_Dash = false;

        if (tmpGameObjToCarryObjsOriginalParent != null)
        {
            CurrentCarryObject.transform.parent = tmpGameObjToCarryObjsOriginalParent.transform;
            tmpGameObjToCarryObjsOriginalParent = null;
        }

        if (CurrentCarryObject != null)
        {
            CurrentCarryObject.GetComponent<Object_Moveable>().b_isCarrying = false;
            CurrentCarryObject.GetComponent<Object_Moveable>()._Rigidbody.bodyType = RigidbodyType2D.Dynamic;
            CurrentCarryObject = null;
        }
        f_MovingSpeed = playerstatus[(int)playertype].f_MovingSpeed;
        UnBlockFlip();

        b_isCarryingObject = false;
        player._Effector.PlayAnimation();
    }

    public void CheckPullPush()
    {
        // Pressing toward the object pushes and pressing away pulls. Example: with the object on
        // the right, the right arrow means push and the left arrow means pull. No key clears both
        // flags.
        if (b_isCarryObjOnRight)
        {
            if (player.b_Keypressed_RightArrow)
            {
                b_isPulling = false;
                b_isPushing = true;
            }
            else if (player.b_Keypressed_LeftArrow)
            {
                b_isPulling = true;
                b_isPushing = false;
            }
            else
            {
                b_isPulling = false;
                b_isPushing = false;
            }
        }
        else
        {
            if (player.b_Keypressed_RightArrow)
            {
                b_isPulling = true;
                b_isPushing = false;
            }
            else if (player.b_Keypressed_LeftArrow)
            {
                b_isPulling = false;
                b_isPushing = true;
            }
            else
            {
                b_isPulling = false;
                b_isPushing = false;
            }
        }
        player._Effector.PlayAnimation();
    }

    public void BlockCarryObject()
    {
        b_Blocked_CarryObject = true;
    }

    public void UnBlockCarryObject()
    {
        b_Blocked_CarryObject = false;
    }


    //---------------
    //위아래 바라보기
    public void LookOriginalPos()
    {
        // Only while FadeCanvas reports normal operation. Look-up and look-down timers are
        // cleared, and the camera target is reset to the player with no offset. The reset runs
        // only on the change back to the normal view, so it is not repeated every frame.
        if(FadeCanvas.Instance.b_StartOperation)
        {
            if (!b_LookingOriginalPos)
            {
                b_LookUpPressed = false;
                b_LookDownPressed = false;
                f_LookUpRequireTimer = 0;
                f_LookDownRequireTimer = 0;
            
                if (ProCamera2D.Instance != null)
                {
                    ProCamera2D.Instance.RemoveAllCameraTargets(0);
                    ProCamera2D.Instance.AddCameraTarget(PlayerBase.Instance.gameObject.transform, 1, 1, 0, Vector2.zero);
                }
            }
            b_LookingOriginalPos = true;
        }
    }

    public bool CheckLookUP()
    {
        // Returns true once the look-up key has been held past f_LookUpRequireTime. Example: a 0.5
        // s requirement returns true on the first frame after 0.5 s of holding. Releasing the key
        // sets the timer back to 0.
        if (b_LookUpPressed)
        {
            f_LookUpRequireTimer = f_LookUpRequireTimer + Time.deltaTime * stoptime * Time.timeScale;
            if (f_LookUpRequireTimer > f_LookUpRequireTime)
                return true;
            else
                return false;
        }
        f_LookUpRequireTimer = 0;
        return false;
    }

    /// <summary>
    /// Replaces all camera targets with the player offset upward by f_LookUpAmount.
    /// </summary>
    public void LookUpside()
    {
        b_LookingOriginalPos = false;

        if (ProCamera2D.Instance != null)
        {
            ProCamera2D.Instance.RemoveAllCameraTargets(0);
            ProCamera2D.Instance.AddCameraTarget(PlayerBase.Instance.gameObject.transform, 1, 1, 0, new Vector2(0,f_LookUpAmount));
        }
    }

    /// <summary>
    /// Same rule as CheckLookUP with f_LookDownRequireTime; this timer adds plain Time.deltaTime
    /// without stoptime or timeScale.
    /// </summary>
    public bool CheckLookDown()
    {
        if (b_LookDownPressed)
        {
            f_LookDownRequireTimer = f_LookDownRequireTimer + Time.deltaTime;
            if (f_LookDownRequireTimer > f_LookDownRequireTime)
                return true;
            else
                return false;
        }
        f_LookDownRequireTimer = 0;
        return false;
    }

    /// <summary>
    /// Replaces all camera targets with the player offset downward by f_LookDownAmount.
    /// </summary>
    public void LookDownside()
    {
        b_LookingOriginalPos = false;

        if (ProCamera2D.Instance != null)
        {
            ProCamera2D.Instance.RemoveAllCameraTargets(0);
            ProCamera2D.Instance.AddCameraTarget(PlayerBase.Instance.gameObject.transform, 1, 1, 0, new Vector2(0,-f_LookDownAmount));
        }
    }

    //------------
    //좌우반전
    public void Flip()
    {
        // Negates the x scale, so it depends on the current sign; FlipTo and ForceFlipTo set an
        // exact +1 or -1 instead.
        if (!b_FlipBlocked)
        {
            b_isFacingRight = !b_isFacingRight;
            Vector3 tmpv3 = transform.localScale;
            tmpv3.x *= -1;
            transform.localScale = tmpv3;
        }
    }

    /// <summary>
    /// Sets the scale x to exactly 1 or -1, unless flipping is blocked.
    /// </summary>
    public void FlipTo(bool _FacingRight)
    {
        if (!b_FlipBlocked)
        {
            if (_FacingRight)
            {
                b_isFacingRight = true;
                Vector3 tmpv3 = transform.localScale;
                tmpv3.x = 1;
                transform.localScale = tmpv3;
            }
            else
            {
                b_isFacingRight = false;
                Vector3 tmpv3 = transform.localScale;
                tmpv3.x = -1;
                transform.localScale = tmpv3;
            }
        }
    }

    /// <summary>
    /// Like FlipTo but ignores b_FlipBlocked, for cases that must set the facing regardless.
    /// </summary>
    public void ForceFlipTo(bool _FacingRight)
    {
        if (_FacingRight)
        {
            b_isFacingRight = true;
            Vector3 tmpv3 = transform.localScale;
            tmpv3.x = 1;
            transform.localScale = tmpv3;
        }
        else
        {
            b_isFacingRight = false;
            Vector3 tmpv3 = transform.localScale;
            tmpv3.x = -1;
            transform.localScale = tmpv3;
        }
    }

    public void BlockFlip()
    {
        b_FlipBlocked = true;
    }

    public void UnBlockFlip()
    {
        b_FlipBlocked = false;
    }

    /// <summary>
    /// Re-applies the scale that fits b_isFacingRight, used after reparenting may have changed the
    /// local scale.
    /// </summary>
    public void FlipCheck()
    {
        if (b_isFacingRight)
        {
            FlipTo(true);
        }
        else
        {
            FlipTo(false);
        }
    }

    //---------------
    //플레이어 교체
    public void BlockChangePlayerType()
    {
        b_Blocked_ChangePlayerType = true;
    }

    public void UnBlockChangePlayerType()
    {
        b_Blocked_ChangePlayerType = false;
    }

    /// <summary>
    /// Changes to the Lilly_Soul type, with the change sound when allowed, and turns the soul hair
    /// effect off.
    /// </summary>
    public void ChangePlayerToSoul()
    {
        ChangePlayerTypeTo(PlayerType.Lilly_Soul);
        player._Effector.SetHairSoul(false);
    }

    /// <summary>
    /// Runs through Invoke after f_ChangePlayerTime. It lifts movement, fall, flip and talk blocks
    /// and re-aligns a wall-holding player to the new type's wall offset. Lilly_Umbrella and
    /// Lilly_Soul keep jump, roll, dash and attack blocks, so those types stay limited to what
    /// remains unblocked.
    /// </summary>
    public void EndChangePlayerType()
    {
        UnBlockChangePlayerType();

        UnBlockMoving();
        UnBlockFall();
        UnBlockFlip();
        UnBlockNPCTalk();

        if (b_isWallholding || b_isWallfalling)
        {
            if (b_isFacingRight)
                transform.localPosition = new Vector3(transform.localPosition.x + playerColliders[(int)playertype].v_WallCheckerOffset[0].x * 0.5f, transform.localPosition.y);
            else
                transform.localPosition = new Vector3(transform.localPosition.x - playerColliders[(int)playertype].v_WallCheckerOffset[0].x * 0.5f, transform.localPosition.y);
        }

        if (playertype != PlayerType.Lilly_Umbrella && playertype != PlayerType.Lilly_Soul)
        {
            UnBlockJumping();
            UnBlockRolling();
            UnBlockDashing();
            UnBlockDownJump();
            UnBlockDoubleJump();
            UnBlockSuperJumping();
            UnBlockWallHold();
            UnBlockWallSuperDashing();
            UnBlockWaterMove();
            player._Attacker.UnBlockLandAttack();
            player._Attacker.UnBlockJumpAttack();
            player._Attacker.UnBlockActiveSkill();
            player._Attacker.UnBlockChargeAttacking();
        }
    }

    public void BlockChangeEff()
    {
        b_Blocked_ChangeEff = true;
    }

    public void UnBlockChangeEff()
    {
        b_Blocked_ChangeEff = false;
    }

    void CoolTimer_ChangePlayer()
    {
        f_ChangePlayerCooltimer += Time.deltaTime * stoptime * Time.timeScale;
    }

    /// <summary>
    /// The type-change cooldown completes once f_ChangePlayerCooltimer passes
    /// f_ChangePlayerCooltime.
    /// </summary>
    void CoolTimeChecker_ChangePlayer()
    {
        if (CustomMath.AisBiggerThanB(f_ChangePlayerCooltimer, f_ChangePlayerCooltime))
        {
            b_ChangePlayerCooltimeOn = true;
        }
    }

    public void ChangePlayerTypeToWithOutSound(PlayerType _PlayerTypeToChange)
    {
        // The new type is written to StaticDataManager first, then visuals are set. Lilly types
        // show PlayerSprite[0] and re-equip the last weapon, while the Aide shows PlayerSprite[1],
        // cancels a jump attack and equips the Aide weapon. Type colliders and stats follow, and
        // nearly everything stays blocked until EndChangePlayerType runs after f_ChangePlayerTime.
        playertype = _PlayerTypeToChange;
        StaticDataManager.Instance.playerstatusdata.n_CurrentPlayerType = (int)playertype;

        // The change effect plays unless b_Blocked_ChangeEff is set, and the soul hair effect is
        // on for every type except Lilly_Soul.
        if ((int)playertype == (int)PlayerType.Lilly || playertype == PlayerType.Lilly_Umbrella || playertype == PlayerType.Lilly_Soul)
        {
            if (playertype != PlayerType.Lilly_Soul)
            {
                if (!b_Blocked_ChangeEff)
                {
                    player._Effector.PlayChangeEffect();
                }
                player._Effector.SetHairSoul(true);
            }
            else
            {
                player._Effector.SetHairSoul(false);
            }

            PlayerSprite[0].SetActive(true);
            PlayerSprite[1].SetActive(false);
            player._Status.SetWeaponEquiped(player._Status.lastweapontype);
        }
        else
        {
            if (!b_Blocked_ChangeEff)
            {
                player._Effector.PlayChangeEffect();
            }
            PlayerSprite[0].SetActive(false);
            PlayerSprite[1].SetActive(true);
            player._Effector.SetHairSoul(true);

            if (player._Attacker.b_isJumpAttacking)
            {
                player._Attacker.StopJumpAttack();
                player._Status.UnBlockChangeWeapon();
            }
            player._Status.SetWeaponEquiped(e_WeaponType.Aide);
        }


        // The change-effect block only covers this one call, so callers set it just before calling
        // and need not clear it.
        UnBlockChangeEff();
        SetPlayerCol((int)playertype);

        BlockChangePlayerType();

        InitMover_PlayerData();
        StopMoving();
        player._Effector.PlayAnimation();

        f_ChangePlayerCooltimer = 0;

        BlockMoving();
        BlockJumping();
        BlockRolling();
        BlockDashing();
        BlockDownJump();
        BlockDoubleJump();
        BlockFall();
        BlockFlip();
        BlockNPCTalk();
        BlockSuperJumping();
        BlockWallHold();
        BlockWallSuperDashing();
        BlockWaterMove();
        player._Attacker.BlockLandAttack();
        player._Attacker.BlockJumpAttack();
        player._Attacker.BlockActiveSkill();
        player._Attacker.BlockChargeAttacking();

        player._Mover.go_UmbrellaBlocker.SetActive(false);
        player._Effector.OnOffUmbrellaMask(false);

        Invoke("EndChangePlayerType", f_ChangePlayerTime);
    }

    /// <summary>
    /// Adds the change sound, only during normal operation, with input allowed and when the type
    /// being left is not Lilly_Soul, then does the full change.
    /// </summary>
    public void ChangePlayerTypeTo(PlayerType _PlayerTypeToChange)
    {
        if (FadeCanvas.Instance.b_StartOperation)
        {
            if(player.b_CanGetInput && playertype != PlayerType.Lilly_Soul)
                player._Effector.PlayAudio(player._Effector.Effdata_Special[4].sfxdata[(int)playertype].str_FmodSFX_Loc);
        }

        ChangePlayerTypeToWithOutSound(_PlayerTypeToChange);
    }

    public void SwitchPlayerType()
    {
        // Lilly and Lilly_Umbrella become the Aide; the Aide and Lilly_Soul become Lilly. Nothing
        // happens while switching is disabled or while gliding with the umbrella.
        if(b_CanChangePlayer && !b_isUmbrellaGliding)
        {
            if ((int)playertype == (int)PlayerType.Lilly || playertype == PlayerType.Lilly_Umbrella)
            {
                ChangePlayerTypeTo(PlayerType.Aide);
            }
            else
            {
                ChangePlayerTypeTo(PlayerType.Lilly);
            }
            SetPlayerCol((int)playertype);
        }
    }

    /// <summary>
    /// Copies the type's layout onto the live colliders and checkers; ground checkers get scale and
    /// position, and ground rays sit at the ground checker offsets moved 0.2 left. Example: offset
    /// (0.5, -1) puts a ray at (0.3, -1).
    /// </summary>
    void SetPlayerCol(int _playertype)
    {
        MainCollider_Box.size = playerColliders[_playertype].v_MainCol_BoxSize;
        MainCollider_Box.offset = playerColliders[_playertype].v_MainCol_BoxOffset;

        BotCollider_Box.size = playerColliders[_playertype].v_BotCol_BoxSize;
        BotCollider_Box.offset = playerColliders[_playertype].v_BotCol_BoxOffset;

        MainCollider_Cap.size = playerColliders[_playertype].v_MainCol_CapSize;
        MainCollider_Cap.offset = playerColliders[_playertype].v_MainCol_CapOffset;

        DamagedCollider.size = playerColliders[_playertype].v_DamagedColSize;
        DamagedCollider.offset = playerColliders[_playertype].v_DamagedColOffset;

        for (int i = 0; i < Tr_GroundChecker.Length; i++)
        {
            Tr_GroundChecker[i].localScale = playerColliders[_playertype].v_GroundCheckerSize[i];
            Tr_GroundChecker[i].localPosition = playerColliders[_playertype].v_GroundCheckerOffset[i];
        }

        for (int i = 0; i < _GroundRayCaster.Length; i++)
        {
            _GroundRayCaster[i].transform.localPosition = new Vector2(playerColliders[_playertype].v_GroundCheckerOffset[i].x - 0.2f, playerColliders[_playertype].v_GroundCheckerOffset[i].y);
        }
        _FootRayCaster_Front.transform.localPosition = playerColliders[_playertype].v_FootRayCaster_FrontPos;

        _FootRayCaster_Back.transform.localPosition = playerColliders[_playertype].v_FootRayCaster_BackPos;


        _FootRayCaster_Pre.transform.localPosition = playerColliders[_playertype].v_FootRayCaster_PrePos;
        _FootRayCaster_Pre.f_Length = playerColliders[_playertype].f_FootRayCaster_PreLength;

        for (int i = 0; i < Tr_WallChecker.Length; i++)
        {
            Tr_WallChecker[i].localScale = playerColliders[_playertype].v_WallCheckerSize[i];
            Tr_WallChecker[i].localPosition = playerColliders[_playertype].v_WallCheckerOffset[i];
        }

        CliffCollider.size = playerColliders[_playertype].v_CliffColliderSize;
        CliffCollider.offset = playerColliders[_playertype].v_CliffColliderOffset;
    }
    //-------------
    //NPC Talk

    public void BlockNPCTalk()
    {
        b_Blocked_NPCTalk = true;
    }

    public void UnBlockNPCTalk()
    {
        b_Blocked_NPCTalk = false;
    }

    //-------------
    //쿨타임 관련
    public void Mover_Cooltimer()
    {
        // All timers are advanced before any readiness check, so each check sees this frame's
        // time.
        CoolTimer_Roll();
        CoolTimer_Dash();
        CoolTimer_JumpReserve();
        CoolTimer_SuperJump();
        CoolTimer_WallSuperDash();
        CoolTimer_ChangePlayer();

        CoolTimeChecker_Roll();
        CoolTimeChecker_Dash();
        CoolTimeChecker_JumpReserve();
        CoolTimeChecker_SuperJump();
        CoolTimeChecker_WallSuperDash();
        CoolTimeChecker_ChangePlayer();
    }

    //-------------
    //차지 관련

    public void Mover_ChargeTimer()
    {
        // Only marks charges as finished; the charge timers themselves grow in
        // ChargeTimer_SuperJump and ChargeTimer_WallSuperDash.
        ChargeTimeChecker_SuperJump();
        ChargeTimeChecker_WallSuperDash();
    }

    //-------------
    //예약 관련
    public void Mover_ReservedOperate()
    {
        // Ages the roll and dash input buffers so old presses expire.
        RollingReservedTimer();
        DashReservedTimer();
    }

    public void StopAll()
    {
        // Stops every action in turn. StopRolling, StopDashing, StopSuperJumping and
        // StopWallSuperDashing each start a fall if the player is airborne, so this can leave the
        // player falling.
        StopIdle();
        StopMoving();
        StopJumping();
        StopFalling();
        StopRolling();
        StopDashing();
        StopWallHold();
        StopWallFall();
        StopWaterMove();
        StopSuperJumping();
        StopWallSuperDashing();
    }
    
    /// <summary>
    /// NPC talk and the change effect are not covered, so Tribute blocks talk separately.
    /// </summary>
    public void BlockAll()
    {
        BlockMoving();
        BlockFlip();
        BlockJumping();
        BlockFall();
        BlockDownJump();
        BlockRolling();
        BlockDashing();
        BlockDoubleJump();
        BlockWallHold();
        BlockWallJump();
        BlockWaterMove();
        BlockSuperJumping();
        BlockWallSuperDashing();
        BlockCarryObject();
        BlockChangePlayerType();
    }

    /// <summary>
    /// Lifts the same set of blocks as BlockAll; NPC talk and the change effect are not included.
    /// </summary>
    public void UnBlockAll()
    {
        UnBlockMoving();
        UnBlockFlip();
        UnBlockJumping();
        UnBlockFall();
        UnBlockDownJump();
        UnBlockRolling();
        UnBlockDashing();
        UnBlockDoubleJump();
        UnBlockWallHold();
        UnBlockWallJump();
        UnBlockWaterMove();
        UnBlockSuperJumping();
        UnBlockWallSuperDashing();
        UnBlockCarryObject();
        UnBlockChangePlayerType();
    }

    //------------------
    // 정보 초기화
    public void InitMover_PlayerData()
    {
        // Copies the current type's table entry into the current fields. Anything changed at
        // runtime, such as water or carry speeds, is overwritten.
        f_MovingSpeed = playerstatus[(int)playertype].f_MovingSpeed;
        f_CliffFallTurnBlockTime = playerstatus[(int)playertype].f_CliffFallBlocktime;
        f_JumpUpSpeed = playerstatus[(int)playertype].f_JumpUpSpeed;
        f_JumpUpDecreaseRate = playerstatus[(int)playertype].f_JumpUpDecreaseRate;
        f_JumpLeastPos = playerstatus[(int)playertype].f_JumpLeastPos;
        f_DoubleJumpUpSpeed = playerstatus[(int)playertype].f_DoubleJumpUpSpeed;
        f_DoubleJumpUpDecreaseRate = playerstatus[(int)playertype].f_DoubleJumpUpDecreaseRate;
        f_DoubleJumpLeastPos = playerstatus[(int)playertype].f_DoubleJumpLeastPos;
        f_ChangeToFallSpeed = playerstatus[(int)playertype].f_ChangeToFallSpeed;
        f_JumpDownStartSpeed = playerstatus[(int)playertype].f_JumpDownStartSpeed;
        f_JumpDownDecreaseRate = playerstatus[(int)playertype].f_JumpDownDecreaseRate;
        f_MaxFallingSpeed = playerstatus[(int)playertype].f_MaxFallingSpeed;
        f_JumpDownChangeSpeed = playerstatus[(int)playertype].f_JumpDownChangeSpeed;
        f_RollingCooltime = playerstatus[(int)playertype].f_RollingCooltime;
        f_SpeRollingCooltimeReduce = playerstatus[(int)playertype].f_SpeRoolingCooltimeReduce;
        f_RollingSpeed = playerstatus[(int)playertype].f_RollingSpeed;
        f_RollingSpeed_Start = playerstatus[(int)playertype].f_RollingSpeed_Start;
        f_RollingSpeed_Mid = playerstatus[(int)playertype].f_RollingSpeed_Mid;
        f_RollingSpeed_End = playerstatus[(int)playertype].f_RollingSpeed_End;
        f_RollingDownSpeed = playerstatus[(int)playertype].f_RollingDownSpeed;
        f_RollingTime = playerstatus[(int)playertype].f_RollingTime;
        f_RollingTime_Start = playerstatus[(int)playertype].f_RollingTime_Start;
        f_RollingTime_Mid = playerstatus[(int)playertype].f_RollingTime_Mid;
        f_RollingReservedTime = playerstatus[(int)playertype].f_RollingReservedTime;
        f_DashCooltime = playerstatus[(int)playertype].f_DashCooltime;
        f_SpeDashCooltimeReduce = playerstatus[(int)playertype].f_SpeDashCooltimeReduce;
        f_DashSpeed = playerstatus[(int)playertype].f_DashSpeed;
        f_SpeDashSpeedAdd = playerstatus[(int)playertype].f_SpeDashSpeedAdd;
        f_DashTime = playerstatus[(int)playertype].f_DashTime;
        f_DashReservedTime = playerstatus[(int)playertype].f_DashReservedTime;
        f_WallHoldFallingSpeed = playerstatus[(int)playertype].f_WallHoldFallingSpeed;
        f_MaxWallFallingSpeed = playerstatus[(int)playertype].f_MaxWallFallingSpeed;
        f_WallHoldTime = playerstatus[(int)playertype].f_WallHoldTime;
        f_WallJumpMovingTime = playerstatus[(int)playertype].f_WallJumpMovingTime;
        f_WaterMovingSpeed = playerstatus[(int)playertype].f_WaterMovingSpeed;
        f_WaterJumpSpeed = playerstatus[(int)playertype].f_WaterJumpSpeed;
        f_WaterJumpUpDecreaseRate = playerstatus[(int)playertype].f_WaterJumpUpDecreaseRate;
        f_CarryObjectSpeed = playerstatus[(int)playertype].f_CarryObjectSpeed;
    }

    //------------
    //기타

    public void SetLocalScale(int _lrtype)
    {
        // The scale sign comes from b_isFacingRight, and rotation is reset, so the player stands
        // upright facing the stored direction.
        n_LRType = b_isFacingRight ? 1 : -1;
        transform.localScale = new Vector3(n_LRType, 1, 1);
        transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    public void ChangeColliderToBox()
    {
        // Skipped while a stuck fall is being fixed so the capsule stays active. It only swaps
        // when the capsule is currently active.
        if (!b_isFallJamedFixing)
        {
            if (MainCollider_Cap.gameObject.activeSelf)
            {
                MainCollider_Box.gameObject.SetActive(true);
                MainCollider_Cap.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Swaps only when the capsule is inactive, so repeated calls do nothing.
    /// </summary>
    public void ChangeColliderToCapsule()
    {
        if (!MainCollider_Cap.gameObject.activeSelf)
        {
            MainCollider_Box.gameObject.SetActive(false);
            MainCollider_Cap.gameObject.SetActive(true);
        }
    }

    public void SetCliffCollider(bool _TF)
    {
        // The cliff collider may only be active while landed; in the air it is always turned off,
        // whatever is asked.
        if (b_isLanded)
        {
            CliffCollider.gameObject.SetActive(_TF);
        }else{
            CliffCollider.gameObject.SetActive(false);
        }
    }

    public void SetCollisionDetection(CollisionDetectionMode2D _type)
    {
        // Writes only on a real change, since FallingOperation calls this every time it runs.
        if(_Rigidbody.collisionDetectionMode != _type)
        {
            _Rigidbody.collisionDetectionMode = _type;
        }
    }

    /// <summary>
    /// Forwards to player.VelocityChange with both axes given.
    /// </summary>
    public void MoveRequest(float f_X, float f_Y)
    {
        player.VelocityChange(f_X, f_Y);
    }

    /// <summary>
    /// Registers with StopManager so this mover receives StopObject and Resume.
    /// </summary>
    public void SetStopInterFace()
    {
        StopManager.Instance.AddStopInterface(this);
    }

    /// <summary>
    /// stoptime 0 zeroes every timer increment that multiplies by it, so those timers stand still
    /// while stopped.
    /// </summary>
    public void StopObject()
    {
        isStopUI = true;
        stoptime = 0;
    }

    /// <summary>
    /// Restores normal timing and lets Update and FixedUpdate run again.
    /// </summary>
    public void Resume()
    {
        isStopUI = false;
        stoptime = 1;
    }

    /// <summary>
    /// Invoke target scheduled 0.2 s after leaving a stair.
    /// </summary>
    public void UnBlockStairFlipFall()
    {
        b_StairFlipFallBlock = false;
    }
}

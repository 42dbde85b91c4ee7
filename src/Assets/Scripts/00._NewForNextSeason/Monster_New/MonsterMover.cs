/*
 * Drives a monster's movement through its Rigidbody2D. It sets gravity by movement type (flying,
 * wall-climbing or ground), turns the monster by changing the sign of its scale under a short flip
 * cooldown, and sets velocity from the movepattern entry at n_CurrentMovepattern. The public entry
 * points are MoveToPlayer, MoveStartPos, Idle, PlayerIsOnFront and ChangeMovePattern. They copy
 * the pattern's invincibility, evade and fly flags into the live state fields, face the player or
 * start point, and then call MoveLeft/Right/Up/Down, which write velocity through VelocityChange.
 * Each Update refreshes gravity, the on-start-point flag and the player-side flags that the facing
 * methods read. The object registers with StopManager in Awake, and StopObject then Resume freeze
 * and restore velocity, gravity, animators and the coroutine timers.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using FMODUnity;
using System.Collections;
using UnityEngine;

public class MonsterMover : MonoBehaviour, StopInterface
{
    [Header("지상 공중 공통")]
    public GroundChecker[] GroundChecker;
    public WallChecker[] WallChecker;
    public PlayerFinder[] PlayerChecker;
    public GameObject[] PlayerBlocker;
    /// <summary>
    /// Chooses the gravity and the axis that Flip and FlipToPlayer act on. Idle and both MoveFront
    /// methods overwrite it from the current pattern's b_UseFly, and MoveFront_Fly then forces it
    /// true.
    /// </summary>
    public bool b_isFlying;
    /// <summary>
    /// For ground movers this tracks the sign of the x scale: FlipTo makes the x scale positive for
    /// true and negative for false.
    /// </summary>
    public bool b_isFacingRight;
    /// <summary>
    /// Every BlockFlip overload raises this flag, and UnBlockFlip clears it later through Invoke.
    /// The flip methods here gate on monster.b_Blocked_Flip instead, and FlipToPlayer clears this
    /// flag directly for flying monsters.
    /// </summary>
    public bool b_FlipBlocked;
    /// <summary>
    /// Cooldown in seconds that the parameterless Flip, FlipTo and FlipTo_Y pass on through
    /// BlockFlip().
    /// </summary>
    public float f_FlipCooltime = 0.3f;
    /// <summary>
    /// Captured from the position in Start. It is the target for MoveStartPos, FlipToStartPos,
    /// ResetPosByError and the on-start-point test in Update.
    /// </summary>
    public Vector2 v_StartPos;
    /// <summary>
    /// Absolute-value scale snapshot rebuilt at the start of each FlipTo call, so facing is set by
    /// sign alone while the magnitude is kept.
    /// </summary>
    public Vector2 v_StartScale;

    [Header("공중 전용")]
    [Tooltip("지상에 착지 할지 체크")]
    public bool b_MoveLikesPlatform;
    /// <summary>
    /// Vertical facing. For wall movers it follows the y scale sign set by the flips; for flying
    /// monsters it is only a flag that MoveFront_Fly reads to pick MoveUp or MoveDown.
    /// </summary>
    public bool b_isFacingUp;

    [Header("벽타기 전용")]
    public bool b_isMoveByWall;

    /// <summary>
    /// Looks up the component on every access, so each use of the property costs a GetComponent
    /// call.
    /// </summary>
    public Rigidbody2D _Rigidbody
    {
        get
        {
            return GetComponent<Rigidbody2D>();
        }
    }

    /// <summary>
    /// Reads and writes the body velocity directly; VelocityChange is the writer that skips static
    /// bodies.
    /// </summary>
    public Vector2 _Velocity
    {
        get
        {
            return this._Rigidbody.velocity;
        }
        set
        {
            this._Rigidbody.velocity = value;
        }
    }

    /// <summary>
    /// Looked up on every access, like _Rigidbody. Much of the logic here reads its flags, such as
    /// b_isDead, b_isLanded, b_isOnPlayer and b_Blocked_Flip.
    /// </summary>
    public MonsterBase monster
    {
        get
        {
            return GetComponent<MonsterBase>();
        }
    }


    //움직임 패턴
    [System.Serializable]
    public struct MovePattern
    {
        [Header("이동 타입")]
        [Tooltip("비행")]
        public bool b_UseFly;
        [Tooltip("고정형")]
        public bool b_IsRooted;
        [Tooltip("시야 안에 들어와야 움직이는 타입 true / 그냥 계속 움직이는 타입 false")]
        public bool b_UseDetectMove;
        public BlockerType blockertype;
        [Tooltip("플레이어와 충돌하지 않는 타입")]
        public bool b_UseEvadeMonster;
        [Tooltip("시야 안에 플레이어가 없으면 원래 자리로 돌아가는 타입")]
        public bool b_UseBackToStartpos;
        [Tooltip("무적 타입")]
        public bool b_UseInvincible_Defend;
        public bool b_UseInvincible_Evade;
        [Tooltip("애니메이션 지정")]
        public int n_MoveAnimNo;

        /// <summary>
        /// f_FindDelayTime sets how long CoroutineFindPlayerDelay holds the monster still. It is
        /// counted in scaled time that pauses while stopped.
        /// </summary>
        [Header("일정 시간동안 행동")]
        [Tooltip("시야 안에 플레이어가 사라졌을때 대기하는 시간")]
        public float f_FindDelayTime;
        [Tooltip("움직이는 시간 (0이면 무한)")]
        public float f_MoveTime;
        [Tooltip("움직임이 끝난 후 대기시간")]
        public float f_EndPatternTime;

        /// <summary>
        /// When the pattern active at the end of a timed ChangeMovePattern has
        /// b_UseForceNextPattern set, n_ForceNextActionTo goes to monster.ForceNextPattern instead
        /// of reverting to the saved pattern.
        /// </summary>
        [Header("다음 행동 강제")]
        [Tooltip("다음 패턴 강제 사용 여부")]
        public bool b_UseForceNextPattern;
        [Tooltip("움직이는 시간 끝난 후 어떤 액션으로 바꿀지 (0이 기본)")]
        public int n_ForceNextActionTo;

        [Header("속도")]
        [Tooltip("지상 이동용")]
        public float f_MoveSpeedX;
        [Tooltip("공중 이동용")]
        public float f_MoveSpeedY;
        /// <summary>
        /// Dead band in world units. MoveFront_Fly leaves vertical velocity unchanged while the
        /// vertical gap to the player is at most this value; for example, a band of 0.5 and a gap
        /// of 0.3 keep the current y velocity.
        /// </summary>
        [Tooltip("공중 이동중 어느정도 Y축 라인이 같으면 위아래 움직임 안함.")]
        public float f_MoveYStopRanage;

        [Header("카메라 Shake")]
        [Tooltip("카메라 Shake 사용. Animation Function으로 사용")]
        public bool b_UseCameraShake;
        /// <summary>
        /// CamShake passes this preset to CameraShakeManager only when b_UseCameraShake is on and
        /// the preset is non-null.
        /// </summary>
        public ShakePreset ShakeData;

        /// <summary>
        /// The start sound plays when walking begins. The loop object plays by being active, and
        /// StopMove deactivates the loop object of every pattern.
        /// </summary>
        [Header("걷는동안 사용하는Sound")]
        [Tooltip("걸음을 시작할때 나오는 소리")]
        public string sfx_StartSoundLoc;
        [Tooltip("걷고 있는동안 Loop 하는 Fmod Sound를 가지고 있는 obj")]
        public GameObject sfx_LoopSoundObj;
    }

    /// <summary>
    /// Most methods read this array at n_CurrentMovepattern, so it needs at least one entry and the
    /// index must stay below its length.
    /// </summary>
    public MovePattern[] movepattern;
    public int n_CurrentMovepattern;

    //현재 상태
    [Header("현재 상태")]
    public bool b_isOnStartpos;
    /// <summary>
    /// Set by CoroutineFindPlayerDelay, MoveStartPos and MoveToPlayer. The delay coroutine ends
    /// with b_isGoToStartpos true and b_isFindDelaying false.
    /// </summary>
    public bool b_isFindDelaying;
    public bool b_isGoToStartpos;
    public bool b_isCanAttack;
    public bool b_PlayerIsRight;
    public bool b_PlayerIsUp;
    public bool b_isEvadeMonster;
    [Tooltip("움직임 패턴 원래대로 바꾸기용")]
    int tmppattern;

    [Header("이동 중 무적")]
    public bool b_isInvincible_Defend;
    public bool b_isInvincible_Evade;

    /// <summary>
    /// True between StopObject and Resume. Update does nothing while it is set, so it does not
    /// overwrite the zero gravity applied on stop.
    /// </summary>
    private bool isStopUI;
    /// <summary>
    /// On stop these animators get speed 0 and on resume speed 1, so any other speed they had is
    /// not restored.
    /// </summary>
    public Animator[] stopAnim;

    /// <summary>
    /// StopObject saves these and Resume writes them back. A second StopObject before Resume would
    /// save the already zeroed values.
    /// </summary>
    private Vector2 oldVelocity;
    private float oldGravityScale;

    /// <summary>
    /// 1 normally and 0 while stopped. Both coroutine timers multiply by it, so they pause during a
    /// stop.
    /// </summary>
    public int stoptime = 1;

    /// <summary>
    /// Registration happens in Awake, so StopManager's singleton instance must already be reachable
    /// when this object wakes.
    /// </summary>
    private void Awake()
    {
        SetStopInterFace();
    }

    /// <summary>
    /// Records the start point and sets the initial gravity: zero for flying and wall movers, one
    /// for ground movers, and one for any type whose monster is already dead.
    /// </summary>
    private void Start()
    {
        v_StartPos = (Vector2)transform.position;

        //시작할때 무조건 자기 자신의 자리에서 시작하니까 true
        b_isOnStartpos = true;

        #region 공중 지상 타입 나누기

        //단순 비행이면 중력 없애기
        if (b_isFlying)
        {
            _Rigidbody.gravityScale = 0;
            if(monster.b_isDead)
            {
                _Rigidbody.gravityScale = 1;
            }
        }
        //벽타기면 중력 없애기
        else if (b_isMoveByWall)
        {
            _Rigidbody.gravityScale = 0;
            if (monster.b_isDead)
            {
                _Rigidbody.gravityScale = 1;
            }
        }
        //지상형일때 중력 사용
        else
        {
            _Rigidbody.gravityScale = 1;
            if (monster.b_isDead)
            {
                _Rigidbody.gravityScale = 1;
            }
        }

        #endregion
    }

    /// <summary>
    /// While not stopped, reapplies gravity every frame, so a change to b_isFlying or b_isDead
    /// takes effect on the next frame. It then refreshes b_isOnStartpos and the player-side flags.
    /// </summary>
    private void Update()
    {
        if (!isStopUI)
        {
            #region 중력관련
            //단순 비행이면 중력 없애기
            if (b_isFlying)
            {
                _Rigidbody.gravityScale = 0;
                if (monster.b_isDead)
                {
                    _Rigidbody.gravityScale = 1;
                }
            }
            //벽타기면 중력 없애기
            else if (b_isMoveByWall)
            {
                _Rigidbody.gravityScale = 0;
                if (monster.b_isDead)
                {
                    _Rigidbody.gravityScale = 1;
                }
            }
            //지상형일때 중력 사용
            else
            {
                _Rigidbody.gravityScale = 1;
                if (monster.b_isDead)
                {
                    _Rigidbody.gravityScale = 1;
                }
            }
            #endregion

            //스타트 지점에 와 있나?
            if (CustomMath.AisBiggerThanB(
                Mathf.Abs(this.transform.localScale.x * monster.PhysicsCol.size.x) * 0.5f,
                Mathf.Abs(this.transform.position.x - v_StartPos.x)))
            {
                b_isOnStartpos = true;
            }
            else
            {
                b_isOnStartpos = false;
            }

            CheckPlayerPos();
        }
    }


    #region 몬스터 좌우,상하 조절 (절대값 조절 함수)

    /// <summary>
    /// Toggles facing relative to the current state. Wall movers invert the y scale and
    /// b_isFacingUp, flying monsters toggle only b_isFacingUp without touching scale, and ground
    /// movers invert the x scale and b_isFacingRight. Nothing happens while monster.b_Blocked_Flip
    /// is set.
    /// </summary>
    public void Flip()
    {
        if (monster.b_Blocked_Flip)
        {      }
        else if (b_isMoveByWall)
        {
            b_isFacingUp = !b_isFacingUp;
            Vector3 v3tmp = transform.localScale;
            v3tmp.y *= -1f;
            transform.localScale = v3tmp;
            BlockFlip();
        }
        else if (b_isFlying)
        {
            b_isFacingUp = !b_isFacingUp;
            BlockFlip();
        }
        else
        {
            b_isFacingRight = !b_isFacingRight;
            Vector3 v3tmp = transform.localScale;
            v3tmp.x *= -1f;
            transform.localScale = v3tmp;
            BlockFlip();
        }
    }

    /// <summary>
    /// Same branching as Flip(), but the cooldown given to BlockFlip is the argument instead of
    /// f_FlipCooltime.
    /// </summary>
    public void Flip(float _Cooltime)
    {
        if (monster.b_Blocked_Flip)
        {        }
        else if (b_isMoveByWall)
        {
            b_isFacingUp = !b_isFacingUp;
            Vector3 v3tmp = transform.localScale;
            v3tmp.y *= -1f;
            transform.localScale = v3tmp;
            BlockFlip(_Cooltime);
        }
        else if (b_isFlying)
        {
            b_isFacingUp = !b_isFacingUp;
            BlockFlip(_Cooltime);
        }
        else
        {
            b_isFacingRight = !b_isFacingRight;
            Vector3 v3tmp = transform.localScale;
            v3tmp.x *= -1f;
            transform.localScale = v3tmp;
            BlockFlip(_Cooltime);
        }
    }

    // FacingTo는 Left가 false Right가 True
    /// <summary>
    /// 몬스터가 좌우, 상하 바라보는 방향 조절하기
    /// </summary>
    /// <param name="_FacingTo"> L은 false, R은 true</param>
    public void FlipTo(bool _FacingTo)
    {
        // Sets an absolute facing instead of toggling, and calls BlockFlip only when the facing
        // flag actually changes.
        if (monster.b_Blocked_Flip)
        {      }
        else
        {
            // Taking absolute values first lets the sign be rebuilt from scratch; for example,
            // scale (-1.5, 2) with true on a ground mover becomes (1.5, 2).
            v_StartScale = new Vector2(Mathf.Abs(transform.localScale.x), Mathf.Abs(transform.localScale.y));

            //벽타기 몬스터면
            if (b_isMoveByWall)
            {
                //agrs가 트루일때 몬스터는 방향값이 false면 Flip(뒤집기)을 해줌
                if (_FacingTo == true && b_isFacingUp != true)
                {
                    // For wall movers, true means facing up with a positive y scale and false
                    // means down with a negative y scale. The x scale keeps its magnitude but
                    // becomes positive.
                    b_isFacingUp = true;
                    transform.localScale = new Vector3(v_StartScale.x, 1f * v_StartScale.y);
                    BlockFlip();
                }
                //agrs가 펄스일때 몬스터는 방향값이 true면 Flip(뒤집기)을 해줌
                if (_FacingTo == false && b_isFacingUp != false)
                {
                    b_isFacingUp = false;
                    transform.localScale = new Vector3(v_StartScale.x, -1f * v_StartScale.y);
                    BlockFlip();
                }
            }
            //일반 몬스터면
            else
            {
                //agrs가 트루일때 몬스터는 방향값이 false면 Flip(뒤집기)을 해줌
                if (_FacingTo == true && b_isFacingRight != true)
                {
                    // For all other monsters, flying ones included, the x scale sign follows the
                    // argument and the y scale becomes positive.
                    b_isFacingRight = true;
                    transform.localScale = new Vector3(1f * v_StartScale.x, v_StartScale.y);
                    BlockFlip();
                }
                //agrs가 펄스일때 몬스터는 방향값이 true면 Flip(뒤집기)을 해줌
                if (_FacingTo == false && b_isFacingRight != false)
                {
                    b_isFacingRight = false;
                    transform.localScale = new Vector3(-1f * v_StartScale.x, v_StartScale.y);
                    BlockFlip();
                }

            }
        }
    }

    /// <summary>
    /// 몬스터가 좌우, 상하 바라보는 방향 조절하기
    /// </summary>
    /// <param name="_FacingTo"> L은 false, R은 true</param>
    public void FlipTo(bool _FacingTo, float _Cooltime)
    {
        // Same as FlipTo(bool), but passes the given cooldown to BlockFlip.
        if (monster.b_Blocked_Flip)
        {            }
        else
        {
            v_StartScale = new Vector2(Mathf.Abs(transform.localScale.x), Mathf.Abs(transform.localScale.y));

            //벽타기 몬스터면
            if (b_isMoveByWall)
            {
                //agrs가 트루일때 몬스터는 방향값이 false면 Flip(뒤집기)을 해줌
                if (_FacingTo == true && b_isFacingUp != true)
                {
                    b_isFacingUp = true;
                    transform.localScale = new Vector3(v_StartScale.x, 1f * v_StartScale.y);
                    BlockFlip(_Cooltime);
                }
                //agrs가 펄스일때 몬스터는 방향값이 true면 Flip(뒤집기)을 해줌
                if (_FacingTo == false && b_isFacingUp != false)
                {
                    b_isFacingUp = false;
                    transform.localScale = new Vector3(v_StartScale.x, -1f * v_StartScale.y);
                    BlockFlip(_Cooltime);
                }
            }
            //일반 몬스터면
            else
            {
                //agrs가 트루일때 몬스터는 방향값이 false면 Flip(뒤집기)을 해줌
                if (_FacingTo == true && b_isFacingRight != true)
                {
                    b_isFacingRight = true;
                    transform.localScale = new Vector3(1f * v_StartScale.x, v_StartScale.y);
                    BlockFlip(_Cooltime);
                }
                //agrs가 펄스일때 몬스터는 방향값이 true면 Flip(뒤집기)을 해줌
                if (_FacingTo == false && b_isFacingRight != false)
                {
                    b_isFacingRight = false;
                    transform.localScale = new Vector3(-1f * v_StartScale.x, v_StartScale.y);
                    BlockFlip(_Cooltime);
                }
            }
        }
    }

    /// <summary>
    /// 몬스터가 좌우, 상하 바라보는 방향 조절하기
    /// </summary>
    /// <param name="_FacingTo"> L은 false, R은 true</param>
    public void FlipTo_Y(bool _FacingTo)
    {
        // Vertical counterpart of FlipTo. Wall movers get the same y-scale handling as FlipTo,
        // while other monsters only update b_isFacingUp with no change to scale.
        if (monster.b_Blocked_Flip)
        {       }
        else
        {
            v_StartScale = new Vector2(Mathf.Abs(transform.localScale.x), Mathf.Abs(transform.localScale.y));

            //벽타기 몬스터면
            if (b_isMoveByWall)
            {
                //agrs가 트루일때 몬스터는 방향값이 false면 Flip(뒤집기)을 해줌
                if (_FacingTo == true && b_isFacingUp != true)
                {
                    b_isFacingUp = true;
                    transform.localScale = new Vector3(v_StartScale.x, 1f * v_StartScale.y);
                    BlockFlip();
                }
                //agrs가 펄스일때 몬스터는 방향값이 true면 Flip(뒤집기)을 해줌
                if (_FacingTo == false && b_isFacingUp != false)
                {
                    b_isFacingUp = false;
                    transform.localScale = new Vector3(v_StartScale.x, -1f * v_StartScale.y);
                    BlockFlip();
                }
            }
            //일반 몬스터면
            else
            {
                //agrs가 트루일때 몬스터는 방향값이 false면 Flip(뒤집기)을 해줌
                if (_FacingTo == true && b_isFacingUp != true)
                {
                    b_isFacingUp = true;
                    BlockFlip();
                }
                //agrs가 펄스일때 몬스터는 방향값이 true면 Flip(뒤집기)을 해줌
                if (_FacingTo == false && b_isFacingUp != false)
                {
                    b_isFacingUp = false;
                    BlockFlip();
                }
            }
        }
    }
    #endregion


    #region 플립 쿨타임 세팅

    /// <summary>
    /// A second call before UnBlockFlip fires schedules another Invoke, so the flag clears at the
    /// earliest scheduled time, not the latest.
    /// </summary>
    protected void BlockFlip()
    {
        b_FlipBlocked = true;
        Invoke("UnBlockFlip", f_FlipCooltime);
    }

    protected void BlockFlip(float _Cooltime)
    {
        b_FlipBlocked = true;
        Invoke("UnBlockFlip", _Cooltime);
    }

    /// <summary>
    /// Integer overload; the whole seconds convert to the float delay that Invoke takes.
    /// </summary>
    protected void BlockFlip(int n_BlockTime)
    {
        b_FlipBlocked = true;
        Invoke("UnBlockFlip", n_BlockTime);
    }

    protected void UnBlockFlip()
    {
        b_FlipBlocked = false;
    }

    #endregion

    /// <summary>
    /// 플레이어 위치 체크
    /// </summary>
    public void CheckPlayerPos()
    {
        // Skipped entirely while flipping is blocked on the monster, and needs the PlayerBase
        // singleton. The player counts as right if AisBiggerThanB(playerX + 0.25, monsterX) holds,
        // and as left if AisBiggerThanB(monsterX, playerX - 0.25) holds; when neither holds, the
        // previous value stays.
        if (monster.b_Blocked_Flip)
        {            }
        else
        {
            //플레이어가 오른쪽에 있나 왼쪽에 있나
            if (CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance.transform.position.x + 0.25f, this.transform.position.x))
            {
                b_PlayerIsRight = true;
            }
            else if (CustomMath.AisBiggerThanB(this.transform.position.x, Singleton<PlayerBase>.Instance.transform.position.x - 0.25f))
            {
                b_PlayerIsRight = false;
            }
            else
            {           }

            //비행형이면 플레이어가 위에 있나 아래에 있나
            if (b_isFlying)
            {
                // Uses the monster's y scale as its height. With y scale 2 and the player at y 0,
                // the player counts as up while the monster is below y 1.5; non-flying monsters
                // always get false.
                if (Singleton<PlayerBase>.Instance.transform.position.y + 0.5f + transform.localScale.y * 0.5f > transform.position.y)
                {
                    b_PlayerIsUp = true;
                }
                else if (Singleton<PlayerBase>.Instance.transform.position.y - 0.5f - transform.localScale.y * 0.5f < transform.position.y)
                {
                    b_PlayerIsUp = false;
                }
                else
                { }
            }
            else
            {
                b_PlayerIsUp = false;
            }
        }
    }


    /// <summary>
    /// 움직이고 있는 방향 체크후 플레이어를 쫒아 Flip
    /// </summary>
    public void FlipToPlayer()
    {
        //움직이상태일때만 실행
        if (monster.e_CurrentAction == MonsterBase.E_Action.e_Moving ||
            monster.e_CurrentAction == MonsterBase.E_Action.e_None)
        {
            // Runs only in the Moving or None action. It matches facing to b_PlayerIsRight through
            // FlipTo, so nothing turns when b_isFacingRight already agrees.
            if (b_PlayerIsRight != b_isFacingRight)
            {
                if (b_PlayerIsRight)
                {
                    FlipTo(true);
                }
                else
                {
                    FlipTo(false);
                }
            }
            if (b_isFlying)
            {
                // Flying monsters clear b_FlipBlocked here, then turn vertically to match
                // b_PlayerIsUp through FlipTo_Y.
                b_FlipBlocked = false;
                if (b_PlayerIsUp != b_isFacingUp)
                {
                    if (b_PlayerIsUp)
                    {
                        FlipTo_Y(true);
                    }
                    else
                    {
                        FlipTo_Y(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 시작 지점을 향해 Flip
    /// </summary>
    public void FlipToStartPos()
    {
        //正面
        if (v_StartPos.x > this.transform.position.x)
        {
            // When x is exactly equal to the start x, no horizontal flip happens. Flying and wall
            // movers also turn vertically toward the start y.
            FlipTo(true);
        }
        else if (v_StartPos.x < this.transform.position.x)
        {
            FlipTo(false);
        }

        //飛んでいる種類と壁歩き系は上下も向かせる。
        if (b_isFlying || b_isMoveByWall)
        {
            if (v_StartPos.y > this.transform.position.y)
            {
                FlipTo_Y(true);
            }
            else if (v_StartPos.y < this.transform.position.y)
            {
                FlipTo_Y(false);
            }
        }
    }
    /// <summary>
    /// 시작 지점을 향해 Flip
    /// </summary>
    public void FlipToStartPos(float _Cooltime)
    {
        //正面
        if (v_StartPos.x > this.transform.position.x)
        {
            // Only the horizontal turn uses the given cooldown; the vertical turn still uses
            // f_FlipCooltime through FlipTo_Y.
            FlipTo(true, _Cooltime);
        }
        else if (v_StartPos.x < this.transform.position.x)
        {
            FlipTo(false, _Cooltime);
        }

        //飛んでいる種類と壁歩き系は上下も向かせる。
        if (b_isFlying || b_isMoveByWall)
        {
            if (v_StartPos.y > this.transform.position.y)
            {
                FlipTo_Y(true);
            }
            else if (v_StartPos.y < this.transform.position.y)
            {
                FlipTo_Y(false);
            }        }
    }


    /// <summary>
    /// 정지
    /// </summary>
    public void StopMove()
    {
        //정지할때는 이동속도 밑 관성을 0으로 설정
        //날아가고 있으면 심히 빠르게 정지
        if (b_isFlying)
        {
            // Zeroes only the axes the monster moves along. Flying monsters stop fully, wall
            // movers keep their x velocity, and ground movers keep their y velocity so gravity
            // still pulls them down.
            VelocityChange(Vector2.zero);
        }
        else if (b_isMoveByWall)
        {
            VelocityChange(_Velocity.x, 0);
        }
        else
        {
            VelocityChange(0, _Velocity.y);
        }

        // Deactivates the loop sound object of every pattern, so a loop started under an earlier
        // pattern also stops.
        for (int i = 0; i < movepattern.Length; i++)
        {
            if (movepattern[i].sfx_LoopSoundObj != null)
            {
                StopAudio_NotOneShot(movepattern[i].sfx_LoopSoundObj);
            }
        }
    }



    public void Idle()
    {
        // Applies the current pattern's flags in the same way as the MoveFront methods, then halts
        // through StopMove.
        monster.SetState(MonsterBase.E_Action.e_Idle);

        b_isInvincible_Defend = movepattern[n_CurrentMovepattern].b_UseInvincible_Defend;
        b_isInvincible_Evade = movepattern[n_CurrentMovepattern].b_UseInvincible_Evade;

        b_isEvadeMonster = movepattern[n_CurrentMovepattern].b_UseEvadeMonster;
        b_isFlying = movepattern[n_CurrentMovepattern].b_UseFly;
        StopMove();
    }

    /// <summary>
    /// Moves one step forward along the ground or wall in the current facing, using the current
    /// pattern's speeds.
    /// </summary>
    public void MoveFront_Land()
    {
        #region パターン適用
        b_isInvincible_Defend = movepattern[n_CurrentMovepattern].b_UseInvincible_Defend;
        b_isInvincible_Evade = movepattern[n_CurrentMovepattern].b_UseInvincible_Evade;

        b_isEvadeMonster = movepattern[n_CurrentMovepattern].b_UseEvadeMonster;
        b_isFlying = movepattern[n_CurrentMovepattern].b_UseFly;
        #endregion

        #region 이동사운드 시작
        //사운드 출력
        if (movepattern[n_CurrentMovepattern].sfx_LoopSoundObj != null)
        {
            // An inactive loop object marks that walking has not started, so the start sound and
            // loop begin once, not on every call while the monster is moving.
            if (!movepattern[n_CurrentMovepattern].sfx_LoopSoundObj.active)
            {
                PlayAudio(
                    movepattern[n_CurrentMovepattern].sfx_StartSoundLoc);
                PlayAudio_NotOneShot(
                    movepattern[n_CurrentMovepattern].sfx_LoopSoundObj);
            }
        }
        #endregion


        #region 지상 벽이동형
        if (b_isMoveByWall)
        {
            // Wall movers move only while monster.b_isLanded holds; otherwise ResetPosByError
            // teleports them back to v_StartPos.
            if (monster.b_isLanded)
            {
                if (b_isFacingUp)
                {
                    MoveUp();
                }
                else
                {
                    MoveDown();
                }
            }
            else
            {
                ResetPosByError();
            }
        }
        #endregion


        #region 지상 수평 이동형
        else
        {
            // While monster.b_isOnPlayer holds, ground movers set no velocity, so their previous
            // velocity carries on.
            if (!monster.b_isOnPlayer)
            {
                if (b_isFacingRight)
                {
                    MoveRight();
                }
                else
                {
                    MoveLeft();
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Flying step. It forces b_isFlying true whatever the pattern says, moves horizontally by
    /// facing, and moves vertically only outside the f_MoveYStopRanage band around the player's y.
    /// </summary>
    public void MoveFront_Fly()
    {
        #region パターン適用
        b_isInvincible_Defend = movepattern[n_CurrentMovepattern].b_UseInvincible_Defend;
        b_isInvincible_Evade = movepattern[n_CurrentMovepattern].b_UseInvincible_Evade;

        b_isEvadeMonster = movepattern[n_CurrentMovepattern].b_UseEvadeMonster;
        b_isFlying = movepattern[n_CurrentMovepattern].b_UseFly;
        #endregion

        #region 이동 사운드 시작
        //사운드 출력
        if (movepattern[n_CurrentMovepattern].sfx_LoopSoundObj != null)
        {
            if (!movepattern[n_CurrentMovepattern].sfx_LoopSoundObj.active)
            {
                PlayAudio(
                    movepattern[n_CurrentMovepattern].sfx_StartSoundLoc);
                PlayAudio_NotOneShot(
                    movepattern[n_CurrentMovepattern].sfx_LoopSoundObj);
            }
        }
        #endregion

        #region 공중형
        b_isFlying = true;
        // MoveRight and MoveLeft keep the current y velocity, so inside the band the previous
        // vertical speed carries on.
        if (b_isFacingRight)
        {
            MoveRight();
        }
        else
        {
            MoveLeft();
        }

        if (
            Mathf.Abs(this.transform.position.y - Singleton<PlayerBase>.Instance.transform.position.y)
            > movepattern[n_CurrentMovepattern].f_MoveYStopRanage)
        {
            if (b_isFacingUp)
            {
                MoveUp();
            }
            else
            {
                MoveDown();
            }
        }
        #endregion
    }

    /// <summary>
    /// 몬스터가 플레이어를 발견했지만 일정시간동안 대기하는 상태 - 공중에 있는 플레이어를 수식함.
    /// </summary>
    public IEnumerator CoroutineFindPlayerDelay()
    {
        // Holds the monster still for f_FindDelayTime. The timer adds deltaTime times stoptime
        // times timeScale, and deltaTime is already scaled, so a timeScale of 0.5 makes a 1 second
        // delay last 4 real seconds. The timer pauses while stoptime is 0.
        monster.SetState(MonsterBase.E_Action.e_FindDelaying);

        b_isGoToStartpos = false;
        b_isFindDelaying = true;

        StopMove();

        float timer = 0f;
        while (CustomMath.AisBiggerThanB(movepattern[n_CurrentMovepattern].f_FindDelayTime, timer))
        {
            timer += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }

        monster.SetState(MonsterBase.E_Action.e_Moving);
        b_isGoToStartpos = true;
        b_isFindDelaying = false;
    }

    public void ResetPosByError()
    {
        // Teleports to v_StartPos. For wall movers, b_isFacingUp is rederived from the y scale
        // sign, with a negative scale giving true.
        gameObject.transform.position = v_StartPos;
        if (b_isMoveByWall)
        {
            if (transform.localScale.y < 0)
            {
                b_isFacingUp = true;
            }
            else
            {
                b_isFacingUp = false;
            }
        }
    }

    /// <summary>
    /// 몬스터가 스타트 지점으로 돌아가는 상태 / 적응형이면 날아가서 찾고 적응형이 아니면 걸어가서 찾음
    /// </summary>
    public void MoveStartPos()
    {
        // Faces the start point, then picks a route by monster.b_isLanded. When not landed, it
        // checks both axes against the scaled collider half extents and flies with MoveFront_Fly;
        // when landed, it checks x only and walks with MoveFront_Land. Once within range, it
        // clears b_isGoToStartpos and idles.
        FlipToStartPos();

        #region 비공중형이면 (지상형)
        if (!monster.b_isLanded)
        {
            // For example, x scale 1 and collider width 2 give a half width of 1. A monster 1.5
            // units away on x keeps moving, while one 0.8 away on x and within half its height on
            // y stops.
            if (Mathf.Abs(this.transform.localScale.x * monster.PhysicsCol.size.x) * 0.5f < Mathf.Abs(this.transform.position.x - v_StartPos.x) || Mathf.Abs(this.transform.localScale.y * monster.PhysicsCol.size.y) * 0.5f < Mathf.Abs(this.transform.position.y - v_StartPos.y))
            {
                FlipToStartPos();
                b_isGoToStartpos = true;
                MoveFront_Fly();
            }
            else
            {
                b_isGoToStartpos = false;
                Idle();
            }
            #endregion


        }
        #region 공중형이면 (비행형)
        else
        {
            if (Mathf.Abs(this.transform.localScale.x * monster.PhysicsCol.size.x) * 0.5f < Mathf.Abs(this.transform.position.x - v_StartPos.x))
            {
                b_isGoToStartpos = true;
                MoveFront_Land();
            }
            else
            {
                b_isGoToStartpos = false;
                Idle();
            }
        }
        #endregion
    }

    /// <summary>
    /// Flip branches by movement type, so on a flying or wall mover this turn toggles the vertical
    /// facing instead of b_isFacingRight.
    /// </summary>
    public void MoveLeft()
    {
        if (b_isFacingRight)
        {
            Flip();
        }
        //-180도 이면 자유형이니까 이렇게
        VelocityChange(-movepattern[n_CurrentMovepattern].f_MoveSpeedX, _Velocity.y);
        monster.SetState(MonsterBase.E_Action.e_Moving);
    }
    public void MoveRight()
    {
        if (!b_isFacingRight)
        {
            Flip();
        }
        VelocityChange(movepattern[n_CurrentMovepattern].f_MoveSpeedX, _Velocity.y);
        monster.SetState(MonsterBase.E_Action.e_Moving);
    }

    /// <summary>
    /// Sets the y velocity from the pattern's f_MoveSpeedY while keeping x. Each of the four move
    /// primitives also sets the Moving action.
    /// </summary>
    public void MoveUp()
    {
        if (!b_isFacingUp)
        {
            Flip();
        }
        VelocityChange(_Velocity.x, movepattern[n_CurrentMovepattern].f_MoveSpeedY);
        monster.SetState(MonsterBase.E_Action.e_Moving);
    }
    public void MoveDown()
    {
        if (b_isFacingUp)
        {
            Flip();
        }
        VelocityChange(_Velocity.x, -movepattern[n_CurrentMovepattern].f_MoveSpeedY);
        monster.SetState(MonsterBase.E_Action.e_Moving);
    }

    //플레이어 쫒아갈
    /// <summary>
    /// 몬스터가 적을 발견하고 상대한테 다가가는 상태
    /// </summary>
    public void MoveToPlayer()
    {
        // Turns toward the player and clears the delay and return flags, then steps with the fly
        // or land routine. The choice uses b_isFlying as last set from a pattern.
        FlipToPlayer();
        b_isGoToStartpos = false;
        b_isFindDelaying = false;

        if (b_isFlying)
        {
            MoveFront_Fly();
        }
        else
        {
            MoveFront_Land();
        }
    }


    /// <summary>
    /// 몬스터가 적을 원거리에서 눈치챘지만 공격은 못함.
    /// </summary>
    public void PlayerIsOnFront()
    {
        // Stops only when the action is Moving or None and the current pattern has a positive
        // f_MoveSpeedY; otherwise it just turns toward the player.
        FlipToPlayer();

        //공증공격
        if (monster.e_CurrentAction == MonsterBase.E_Action.e_Moving
            || monster.e_CurrentAction == MonsterBase.E_Action.e_None)
        {
            //속도 항목이 y축으로 움직이는 속도가 0보다 크면 정지상태로 바꾸기
            if (movepattern[n_CurrentMovepattern].f_MoveSpeedY > 0)
            {
                StopMove();
            }
        }
        //공증공격
        else
        {      }
    }

    /// <summary>
    /// 몬스터가 적을 원거리에서 계속 따라옴.
    /// </summary>
    public void PlayerIsNotOnFront()
    {
        // Sets the Idle action without calling StopMove, so any current velocity is left as it is.
        FlipToPlayer();
        monster.SetState(MonsterBase.E_Action.e_Idle);
    }

    /// <summary>
    /// Movepattern의 번호를 넣어서 바꾸기
    /// </summary>
    /// <param name="_Movepattern"></param>
    public void ChangeMovePattern(int _Movepattern)
    {
        // Turns toward the player using the old pattern, then switches and has the monster recheck
        // walls. The new value must be a valid index into movepattern, because later reads use it
        // directly.
        FlipToPlayer();
        n_CurrentMovepattern = _Movepattern;
        monster.WallCheck();
    }

    /// <summary>
    /// Movepattern의 번호를 넣어서 바꾸면 n초 뒤에 리셋
    /// </summary>
    /// <param name="_Movepattern"></param>
    public void ChangeMovePattern(int _Movepattern, float _Time)
    {
        //혹시 CoroutineName에 뭔가 들어가 있으면
        if(_CoroutineChangeMovePattern != null)
        {
            // If a timed change already has a handle, its reset is stopped and the fallback
            // becomes pattern 0; otherwise the current pattern is saved to revert to. Nothing in
            // this class sets the handle back to null, so after the first timed change every later
            // one takes this branch.
            tmppattern = 0;
            StopCoroutine(_CoroutineChangeMovePattern);
        }
        else
        {
            tmppattern = n_CurrentMovepattern;
        }

        n_CurrentMovepattern = _Movepattern;

        //리셋하는거 코루틴으로 실행
        _CoroutineChangeMovePattern = StartCoroutine(CoroutineChangeMovePattern(_Time));
        monster.WallCheck();
    }

    public Coroutine _CoroutineFindPlayerDelay;

    public Coroutine _CoroutineChangeMovePattern;
    /// <summary>
    /// Waits f_Time with the same stop-aware timer as the find delay, then either forces the next
    /// action or reverts the pattern.
    /// </summary>
    public IEnumerator CoroutineChangeMovePattern(float f_Time)
    {
        float timer = 0;
        while(CustomMath.AisBiggerThanB(f_Time, timer))
        {
            timer += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }

        //【敵に弱点用カテゴリを追加する作業#01】強制終了を追加
        if(movepattern[n_CurrentMovepattern].b_UseForceNextPattern == true)
        {
            // The forced path keeps the temporary pattern index and hands control to the monster:
            // ForceNextPattern with n_ForceNextActionTo, then Set_Next_Action, then
            // n_CurrentAction reset to 0.
            monster.b_Blocked_Attack = false;
            monster.ForceNextPattern(
                movepattern[n_CurrentMovepattern].n_ForceNextActionTo);
            monster.Set_Next_Action();
            monster.n_CurrentAction = 0;
        }
        else
        {
            // Reverting goes through ChangeMovePattern(int), so the monster also turns toward the
            // player and rechecks walls before Pattern_End.
            ChangeMovePattern(tmppattern);
            monster.b_Blocked_Attack = false;
            monster.Pattern_End();
        }
    }



    /// <summary>
    /// 使うと画面を振動させる。
    /// </summary>
    public void CamShake()
    {
        if (movepattern[n_CurrentMovepattern].b_UseCameraShake)
        {
            if (movepattern[n_CurrentMovepattern].ShakeData != null)
            {
                Singleton<CameraShakeManager>.Instance.OnShake(
                    movepattern[n_CurrentMovepattern].ShakeData);
            }
        }
    }


    public void VelocityChange(Vector2 _Vel)
    {
        // Both overloads rebuild the vector from its components and skip static bodies, so callers
        // can set velocity without checking the body type.
        if(
            _Rigidbody.bodyType != RigidbodyType2D.Static)
        {
            _Velocity = Vector2.right * _Vel.x + Vector2.up * _Vel.y;
        }
    }

    public void VelocityChange(float _VelX, float _VelY)
    {
        if(
            _Rigidbody.bodyType != RigidbodyType2D.Static)
        {
            _Velocity = Vector2.right * _VelX + Vector2.up * _VelY;
        }
    }

    #region STOP設定

    public void SetStopInterFace()
    {
        Singleton<StopManager>.Instance.AddStopInterface(this);
    }

    public void StopObject() //ストップ時実行関数
    {
        // Saves velocity and gravity before zeroing them, freezes the listed animators, and sets
        // stoptime to 0, which pauses both coroutine timers.
        isStopUI = true;
        stoptime = 0;
        oldVelocity = new Vector2(_Velocity.x, _Velocity.y);
        _Velocity = Vector2.zero;
        oldGravityScale = _Rigidbody.gravityScale;
        _Rigidbody.gravityScale = 0;

        for (int i = 0; i < stopAnim.Length; i++)
            stopAnim[i].speed = 0;
    }
    public void Resume() //ストップ解除時実行関数
    {
        // Restores what StopObject saved. If Resume runs without an earlier StopObject, velocity
        // and gravity become the default zero values.
        isStopUI = false;
        stoptime = 1;
        _Velocity = oldVelocity;
        _Rigidbody.gravityScale = oldGravityScale;

        for (int i = 0; i < stopAnim.Length; i++)
            stopAnim[i].speed = 1;
    }
    #endregion




    #region 사운드
    //////////////////////////////////////사운드////////////////////////
    public void PlayAudio(string str_SFXtoPlayLoc) //오디오 출력함수, 실행할 오디오 로케이션
    {
        // Skips null or empty event paths; otherwise plays an FMOD one-shot at the current
        // position.
        if (str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != string.Empty)
        {
            RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, gameObject.transform.position);
        }
    }

    public void PlayAudio_NotOneShot(GameObject effector) //오디오 출력함수, 실행할 오디오 로케이션
    {
        // Unity's bool conversion also treats a destroyed object as false; the loop sound starts
        // by activating its object.
        if (effector)
        {
            effector.SetActive(true);
        }
    }
    public void StopAudio_NotOneShot(GameObject effector) //오디오 출력함수, 실행할 오디오 로케이션
    {
        if (effector)
        {
            effector.gameObject.SetActive(false);
        }
    }
    //////////////////////////////////////////////////////////////////
    #endregion
}

/*
 * Reads mapped keys into per-frame boolean flags and turns them into calls on the mover, attacker,
 * status and effector components, which hold most of the movement and combat state. Update samples
 * input first, then runs attack handling, then movement, reservation and charge timers, then
 * status. It skips all of that while stopped or not playing. Movement, reservation and charge
 * timers also pause during NPC dialog or a popup, and everything after input sampling stops once
 * dead. FixedUpdate keeps ground and landing checks running during dialog or popup and ticks
 * cooldowns. Mover flags are read and written from several branches, so the order of the if/else
 * chains decides which action wins in a frame. A static counter keeps only the first loaded
 * instance alive across scenes, and StopObject/Resume freeze and restore velocity, gravity and
 * animator speed for the stop manager.
 */
using UnityEngine;

/// <summary>
/// The stop manager can only freeze this object after SetStopInterFace has added it to that
/// manager's list.
/// </summary>
public class PlayerBase : Singleton<PlayerBase>, StopInterface
{
    public Animator _Animator;                        // 플레이어 최상단 에니메이터
    public GameObject RendererObj;                    // 플레이어 렌더러를 가지고 있는 오브젝트
    private SpriteRenderer[] mRenderer = null;        // 플레이어 렌더러를 가지고 있는 오브젝트 의 하위 스프라이트 렌더러들
    public SpriteRenderer[] _Renderer;                // 플레이어 스프라이트 렌더러들

    public PlayerMover _Mover;                        // 플레이어 무버 스크립트
    public PlayerAttacker _Attacker;                  // 플레이어 공격자 스크립트
    public PlayerEffector _Effector;                  // 플레이어 애니메이션, 사운드 관리자
    public PlayerStatus _Status;                      // 플레이어 상태 관리 스크립트

    [Header("플레이 체크")]
    public bool b_isPlaying;                          // 플레이어 플레이 여부 체크
    public bool b_isMenuOn;                           // 메뉴 확인

    [Header("입력 받기")]
    public bool b_CanGetInput = false;                // 입력 가능한지
    /// <summary>
    /// True when either direction is down; GetInput can set both the left and right flags in the
    /// same frame, and MoveOperation then checks right first.
    /// </summary>
    public bool b_HorizontalDown = false;             // 좌우 입력
    public bool b_Keypressed_LeftArrow = false;       // 방향키 좌
    public bool b_Keypressed_RightArrow = false;      // 방향키 우
    public bool b_Keypressed_UpArrow = false;         // 방향키 상
    public bool b_Keypressed_DownArrow = false;       // 방향키 하
    /// <summary>
    /// The attack, jump, skill, dash, transform, potion and L/R weapon flags come from the *_Down
    /// queries of KeyMappingManager, while the arrows and weapon slots 1 to 7 come from the plain
    /// queries.
    /// </summary>
    public bool b_Keypressed_Attack = false;          // 공격버튼
    public bool b_Keypressed_Jump = false;            // 점프버튼
    public bool b_Keypressed_Dash = false;            // 대쉬버튼
    public bool b_Keypressed_Transformation = false;  // 유틸변신버튼
    public bool b_Keypressed_ActiveSkill = false;     // 액티브스킬버튼
    public bool b_Keypressed_UseItem = false;         // 포션 사용 버튼
    public bool b_Keypressed_WeaponChangeL = false;
    public bool b_Keypressed_WeaponChangeR = false;
    public bool b_Keypressed_WeaponChange1 = false;
    public bool b_Keypressed_WeaponChange2 = false;
    public bool b_Keypressed_WeaponChange3 = false;
    public bool b_Keypressed_WeaponChange4 = false;
    public bool b_Keypressed_WeaponChange5 = false;
    public bool b_Keypressed_WeaponChange6 = false;
    public bool b_Keypressed_WeaponChange7 = false;
    
    /// <summary>
    /// Does not turn true on the press itself: GetInput sets it only once f_AttackHoldTime has
    /// passed 0.6 while the key stays down.
    /// </summary>
    public bool b_KeyHolded_Attack = false;           // 공격키 꾹 누름
    public bool b_KeyHolded_Jump = false;             // 점프키 꾹 누름
    public bool b_KeyHolded_ActiveSkill = false;      // 액티브 스킬키 꾹 누름
    public bool b_KeyHolded_Dash = false;             // 대쉬키 꾹 누름

    /// <summary>
    /// Hold timer for the attack key. The 0.5 start means the first hold after load needs only
    /// about 0.1 s more. Each release resets it to 0, so later holds take just over 0.6 s: at 60
    /// fps, 37 frames bring it to about 0.617, and the flag is set on the next held frame.
    /// </summary>
    public float f_AttackHoldTime = 0.5f;

    [Header("이벤트 상황")]
    public PlayerNPCChecker NPCChecker;               // 플레이어에게 가까이 NPC가 있는지 체크하는거
    /// <summary>
    /// While this or b_isPopUp is true, Update skips movement, reservations and charge timers, and
    /// StatusOperation refuses weapon changes and item use.
    /// </summary>
    public bool b_isNPCDialog = false;                // NPC와 상호작용 중인지
    public bool b_isPopUp = false;                    // 팝업이뜨는 상황중인건지
    public bool b_isEventScene = false;

    /// <summary>
    /// Puts the mover into idle, turns playing on and clears the pressed flags. b_CanGetInput is
    /// left unchanged, so input may still be blocked afterwards.
    /// </summary>
    public void InitPlayerObject()
    {
        _Mover.Idle();
        PlayingOn();
        InitPressed();
    }

    /// <summary>
    /// Set by StopObject and cleared by Resume; while true, Update and FixedUpdate do nothing.
    /// </summary>
    private bool isStopUI = false;
    /// <summary>
    /// Animators frozen by StopObject and set back to speed 1 by Resume.
    /// </summary>
    public Animator[] stopAnim;
    /// <summary>
    /// Velocity and gravity scale saved by StopObject so Resume can restore them.
    /// </summary>
    private Vector2 oldVelocity;
    private float oldGravityScale;
    /// <summary>
    /// Creation order of this instance; only index 0 is kept alive across scene loads.
    /// </summary>
    private int loadIndex;
    /// <summary>
    /// Static and shared by every instance, and never lowered in the shown code, so only the first
    /// instance created in the process survives.
    /// </summary>
    static int loadCount;

    /// <summary>
    /// Unity calls Awake on each new instance, including one placed in a later scene, so the
    /// counter below decides which copy persists.
    /// </summary>
    public void Awake()
    {
        // In edit mode the player is set up at once, and every ability index is enabled, one per
        // entry of b_AbilityEnabled. This runs before the duplicate check below.
        if (Singleton<StaticDataManager>.Instance.EDITMODE)
        {
            InitPlayerObject();

            for (int i = 0; i < Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled.Length; ++i)
            {
                _Status.SetAbilityTrue(i);
            }
        }
        // The first instance gets 0 and is marked DontDestroyOnLoad; any later instance gets 1, 2,
        // … and destroys its own GameObject.
        loadIndex = loadCount;
        loadCount++;
        if (loadIndex == 0)
        {
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Adds this object to the StopManager singleton, then has the status component re-check
    /// abilities; each call adds the object again.
    /// </summary>
    public void SetPlayerInitNewScene()
    {
        SetStopInterFace();
        _Status.CheckAbility();
    }
    /// <summary>
    /// Clears the NPC reference so no NPC from the old scene is kept, resets the mover, attacker,
    /// twinkle and weapon state, then detaches from its parent. That detach is needed because
    /// Unity's DontDestroyOnLoad only keeps root GameObjects.
    /// </summary>
    public void InitPlayerBeforeMoveScene()
    {
        NPCChecker.b_isNPCFindMe = false;
        NPCChecker.n_NPCID = -1;
        NPCChecker.CurrentNPC = null;

        _Mover.InitMover();
        _Attacker.InitAttacker();
        _Status.b_isTwinkle = false;
        _Status.CheckWeapon();

        gameObject.transform.parent = null;
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Order matters: input is sampled first so every later step sees this frame's keys.
    /// AttackOperation runs before MoveOperation, so key flags it clears for dialog or popups are
    /// already false when movement reads them.
    /// </summary>
    public void Update()
    {
        if (!isStopUI && b_isPlaying)
        {
            GetInput();

            // Runs even when the player is dead, so forced movement still animates.
            if (_Mover.b_ForcedMove)
            {
                //일단 긁어와서 어색하지 않을 정도의 애니메이션을 재생
                _Effector.PlayAnimation();
            }

            // Once dead, input is still sampled but no attack, movement or status logic runs.
            if (!_Status.b_isDead)
            {
                AttackOperation();

                // During dialog or a popup, movement, reserved actions and charge timers pause;
                // ground and landing checks move to FixedUpdate.
                if (!b_isNPCDialog && !b_isPopUp)
                {
                    MoveOperation();

                    ReservedOperator();
                    ChargeTimeOperator();
                }

                StatusOperation();
            }
        }
    }

    /// <summary>
    /// Handles physics-rate work: ground and landing checks during dialog or popup, when
    /// MoveOperation is not running, and cooldown ticking in every playing state, including death
    /// and dialog.
    /// </summary>
    private void FixedUpdate()
    {
        if (!isStopUI && b_isPlaying)
        {
            if (b_isNPCDialog || b_isPopUp)
            {
                // The ground check is skipped during damage knockback, the same as in
                // MoveOperation.
                if (_Mover.b_isKnockBacking_Damaged == false)
                {
                    _Mover.GroundCheck();
                }
                _Mover.LandOperation();
            }

            CoolTimeOperator();
        }
    }

    //이동에 관한 컨트롤
    public void MoveOperation()
    {
        // MoveOperation runs in three stages. It first refreshes ground, wall and head checks and
        // handles direction, jump, dash, carry, skill and transform keys, unless a damage
        // knockback is active. It then applies a requested AddForce knockback, and finally runs
        // one else-if chain that picks a single ongoing movement state to advance.
        if (_Mover.b_isKnockBacking_Damaged == false)
        {
            _Mover.GroundCheck();
        }

        // With no horizontal key, and neither wall jumping nor forced moving, horizontal motion is
        // stopped every frame.
        if (!b_HorizontalDown && !_Mover.b_isWallJumping && !_Mover.b_ForcedMove)
        {
            _Mover.StopMoving();
        }

        //점프중이거나, 낙하중이거나, 벡의존점 이동중, 사다리 미끄럼 이동 중이 아닐때
        if (_Mover.b_isLanded)
        {
            // On stairs the stop is repeated explicitly when no horizontal key is held.
            if (_Mover.b_isOnStair && !b_HorizontalDown)
            {
                _Mover.StopMoving();
            }
            // Lowers y velocity by 0.1 from its current value each landed frame; for example 0
            // becomes -0.1, and -0.1 becomes -0.2 unless another branch resets it.
            VelocityChange(_Mover._Velocity.x, _Mover._Velocity.y - 0.1f);
        }
        else if (_Mover.b_isOnRail)
        {
            // On a rail only the falling state is advanced here; other rail motion is left to the
            // mover.
            if (_Mover.b_isFalling) { _Mover.Fall(); }
        }

        else if (_Mover.b_isOnStair)
        {
            if (_Mover.b_isLanded == false)
            {
                VelocityChange(_Mover._Velocity.x, _Mover._Velocity.y - 0.1f);
            }
        }
        else if (_Mover.b_isFalling)
        {
            // Continues a fall that is not on a rail or stair.
            _Mover.Fall();
        }

        //좌우 레이에 감지된 벽이 있는지 여부
        _Mover.WallCheck();
        //머리위 감지체크
        _Mover.GravityCheck();
        
        // Every key-driven action below is skipped during damage knockback; the knockback block
        // and the state chain after it still run.
        if (_Mover.b_isKnockBacking_Damaged == false)
        {
            //트리뷰트 중인 경우 대기
            if (_Mover.b_isTributing == true) //트리뷰트 중이면서, b_isTributeEnd가 참이 되면
            {
                // Once the mover allows ending, any of horizontal, jump, attack, held dash or
                // skill input ends the tribute state.
                if (_Mover.b_isTributeEnd == true && (b_HorizontalDown || b_Keypressed_Jump || b_Keypressed_Attack || b_KeyHolded_Dash || b_Keypressed_ActiveSkill)) //키입력을 받아서
                {
                    _Mover.EndSave();                                               //트리뷰트 해제
                }
            }

            // b_CanMove is the broad gate and b_Blocked_Move the temporary block; both must allow
            // movement for direction keys to act.
            if (_Mover.b_CanMove)
            {
                //이동가능할때
                if (!_Mover.b_Blocked_Move)
                {
                    // Horizontal input takes priority: while left or right is held, up and down
                    // presses are ignored in this block.
                    if (b_HorizontalDown)
                    {
                        _Mover.LookOriginalPos();

                        // Right is tested first, so holding both directions moves right.
                        if (b_Keypressed_RightArrow)
                        {
                            // On stairs a direction key moves the player only when neither jumping
                            // nor falling; in the air it does nothing here.
                            if (_Mover.b_isOnStair == true)
                            {
                                if (_Mover.b_isJumping == false && _Mover.b_isFalling == false)
                                {
                                    _Mover.MovePlayerRightOnStair();
                                }
                            }
                            else
                            {
                                _Mover.MovePlayerRight();
                            }
                        }
                        else if (b_Keypressed_LeftArrow)
                        {
                            if (_Mover.b_isOnStair == true)
                            {
                                if (_Mover.b_isJumping == false && _Mover.b_isFalling == false)
                                {
                                    _Mover.MovePlayerLeftOnStair();
                                }
                            }
                            else
                            {
                                _Mover.MovePlayerLeft();
                            }
                        }
                    }
                    else if (b_Keypressed_UpArrow)
                    {
                        //NPC 말걸기
                        if (NPCChecker.b_isNPCFindMe == true &&
                            (NPCChecker.CurrentNPC.e_Npctype == NPC_Base.e_NPCType.Normal ||
                            (NPCChecker.CurrentNPC.e_Npctype == NPC_Base.e_NPCType.Runner && _Status.weapontype == e_WeaponType.Sythe) ||
                            (NPCChecker.CurrentNPC.e_Npctype == NPC_Base.e_NPCType.Object && NPCChecker.CurrentNPC.b_isOnDialog)))
                        {
                            // Talking is allowed only with a nearby NPC that is Normal, or Runner
                            // while the Sythe weapon is equipped, or Object while its own
                            // b_isOnDialog is set, and only if talking is not blocked.
                            if (_Mover.b_Blocked_NPCTalk != true)
                            {
                                b_Keypressed_Attack = false;
                                _Mover.LookOriginalPos();
                                // The first up press starts the dialog and later presses advance
                                // it. SendMessage calls the named method on every MonoBehaviour of
                                // the NPC's GameObject.
                                if (b_isNPCDialog == false)
                                {
                                    //플레이어가 대화중이 아님
                                    NPCChecker.CurrentNPC.SendMessage("StartDialog");

                                }
                                else
                                {
                                    //플레이어가 대화중
                                    NPCChecker.CurrentNPC.SendMessage("NextDialog");
                                }
                            }
                        }
                        else if (_Mover.b_isMoving)
                        {
                            // Up while moving stops the player instead of looking up.
                            _Mover.StopMoving();
                            _Mover.LookOriginalPos();
                        }
                        else
                        {
                            // The up-held flag is recorded every frame, but the look-up pose
                            // starts only when CheckLookUP returns true.
                            _Mover.b_LookUpPressed = true;

                            if (_Mover.CheckLookUP())
                            {
                                _Mover.LookUpside();
                            }
                        }
                    }
                    else if (b_Keypressed_DownArrow)
                    {
                        // Mirrors the up branch without NPC talk. Down while moving stops the
                        // player, looking down is refused during a down jump, and the view is
                        // reset in that case.
                        if (_Mover.b_isMoving)
                        {
                            _Mover.StopMoving();
                            _Mover.LookOriginalPos();
                        }
                        else if (_Mover.b_isDownJumping == false)
                        {
                            _Mover.b_LookDownPressed = true;

                            if (_Mover.CheckLookDown())
                            {
                                _Mover.LookDownside();
                            }
                        }
                        else
                        {
                            _Mover.LookOriginalPos();
                        }
                    }
                    else if (b_Keypressed_DownArrow == false)
                    {
                        // With no vertical key, a finished down jump is reset and the view returns
                        // to normal.
                        if (_Mover.b_AfterDownJump == true)
                        {
                            _Mover.ResetDownJumping();
                        }

                        _Mover.LookOriginalPos();
                    }
                    else if (_Mover.b_isMoving)
                    {
                        _Mover.LookOriginalPos();
                        _Mover.StopMoving();
                    }
                    else
                    {
                        _Mover.LookOriginalPos();
                    }

                    //레이캐스트 검출된거 리셋

                    if (b_Keypressed_DownArrow == false && _Mover.b_AfterDownJump == true)
                    {
                        // Runs after every branch above, so releasing down while moving or holding
                        // up still clears a finished down jump.
                        _Mover.ResetDownJumping();
                    }
                }
            }

            // Lilly_Umbrella, Lilly_Soul and an active wall super dash never start a jump from
            // here.
            if (_Mover.b_CanJump && !_Mover.b_isWallSuperDashing && _Mover.playertype != PlayerMover.PlayerType.Lilly_Umbrella && _Mover.playertype != PlayerMover.PlayerType.Lilly_Soul)
            {
                //점프 시작
                if (b_Keypressed_Jump == true)
                {
                    // A popup swallows the jump press, clearing both flags so the double-jump
                    // checks later this frame do not see it.
                    if (b_isPopUp)
                    {
                        b_Keypressed_Jump = false;
                        b_KeyHolded_Jump = false;
                    }
                    else
                    {
                        _Mover.LookOriginalPos();

                        // Down plus jump on the ground makes a down jump, unless it is blocked,
                        // and records no jump reservation.
                        if (b_Keypressed_DownArrow == true && _Mover.b_isLanded == true)
                        {
                            if(_Mover.b_Blocked_DownJump != true)
                                _Mover.DownJump();
                        }
                        else
                        {
                            // Every other jump press clears all reservations and records a fresh
                            // jump reservation with a reset timer. This happens even when none of
                            // the branches below jumps right now.
                            AllInitReserved();
                            _Mover.b_JumpReserved = true;
                            _Mover.InitJumpReserveTimer();

                            // Dashing or a jump block refuses the immediate jump; the reservation
                            // above stays set.
                            if (_Mover.b_isDashing || _Mover.b_Blocked_Jump)
                            {
                                
                                //대쉬중 점프 불가
                            }
                            else if (_Mover.b_isWallholding)
                            {
                                // A wall jump needs the player not falling and not charging a wall
                                // super dash; wall holding and wall sliding share this rule.
                                if (!_Mover.b_isFalling && !_Mover.b_isWallSuperDashCharging)
                                {
                                    //벽 타기중 점프
                                    _Mover.WallJump();
                                }
                            }
                            else if (_Mover.b_isWallfalling)
                            {
                                if (!_Mover.b_isFalling && !_Mover.b_isWallSuperDashCharging)
                                {
                                    //벽을 미끄러지면서 하는 벽점프
                                    _Mover.WallJump();
                                }
                            }
                            else if (_Mover.b_CanCliffFallJump)
                            {
                                //절벽에서 떨어질때 최초 1회 허용
                                Debug.LogError("절벽에서 떨어질때 점프 허용");
                                // f_JumpStartPos is set to the foot height before each Jump or
                                // DoubleJump call in this class.
                                _Mover.f_JumpStartPos = _Mover.FootPos.transform.position.y;
                                _Mover.Jump();
                            }
                            else if (!_Mover.b_isFalling)
                            {
                                _Mover.f_JumpStartPos = _Mover.FootPos.transform.position.y;
                                // A ground jump cancels a running land attack by clearing its
                                // flag.
                                if(_Attacker.b_isLandAttacking)
                                {
                                    _Attacker.b_isLandAttacking = false;
                                }
                                _Mover.Jump();
                            }
                        }
                    }
                }

            }

            // 대쉬 시작
            if (b_Keypressed_Dash == true)
            {
                // Dash presses are ignored during a wall super dash.
                if (!_Mover.b_isWallSuperDashing)
                {
                    _Mover.LookOriginalPos();

                    // For Aide touching a collider on wall checker 0, the dash press is withheld
                    // when the collider or a parent has Object_Moveable and carrying is possible
                    // and unblocked. That leaves the held-dash carry logic below to act. Every
                    // other case dashes or rolls.
                    if (_Mover.playertype == PlayerMover.PlayerType.Aide && _Mover._WallChecker[0].CurrentCol != null)
                    {
                        if (_Mover._WallChecker[0].CurrentCol.GetComponent<Object_Moveable>() || _Mover._WallChecker[0].CurrentCol.GetComponentInParent<Object_Moveable>())
                        {
                            if (_Mover.b_CanCarryObject)
                            {
                                if (_Mover.b_Blocked_CarryObject)
                                {
                                    DashOperationforMoveOperation();
                                }
                            }
                            else
                            {
                                DashOperationforMoveOperation();
                            }
                        }
                        else
                        {
                            DashOperationforMoveOperation();
                        }
                    }
                    else if (_Mover.playertype != PlayerMover.PlayerType.Lilly_Umbrella && _Mover.playertype != PlayerMover.PlayerType.Lilly_Soul)
                    {
                        // Other player types dash or roll, except Lilly_Umbrella and Lilly_Soul,
                        // which never do so from here.
                        DashOperationforMoveOperation();
                    }
                }
            }
            else if (_Mover.b_isToggleCarryObject && _Mover.b_isCarryingObject)
            {
                // Without a dash press this frame, toggle-style carrying is dropped.
                _Mover.StopCarryObject();
            }

            // The held dash key drives carrying only for Aide and only while not dashing;
            // releasing it stops carrying for any type.
            if (!_Mover.b_isDashing)
            {
                if (b_KeyHolded_Dash == true)
                {
                    if (_Mover.playertype == PlayerMover.PlayerType.Aide)
                    {
                        //오브젝트 든 느낌의 모션으로 넘어가도록.
                        if (_Mover._WallChecker[0].CurrentCol != null)
                        {
                            // The first test is an Object_Moveable on the collider itself. It can
                            // carry from idle or moving when not rail moving, and it drops the
                            // object once it leaves the ground.
                            if (_Mover._WallChecker[0].CurrentCol.GetComponent<Object_Moveable>())
                            {
                                if (_Mover._WallChecker[0].CurrentCol.GetComponent<Object_Moveable>().b_isOnGround)
                                {
                                    if (_Mover.b_CanCarryObject && !_Mover.b_Blocked_CarryObject)
                                    {
                                        if (!_Mover.b_isCarryingObject)
                                        {
                                            if (!_Mover.b_isRailMoving)
                                            {
                                                if (_Mover.b_isIdle || _Mover.b_isMoving)
                                                {
                                                    _Mover.CarryObject(_Mover._WallChecker[0].CurrentCol.gameObject);
                                                }
                                            }
                                        }
                                        else if(_Mover.b_isCarryingObject)
                                        {
                                            // While already carrying with the object grounded,
                                            // holding dash lets the mover decide between pulling
                                            // and pushing.
                                            _Mover.CheckPullPush();
                                        }
                                    }
                                }
                                else
                                {
                                    if (_Mover.b_isCarryingObject)
                                    {
                                        _Mover.StopCarryObject();
                                    }
                                }
                            }
                            else if (_Mover._WallChecker[0].CurrentCol.GetComponentInParent<Object_Moveable>())
                            {
                                // The second test is an Object_Moveable on a parent. It adds
                                // stricter rules: landed, not rolling or falling, and the object
                                // not on a switch.
                                if (_Mover._WallChecker[0].CurrentCol.GetComponentInParent<Object_Moveable>().b_isOnGround)
                                {
                                    if (_Mover.b_CanCarryObject && !_Mover.b_Blocked_CarryObject)
                                    {
                                        if (!_Mover.b_isCarryingObject)
                                        {
                                            if (!_Mover.b_isRailMoving && !_Mover.b_isRolling && !_Mover.b_isFalling && _Mover.b_isLanded)
                                            {
                                                if (_Mover.b_isIdle || _Mover.b_isMoving)
                                                {
                                                    if (!_Mover._WallChecker[0].CurrentCol.GetComponentInParent<Object_Moveable>().b_isOnSwitch)
                                                        _Mover.CarryObject(_Mover._WallChecker[0].CurrentCol.GetComponentInParent<Object_Moveable>().gameObject);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            _Mover.CheckPullPush();
                                        }
                                    }
                                }
                                else
                                {
                                    if (_Mover.b_isCarryingObject)
                                    {
                                        _Mover.StopCarryObject();
                                    }
                                }
                            }
                            else
                            {
                                if (_Mover.b_isCarryingObject)
                                {
                                    _Mover.StopCarryObject();
                                }
                            }
                        }
                        else
                        {
                            if (_Mover.b_isCarryingObject)
                            {
                                _Mover.StopCarryObject();
                            }
                        }
                    }
                }
                else
                {
                    // Releasing the dash key always ends carrying.
                    if (_Mover.b_isCarryingObject)
                    {
                        _Mover.StopCarryObject();
                    }
                }
            }

            //슈퍼점프 시작
            if (_Mover.playertype == PlayerMover.PlayerType.Aide)
            {
                // Aide's skill key charges while held: a super jump on the ground, or a wall super
                // dash while wall sliding or holding. Charging happens only while the matching
                // cooldown flag is true and the action is allowed.
                if (b_KeyHolded_ActiveSkill == true)
                {
                    _Mover.LookOriginalPos();

                    if (_Mover.b_isLanded)
                    {
                        if (_Mover.b_CanSuperJump && !_Mover.b_Blocked_SuperJump)
                        {
                            if (_Mover.b_SuperJumpCooltimeOn)
                            {
                                _Mover.ChargeTimer_SuperJump();
                            }
                        }
                    }
                    else if(_Mover.b_isWallfalling || _Mover.b_isWallholding)
                    {
                        if (_Mover.b_CanWallSuperDash && !_Mover.b_Blocked_WallSuperDash)
                        {
                            if (_Mover.b_WallSuperDashCooltimeOn)
                            {
                                _Mover.ChargeTimer_WallSuperDash();
                            }
                        }
                    }

                }
                else
                {
                    // On release, a running charge fires if it finished and is cancelled
                    // otherwise; the super jump is tested before the wall dash.
                    if (_Mover.b_isSuperJumpCharging)
                    {
                        if (_Mover.b_SuperJumpChargeFinished)
                        {
                            _Mover.SuperJump();
                        }
                        else
                        {
                            _Mover.EndChargeTimer_SuperJump();
                        }
                    }
                    else if (_Mover.b_isWallSuperDashCharging)
                    {
                        if (_Mover.b_WallSuperDashChargeFinished)
                        {
                            _Mover.WallSuperDash();
                        }
                        else
                        {
                            _Mover.EndChargeTimer_WallSuperDash();
                        }
                    }
                }
            }
            else if ((int)_Mover.playertype == 0 || _Mover.playertype == PlayerMover.PlayerType.Lilly_Umbrella)
            {
                //낙하산 사용
                //0 앨리스는 낙하산이 주력임
                if (_Status.weapontype == e_WeaponType.Umbrella)
                {                
                    // Player type value 0 or Lilly_Umbrella, holding Umbrella. Holding the skill
                    // key uses rain on the ground and glide in the air if glide is hold-based.
                    if (b_KeyHolded_ActiveSkill == true)
                    {
                        _Mover.LookOriginalPos();

                        if (_Mover.b_isLanded == true)
                        {
                            _Attacker.StartUmbrella_Rain();
                        }
                        else if(_Mover.b_UseKeyHold_UmbrellaGlide == true)
                        {
                            _Attacker.StartUmbrella_Glide();
                        }
                    }
                    else if(_Mover.b_isUmbrellaGliding == true)
                    {
                        // Releasing the key ends an active glide. If not gliding, only
                        // Lilly_Umbrella ends rain here, so type 0 keeps its rain state.
                        _Attacker.EndUmbrella_Glide();
                    }
                    else if(_Mover.playertype == PlayerMover.PlayerType.Lilly_Umbrella)
                    {
                        _Attacker.EndUmbrella_Rain();
                    }
                }
            }

            // 변신
            if (b_Keypressed_Transformation == true)
            {
                _Mover.LookOriginalPos();

                // A transform needs no super jump, combo attack or wall super dash charge, no
                // block, and the cooldown flag on.
                if (_Mover.b_isSuperJumping == false && _Attacker.b_isComboAttacking == false && _Mover.b_isWallSuperDashCharging == false
                    && _Mover.b_Blocked_ChangePlayerType == false && _Mover.b_ChangePlayerCooltimeOn)
                {
                    _Mover.SwitchPlayerType();
                    // The flag is cleared right after switching, so the transform cannot repeat
                    // until the mover sets it back to true.
                    _Mover.b_ChangePlayerCooltimeOn = false;
                }
            }
        }

        // 넉백 판정중일때. AddForce로 밀기시작
        if ((int)_Status.e_KnockBackType == 0) // AddFroce
        {
            // Knockback type value 0 is applied from here once per request, even during damage
            // knockback, and the flag is cleared after one use.
            if(_Status.b_KnockBackDamaged_AddForce == true)
            {
                if(_Status.b_isRequestedKnockBack == true)
                {
                    // Requested powers are scaled by 300 before use: X 2 and Y 1.5 become 600 and
                    // 450, applied for f_RequestedKnockBackTime.
                    _Status.KnockBackDamaged_AddForce(_Status.f_RequestedKnockBackPower_X *300f, _Status.f_RequestedKnockBackPower_Y *300f , _Status.f_RequestedKnockBackTime);

                    _Status.b_KnockBackDamaged_AddForce = false;
                }
                else
                {
                    _Status.KnockBackDamaged_AddForce();
                    _Status.b_KnockBackDamaged_AddForce = false;
                }
            }
        }

        // --- 전부 else if로 처리해서 어쨌거나 1개만 선택됨.

        if (_Attacker.b_AttackMove_Start)
        {
            // Chain priority, first match wins: attack move, jump attack move (landed), skill
            // move, attack knockback, jump attack knockback (airborne), dash, jump, fall, wall,
            // leftover wall state, roll, reserved roll, reserved dash, super jump, wall super
            // dash, then the idle/fall fallback.
            if (!_Attacker.b_Blocked_AttackMove)
            {
                _Attacker.AttackMove();
            }
        }
        else if(_Attacker.b_JumpAttackMove_Start && _Mover.b_isLanded)
        {
            // The jump attack move only runs once landed; in the air this case falls through to
            // the later ones.
            if (!_Attacker.b_Blocked_JumpAttackMove)
            {
                _Attacker.JumpAttackMove();
            }
        }

        else if(_Attacker.b_ActiveSkillMove_Start)
        {
            if (!_Attacker.b_Blocked_AttackMove)
            {
                _Attacker.ActiveSkillMove();
            }
        }

        else if (_Attacker.b_KnockBacked_Attack)
        {
            // Knockback from an attack stops the attack move and pushes away from the hit object.
            if (!_Attacker.b_Blocked_KnockBack_Attack)
            {
                if (_Attacker.b_KnockBack_Attack_HitObjisRight)
                {
                    _Attacker.StopAttackMove();
                    // Hit object on the right pushes left by the knockback minus the attack move
                    // power: knockback 8 and move 3 give x = -5, or +5 when the object is on the
                    // left; y is kept.
                    VelocityChange((-(_Attacker.f_KnockBack_Attack_PowerX - _Attacker.f_AttackMovePowerX)), _Mover._Velocity.y);
                }
                else
                {
                    _Attacker.StopAttackMove();
                    VelocityChange((_Attacker.f_KnockBack_Attack_PowerX - _Attacker.f_AttackMovePowerX), _Mover._Velocity.y);
                }
            }
                        
        }

        else if (_Attacker.b_KnockBacked_JumpAttack && !_Mover.b_isLanded)
        {
            if (!_Attacker.b_Blocked_KnockBack_JumpAttack)
            {
                if (_Attacker.b_KnockBack_Attack_HitObjisRight)
                {
                    // Air knockback uses the full power with no subtraction, keeping y.
                    VelocityChange((-(_Attacker.f_KnockBack_Attack_PowerX)), _Mover._Velocity.y);
                }
                else
                {
                    VelocityChange((_Attacker.f_KnockBack_Attack_PowerX), _Mover._Velocity.y);
                }
            }
        }

        else if (_Mover.b_isDashing)
        {
            // Dash direction comes only from facing, not from the current key.
            if (_Mover.b_isFacingRight)
            {
                _Mover.DashPlayerRight();
            }
            else
            {
                _Mover.DashPlayerLeft();
            }
        }

        else if (_Mover.b_isJumping)
        {
            // The height checks run first in this branch, ahead of the reads of
            // b_IsLessThanLeastJump and b_isJumpHighest below.
            _Mover.CheckLeastJump();
            _Mover.CheckHighestJump();

            // A reserved jump attack waits until the minimum jump height is passed, then fires
            // once and clears the reservation; until then the jump keeps rising.
            if (_Attacker.b_JumpAttackReserved)
            {
                if (!_Mover.b_IsLessThanLeastJump)
                {
                    if (_Attacker.b_CanJumpAttack && !_Attacker.b_isLandAttacking && !_Attacker.b_isJumpAttacking)
                    {
                        _Attacker.JumpAttack();
                        _Attacker.b_JumpAttackReserved = false;
                    }
                }
                else
                {
                    _Mover.JumpUpOperation();
                }

            }

            // A reserved dash also waits for the minimum height, then needs airborne, allowed,
            // unblocked and cooldown-ready; the reservation is not cleared here.
            if (_Mover.b_DashReserved)
            {
                if (!_Mover.b_IsLessThanLeastJump)
                {
                    //대쉬 사용
                    if (!_Mover.b_isLanded && _Mover.b_CanDash && !_Mover.b_Blocked_Dash)
                    {
                        if (_Mover.b_DashCooltimeOn)
                        {
                            _Mover.Dash();
                        }
                    }
                }
                else
                {
                    _Mover.JumpUpOperation();
                }
            }

            // A land attack reserved during the jump, once landed and ready, becomes a jump attack
            // unless a jump attack is also reserved, in which case the jump keeps rising.
            if (!_Attacker.b_isJumpAttacking && _Attacker.b_JumpAttackCoolTimeOn && _Mover.b_isLanded && _Attacker.b_LandAttackReserved)
            {
                if (_Attacker.b_JumpAttackReserved)
                {
                    _Mover.JumpUpOperation();
                }
                else
                {
                    if (_Attacker.b_CanJumpAttack)
                    {
                        //대기였던 공격 실행
                        _Attacker.JumpAttack();
                    }
                }

            }

            // A double jump needs a new jump press, no current double jump or cliff-fall jump, the
            // minimum height passed, and a count below the limit. With limit 1, it is allowed only
            // while the count is 0.
            if (!_Mover.b_isDoubleJumping && !_Mover.b_CanCliffFallJump && !_Mover.b_IsLessThanLeastJump && b_Keypressed_Jump == true && _Mover.b_CanDoubleJump && !_Mover.b_Blocked_DoubleJump && _Mover.n_DoubleJumpLimit > _Mover.n_DoubleJumpCount)
            {
                _Mover.f_JumpStartPos = _Mover.FootPos.transform.position.y;
                _Mover.DoubleJump();
            }
            // Touching a wall while in wall hold keeps holding if the hold is still allowed and no
            // down jump or slide is active.
            if (_Mover.b_isWallholding && _Mover.b_isOnWall)
            {
                if (_Mover.b_CanWallHold && !_Mover.b_isDownJumping && !_Mover.b_isWallfalling && !_Mover.b_Blocked_WallHold)
                    _Mover.WallHoldOperation();
            }
            else //점프하고있을때~
            {
                // Reads as (jump released and past minimum height) or top reached; that starts the
                // fall, otherwise the jump keeps rising, so release timing sets the jump height.
                if (b_KeyHolded_Jump == false && _Mover.b_IsLessThanLeastJump == false || _Mover.b_isJumpHighest == true)
                {
                    //공격중이 아닐때에만
                    if (_Attacker.b_isJumpAttacking == false)
                    {
                        // y drops by f_JumpDownStartSpeed of the current player type: y 5 with a
                        // start speed 3 becomes 2, then the fall begins and landing is unblocked.
                        // This is skipped during a jump attack.
                        VelocityChange(_Mover._Velocity.x, _Mover._Velocity.y - _Mover.playerstatus[(int)_Mover.playertype].f_JumpDownStartSpeed);
                        _Mover.b_isJumpHighest = true;
                        _Mover.Fall();
                        _Mover.UnBlockLand();
                    }
                }
                else
                {
                    _Mover.JumpUpOperation();
                }
            }
        }

        // 기본적으로는 추락 중이니까, falling에 맞는 애니메이션 처리.
        else if (_Mover.b_isFalling)
        {
            // Landing is resolved here only when not jump attacking and b_isJumpHighest is false;
            // otherwise those cases are left to other code.
            if (_Attacker.b_isJumpAttacking == false)
            {
                if (_Mover.b_isJumpHighest == false)
                {
                    // 땅에 닿았는지 체크
                    if (_Mover.b_isLanded)
                    {
                        // Landing priority: high landing, then a down jump (which lands only after
                        // b_AfterDownJump), then a reserved roll, then a normal landing.
                        if (_Mover.b_IsMoreThanHighLanding)
                        {
                            _Mover.HighLand();
                        }
                        else if (_Mover.b_isDownJumping)
                        {
                            if (_Mover.b_AfterDownJump)
                            {
                                _Mover.Land();
                            }
                        }
                        else if (_Mover.b_RollingReserved && _Mover.b_CanRolling && !_Mover.b_Blocked_Rolling && _Mover.b_RollingCooltimeOn && !_Mover.b_isUmbrellaGliding)
                        {

                            // A roll on landing clears down-jump and jump-top flags and the wall
                            // hold, dash and double-jump counters before rolling.
                            _Mover.b_isDownJumping = false;
                            _Mover.b_isDownJumped = false;
                            _Mover.b_isJumpHighest = false;

                            _Mover.n_WallHoldCurrent = 0;
                            _Mover.n_WallHoldCount = 0;
                            _Mover.n_DashCount = 0;
                            _Mover.n_DoubleJumpCount = 0;
                            _Mover.Rolling();
                        }
                        else
                        {
                            _Mover.Land();
                        }
                       
                    }
                    else if (_Mover.b_CanCliffFallJump && b_Keypressed_Jump )
                    {
                        //절벽에서 떨어질때 최초 1회 허용
                        Debug.LogError("절벽에서 떨어질때 점프 허용");
                        _Mover.f_JumpStartPos = _Mover.FootPos.transform.position.y;
                        _Mover.Jump();
                    }

                }
            }
            else
            {
                // Landing during a jump attack either makes a high landing, or unblocks carry,
                // roll, NPC talk and skill and resets the double-jump and dash counters.
                if (_Mover.b_isLanded)
                {
                    if (_Mover.b_IsMoreThanHighLanding)
                    {
                        _Mover.HighLand();
                    }
                    else
                    {
                        _Mover.UnBlockCarryObject();
                        _Mover.UnBlockRolling();
                        _Mover.UnBlockNPCTalk();
                        _Attacker.UnBlockActiveSkill();

                        _Mover.n_DoubleJumpCount = 0;
                        _Mover.n_DashCount = 0;
                    }
                }
                else if (_Mover._GroundChecker[3].b_isOnGround == true)
                {
                    // Ground checker 3 touching the ground before landing schedules a counter
                    // reset 0.5 s later. Invoke finds the method by name, and it is scheduled
                    // again on every frame this holds.
                    Invoke("ResetDoubleJumpDashforJumpAttackLanded" , 0.5f);
                }
            }
                        
            // The mid-fall double jump uses the same rules as the jump case, and is also refused
            // during a down jump.
            if (!_Mover.b_isDoubleJumping && !_Mover.b_IsLessThanLeastJump && !_Mover.b_CanCliffFallJump && b_Keypressed_Jump == true && _Mover.b_CanDoubleJump && _Mover.n_DoubleJumpLimit > _Mover.n_DoubleJumpCount && !_Mover.b_Blocked_DoubleJump && !_Mover.b_isDownJumping)
            {
                // 공중점프시 오류 : _Mover.DoubleJump() -> VelVector는 Up, 땅에 닿기전에 재낙하 일어나버리니까 Height체크사용해서 해결.
                _Mover.f_JumpStartPos = _Mover.FootPos.transform.position.y;
                _Mover.DoubleJump();
            }

            // On a wall while falling, a hold starts only if the key toward the facing side is
            // held and holding is allowed and unblocked; every other case keeps falling.
            if (_Mover.b_isOnWall)
            {
                //벽에 닿았을때,
                //점프중도 아니고,
                //아래방향이랑부딛힌것도 아니고,
                //아래방향을 눌렀어도 안되게하려고
                //근데 Falling체크는 최초 실행할때 _Mover.Fall()로 확인하게함
                if (_Mover.b_CanWallHold && !_Mover.b_isDownJumping && !_Mover.b_isWallholding && !_Mover.b_Blocked_WallHold)
                {
                    if (_Mover.b_isFalling == true)
                    {
                        // Grouping is (facing right and right held) or (facing left and left
                        // held).
                        if (_Mover.b_isFacingRight && b_Keypressed_RightArrow || !_Mover.b_isFacingRight && b_Keypressed_LeftArrow)
                        {
                            _Mover.WallHoldOperation();
                        }
                        else
                        {
                            _Mover.FallingOperation();
                        }
                    }
                    else
                    {
                        _Mover.FallingOperation();
                    }
                }
                else
                {
                    _Mover.FallingOperation();
                }
            }
            else
            {
                _Mover.FallingOperation();
            }
        }

        //LandOperation()에서 착지에 대한 처리를 해줌.
        else if (_Mover.b_isOnWall)
        {
            // Landing while on a wall ends a wall slide or hold with a landing, otherwise idles
            // when not moving.
            if (_Mover.b_isLanded)
            {
                if (_Mover.b_isWallfalling || _Mover.b_isWallholding)
                {
                    _Mover.Land();
                }
                else if (!_Mover.b_isMoving)
                {
                    _Mover.Idle();
                }
            }
            else if (_Mover.b_isWallholding)
            {
                // Holding the wall or charging a wall super dash pins velocity to zero.
                VelocityChange(Vector2.zero);
            }
            else if(_Mover.b_isWallSuperDashCharging)
            {
                VelocityChange(Vector2.zero);
            }
            else if (_Mover.b_isWallfalling)
            {
                //벽 미끄러짐
                //아래방향키 눌렀을때 추락.
                if (b_Keypressed_DownArrow)
                {
                    // Down during a wall slide drops off the wall into a normal fall.
                    _Mover.StopWallHold();
                    _Mover.StopWallFall();
                    _Mover.Fall();
                }
                else
                {
                    _Mover.WallFallOperation();
                }
            }
            else
            {
                // On a wall with no wall state, a fall starts if one is not already running and is
                // then advanced.
                if (!_Mover.b_isFalling)
                    _Mover.Fall();

                _Mover.FallingOperation();
            }
        }
        else if (_Mover.b_isWallholding || _Mover.b_isWallfalling)
        {
            // Off the wall but still flagged as holding or sliding: both flags are cleared and the
            // fall continues.
            _Mover.StopWallHold();
            _Mover.StopWallFall();
            _Mover.FallingOperation();
        }
        //position변경값 이동처리
        else if (_Mover.b_isRolling)
        {
            // Roll direction comes only from facing.
            if (_Mover.b_isFacingRight)
            {
                _Mover.RollPlayerRight();
            }
            else
            {
                _Mover.RollPlayerLeft();
            }
        }
        //다른 처리가 이루어지다가 롤링 시작으로.
        else if (_Mover.b_RollingReserved)
        {
            // A reserved roll fires once landed, allowed, unblocked, ready and not gliding. The
            // same reset as a roll on landing runs, except the double-jump count is kept.
            if (_Mover.b_isLanded && _Mover.b_CanRolling && !_Mover.b_isUmbrellaGliding && !_Mover.b_Blocked_Rolling && _Mover.b_RollingCooltimeOn)
            {
                _Mover.b_isDownJumping = false;
                _Mover.b_isDownJumped = false;
                _Mover.b_isJumpHighest = false;

                _Mover.n_WallHoldCurrent = 0;
                _Mover.n_WallHoldCount = 0;
                _Mover.n_DashCount = 0;
                _Mover.Rolling();
            }
        }
        else if (_Mover.b_DashReserved)
        {
            //만일 벽잡기, 벽미끄러짐, 구르기 중 도중 대쉬키가 눌리면 해제
            if (_Mover.b_isWallfalling || _Mover.b_isWallholding || _Mover.b_isRolling)
            {
                // A dash reserved during a wall hold, slide or roll is dropped; the airborne check
                // below still runs this frame.
                _Mover.b_DashReserved = false;
            }

            if (!_Mover.b_IsLessThanLeastJump && !_Mover.b_isLanded && _Mover.b_CanDash && !_Mover.b_Blocked_Dash)
            {
                if (_Mover.b_DashCooltimeOn)
                {
                    _Mover.Dash();
                }
            }
        }
        else if (_Mover.b_isSuperJumping)
        {
            _Mover.SuperJumpPlayerUp();
        }
        else if (_Mover.b_isWallSuperDashing)
        {
            if (_Mover.b_isFacingRight)
            {
                _Mover.SuperDashPlayerRight();
            }
            else
            {
                _Mover.SuperDashPlayerLeft();
            }
        }
        else
        {
            // Fallback when no state matched. In the air, velocity is zeroed and a fall starts,
            // unless the stair-flip block is on; then y only drops by 1 per frame.
            if (!_Mover.b_isLanded)
            {
                if (!_Mover.b_StairFlipFallBlock)
                {
                    VelocityChange(Vector2.zero);
                    _Mover.Fall();
                }
                else
                {
                    VelocityChange(new Vector2(_Mover._Velocity.x, _Mover._Velocity.y - 1f));
                }
            }
            else
            {
                // On the ground and not moving, velocity is zeroed (except on a rail) and the
                // mover goes idle.
                if (!_Mover.b_isMoving)
                {
                    //가속도및 velocity 초기화
                    if (!_Mover.b_isRailMoving)
                    {
                        VelocityChange(Vector2.zero);
                    }

                    _Mover.Idle();
                }
            }
        }
    }

    /// <summary>
    /// Turns a dash press into an action. On the ground it rolls now or reserves a roll if blocked.
    /// In the air it dashes now, or reserves dash and roll when the dash cannot happen yet.
    /// </summary>
    private void DashOperationforMoveOperation()
    {
        if (_Mover.b_isLanded && !_Mover.b_isJumping)
        {
            if (_Mover.b_isRolling == false && _Mover.b_isDashing == false)
            {
                // On the ground without the roll ability, the press does nothing.
                if (_Mover.b_CanRolling)
                {
                    if (!_Mover.b_Blocked_Rolling)
                    {
                        // Same counter reset as the other roll starts, keeping the double-jump
                        // count.
                        _Mover.b_isDownJumping = false;
                        _Mover.b_isDownJumped = false;
                        _Mover.b_isJumpHighest = false;

                        _Mover.n_WallHoldCurrent = 0;
                        _Mover.n_WallHoldCount = 0;
                        _Mover.n_DashCount = 0;
                        _Mover.Rolling();
                    }
                    else
                    {
                        AllInitReserved();
                        _Mover.b_RollingReserved = true;
                    }
                }
            }

        }
        else if (_Mover.b_isDashing == false && _Mover.b_isRolling == false) //대쉬 중 충돌이 아닐때.
        {
            if (_Mover.b_CanDash)
            {
                if (!_Mover.b_Blocked_Dash)
                {
                    if (!_Mover.b_IsLessThanLeastJump)
                    {
                        // When the dash-limit foot ray finds ground or an object close below, a
                        // roll is reserved instead of dashing and any dash reservation is dropped.
                        if (_Mover._FootRayCaster_DashLimit.isGround || _Mover._FootRayCaster_DashLimit.isObj)
                        {
                            _Mover.b_RollingReserved = true;
                            _Mover.b_DashReserved = false;
                        }
                        else
                        {
                            // Allowed but cooling down: both dash and roll are reserved for later.
                            if (_Mover.b_DashCooltimeOn)
                            {
                                _Mover.Dash();
                            }
                            else
                            {
                                _Mover.b_RollingReserved = true;
                                _Mover.b_DashReserved = true;
                            }
                        }
                    }
                    else
                    {
                        // Below the minimum jump height, or with dash blocked, reservations are
                        // cleared and replaced by dash and roll reservations.
                        AllInitReserved();
                        _Mover.b_RollingReserved = true;
                        _Mover.b_DashReserved = true;
                    }
                }
                else
                {
                    AllInitReserved();
                    _Mover.b_RollingReserved = true;
                    _Mover.b_DashReserved = true;
                }


            }
            else if(_Mover.b_CanRolling)
            {
                // Without the dash ability but with rolling, dash and roll are both reserved.
                AllInitReserved();
                _Mover.b_RollingReserved = true;
                _Mover.b_DashReserved = true;
            }
        }
    }
    //공격에 관한 컨트롤
    public void AttackOperation()
    {
        // AttackOperation does nothing during damage knockback. In water, key-driven attacks and
        // skills are skipped, but reserved land attacks, landing cleanup and knockback starts
        // below still run.
        if(!_Mover.b_isKnockBacking_Damaged)
        {
            if (!_Mover.b_isInWater)
            {
                // Because the hold flag turns true only after about 0.6 s, the first press frames
                // take the else branch and can start a normal attack.
                if (b_KeyHolded_Attack == true)
                {
                    _Mover.LookOriginalPos();

                    // Only Aide, landed, able to break walls and not blocked charges an attack
                    // while the key is held.
                    if (_Mover.playertype == PlayerMover.PlayerType.Aide && b_KeyHolded_Attack && _Mover.b_isLanded && _Attacker.b_CanBreakWall && !_Attacker.b_Blocked_ChargeAttack)
                    {
                        _Attacker.ChargeTimer_ChargeAttack();
                    }
                }
                else
                {
                    // On release, a running charge fires if finished; otherwise it is cancelled
                    // unless a charge or charge-down attack is already running.
                    if (_Attacker.b_isChargeAttackCharging)
                    {
                        if (_Attacker.b_ChargeAttackChargeFinished)
                        {
                            _Attacker.ChargeAttack();
                        }
                        else if(!_Attacker.b_isChargeAttacking && !_Attacker.b_isChargeDownAttacking)
                        {
                            _Attacker.EndChargeTimer_ChargeAttack();
                        }
                    }
                    else if (b_Keypressed_Jump == true)
                    {
                        //Jump와 NPC대화 체크
                        _Mover.LookOriginalPos();
                        
                        //NPC 대화 넘기기
                        if (NPCChecker.b_isNPCFindMe == true &&
                            (NPCChecker.CurrentNPC.e_Npctype == NPC_Base.e_NPCType.Normal ||
                            (NPCChecker.CurrentNPC.e_Npctype == NPC_Base.e_NPCType.Runner && _Status.weapontype == e_WeaponType.Sythe) ||
                            (NPCChecker.CurrentNPC.e_Npctype == NPC_Base.e_NPCType.Object && NPCChecker.CurrentNPC.b_isOnDialog)) &&
                            b_isNPCDialog == true)
                        {
                            // Jump advances an active dialog using the same NPC rules as starting
                            // one; clearing the flag keeps the rest of this frame from seeing the
                            // press.
                            if (_Mover.b_Blocked_NPCTalk != true)
                            {
                                b_Keypressed_Jump = false;
                                //플레이어가 대화중
                                NPCChecker.CurrentNPC.SendMessage("NextDialog");
                            }
                        }
                        else if(b_isPopUp)
                        {
                            // A popup swallows the jump press.
                            b_Keypressed_Jump = false;
                        }
                    }
                    else if (b_Keypressed_Attack == true)
                    {
                        _Mover.LookOriginalPos();

                        //NPC 대화 넘기기
                        if (NPCChecker.b_isNPCFindMe == true &&
                            (NPCChecker.CurrentNPC.e_Npctype == NPC_Base.e_NPCType.Normal ||
                            (NPCChecker.CurrentNPC.e_Npctype == NPC_Base.e_NPCType.Runner && _Status.weapontype == e_WeaponType.Sythe) ||
                            (NPCChecker.CurrentNPC.e_Npctype == NPC_Base.e_NPCType.Object && NPCChecker.CurrentNPC.b_isOnDialog)) &&
                            b_isNPCDialog == true)
                        {
                            // Attack advances an active dialog the same way, and a popup swallows
                            // it.
                            if (_Mover.b_Blocked_NPCTalk != true)
                            {
                                b_Keypressed_Attack = false;
                                //플레이어가 대화중
                                NPCChecker.CurrentNPC.SendMessage("NextDialog");
                            }
                        }
                        else if(b_isPopUp)
                        {
                            b_Keypressed_Attack = false;
                        }
                        else if (_Mover.playertype != PlayerMover.PlayerType.Lilly_Umbrella && _Mover.playertype != PlayerMover.PlayerType.Lilly_Soul)
                        {
                            // On the ground, an attack during a land attack reserves the next one,
                            // and a new land attack starts if not rolling or jump attacking and
                            // allowed.
                            if (_Mover.b_isLanded == true)
                            {
                                if (_Attacker.b_isLandAttacking == true)
                                {
                                    AllInitReserved();
                                    _Attacker.b_LandAttackReserved = true;

                                }
                                if (_Mover.b_isRolling == false && !_Attacker.b_isJumpAttacking && _Attacker.b_CanLandAttack && !_Attacker.b_Blocked_LandAttack)
                                {
                                    _Attacker.LandAttack();
                                }
                            }
                            else if (_Mover.b_isJumping == true || _Mover.b_isFalling == true)
                            {
                                AllInitReserved();
                                _Attacker.b_JumpAttackReserved = true;

                                // In the air a jump attack is always reserved, and it fires
                                // immediately if allowed, ready, not gliding and past the minimum
                                // jump height.
                                if (!_Attacker.b_isLandAttacking && _Attacker.b_CanJumpAttack && !_Attacker.b_Blocked_JumpAttack && _Attacker.b_JumpAttackCoolTimeOn && _Mover.b_isUmbrellaGliding == false)
                                {
                                    if(!_Mover.b_IsLessThanLeastJump)
                                        _Attacker.JumpAttack();
                                }
                            }
                        }

                    }
                }

                //엑티브 스킬 키 처리
                if (_Mover.playertype != PlayerMover.PlayerType.Aide)
                {
                    // Aide is excluded from this skill handling; its skill key is handled in
                    // MoveOperation.
                    if (b_Keypressed_ActiveSkill == true)
                    {
                        // The skill cannot start during a land attack; during a jump attack it is
                        // reserved instead.
                        if (!_Attacker.b_isLandAttacking)
                        {
                            if (!_Attacker.b_isJumpAttacking)
                            {
                                if (_Attacker.b_CanActiveSkill && !b_isNPCDialog && !b_isPopUp && !_Attacker.b_Blocked_ActiveSkill)
                                {
                                    // With the umbrella, a press toggles gliding only in the air
                                    // and only when glide is not hold-based; on the ground nothing
                                    // happens.
                                    if (_Status.weapontype == e_WeaponType.Umbrella)
                                    {
                                        //우산 글라이딩
                                        if (_Mover.b_isLanded == true)
                                        {
                                            //땅에서는 낙하산안펴짐.
                                        }
                                        else if (_Mover.b_isJumping == true || _Mover.b_isFalling == true)
                                        {
                                            //땅이 아닐때 글라이딩 시작.
                                            if (_Mover.b_UseKeyHold_UmbrellaGlide == false)
                                            {
                                                _Attacker.SwitchUmbrella_Glide();
                                            }
                                        }
                                    }
                                    else if (_Mover.playertype == PlayerMover.PlayerType.Lilly_Soul) { }
                                    else
                                    {
                                        // Lilly_Soul does nothing; other types use the skill only
                                        // when landed.
                                        if (_Mover.b_isLanded)
                                        {
                                            _Attacker.ActiveSkill();
                                        }
                                    }
                                }
                            }
                            // 액티브스킬 재사용 예약
                            else
                            {
                                AllInitReserved();
                                _Attacker.b_ActiveSkillReserved = true;
                            }
                        }
                    }
                }
            }

            // A reserved land attack fires once landed, not jump attacking and allowed; the
            // reservation flag is not cleared here.
            if (_Attacker.b_LandAttackReserved == true)
            {
                if (_Mover.b_isLanded == true && _Attacker.b_isJumpAttacking == false && _Attacker.b_CanLandAttack && !_Attacker.b_Blocked_LandAttack)
                {
                    _Attacker.LandAttack();
                }
            }
            else if (_Attacker.b_isJumpAttacking == true && _Mover.b_isLanded == true)
            {
                // A jump attack that touches ground clears falling and jump-top flags so the
                // falling branch stops treating the player as airborne.
                _Mover.b_isFalling = false;
                _Mover.b_isJumpHighest = false;
            }

            // KnockBack
            if(_Attacker.b_KnockBack_Attack_Start)
            {
                // Knockback start flags are one-shot: each triggers its call once and is cleared.
                _Attacker.KnockBackAttack_Player();
                _Attacker.b_KnockBack_Attack_Start = false;
            }
            if (_Attacker.b_KnockBack_JumpAttack_Start)
            {
                _Attacker.KnockBackJumpAttack_Player();
                _Attacker.b_KnockBack_JumpAttack_Start = false;
            }
        }


    }

    //상태에 관한 컨트롤
    public void StatusOperation()
    {
       // StatusOperation handles flicker, weapon switching and potion use. While twinkling, the
       // alpha flickers only during evade. Otherwise, unless the effector is in a single twinkle,
       // the color is forced to white every frame.
       if(_Status.b_isTwinkle == true)
        {
            if (_Status.b_isOnEvade == true)
            {
                _Status.EvadeAlphaTwinkle();
            }
        }
        else if(_Effector.b_TwinkleOnce != true)
        {
            _Effector.SetPlayerColor(Color.white);
        }

        // Weapon keys work only for player type value 0 and outside dialog or popup.
        if ((int)_Mover.playertype == 0)
        {
            //이벤트나 npc와 대화중일때 x
            if (!b_isNPCDialog && !b_isPopUp)
            {
                //weapon체인지
                if (b_Keypressed_WeaponChangeL == true)
                {
                    // Each weapon flag is tested separately, so several keys in one frame are
                    // applied in order: L, R, then slots 1 to 7.
                    _Status.WeaponChangeL();
                }
                if (b_Keypressed_WeaponChangeR == true)
                {
                    _Status.WeaponChangeR();
                }
                // 무기바로 변경
                if (b_Keypressed_WeaponChange1 == true)
                {
                    _Status.SetWeaponEquiped(e_WeaponType.Sythe);
                }
                if (b_Keypressed_WeaponChange2 == true)
                {
                    _Status.SetWeaponEquiped(e_WeaponType.Sword);
                }
                if (b_Keypressed_WeaponChange3 == true)
                {
                    _Status.SetWeaponEquiped(e_WeaponType.Bow);
                }
                if (b_Keypressed_WeaponChange4 == true)
                {
                    _Status.SetWeaponEquiped(e_WeaponType.Club);
                }
                if (b_Keypressed_WeaponChange5 == true)
                {
                    _Status.SetWeaponEquiped(e_WeaponType.Umbrella);
                }
                if (b_Keypressed_WeaponChange6 == true)
                {
                    _Status.SetWeaponEquiped(e_WeaponType.Lamp);
                }
                if (b_Keypressed_WeaponChange7 == true)
                {
                    _Status.SetWeaponEquiped(e_WeaponType.Fan);
                }
            }
        }
        // 포션 사용
        if (b_Keypressed_UseItem == true)
        {
            // A potion needs no dialog or popup and b_CanUseItem true.
            if (!b_isNPCDialog && !b_isPopUp && _Status.b_CanUseItem == true)
            {
                _Status.UseItem();
            }
        }


    }

    /// <summary>
    /// Plays the effector's current animation without any state checks.
    /// </summary>
    public void EffectOperation()
    {
        _Effector.PlayAnimation();
    }

    //입력 후크설정
    public void SetCanInput(bool _caninput)
    {
        b_CanGetInput = _caninput;
    }

    //입력 동작
    public void GetInput()
    {
        // GetInput rewrites every flag from KeyMappingManager each frame while input is allowed;
        // when input is blocked, the flags are left untouched.
        if (b_CanGetInput)
        {
            if (KeyMappingManager.InputRight() == true || KeyMappingManager.InputLeft() == true)
            {
                b_HorizontalDown = true;
                // Both direction flags come straight from their queries, so both can be true
                // together.
                b_Keypressed_RightArrow = KeyMappingManager.InputRight();
                b_Keypressed_LeftArrow = KeyMappingManager.InputLeft();
            }
            else
            {
                b_HorizontalDown = false;
                b_Keypressed_RightArrow = false;
                b_Keypressed_LeftArrow = false;
            }

            if (KeyMappingManager.InputUP() == true)
            {
                b_Keypressed_UpArrow = true;
            }
            else
            {
                b_Keypressed_UpArrow = false;
            }

            if (KeyMappingManager.InputDown() == true)
            {
                b_Keypressed_DownArrow = true;
            }
            else
            {
                b_Keypressed_DownArrow = false;
            }

            if (KeyMappingManager.InputAttack_Down() == true)
            {
                b_Keypressed_Attack = true;
            }
            else
            {
                b_Keypressed_Attack = false;
            }

            if (KeyMappingManager.InputAttack() == true)
            {
                // The hold flag turns true only after the timer passes 0.6; it then pins at 1 and
                // stays there while the key is held.
                if(f_AttackHoldTime > 0.6f)
                {
                    b_KeyHolded_Attack = true;
                    f_AttackHoldTime = 1f;
                }
                else
                {
                    f_AttackHoldTime += Time.deltaTime;
                }
            }
            else
            {
                b_KeyHolded_Attack = false;
                // Any release clears the hold flag and resets the timer to 0.
                f_AttackHoldTime = 0f;
            }

            if (KeyMappingManager.InputJump_Down() == true)
            {
                b_Keypressed_Jump = true;
            }
            else
            {
                b_Keypressed_Jump = false;
            }

            if (KeyMappingManager.InputJump() == true)
            {
                b_KeyHolded_Jump = true;
            }
            else
            {
                b_KeyHolded_Jump = false;
            }

            if (KeyMappingManager.InputSkill_Down() == true)
            {
                b_Keypressed_ActiveSkill = true;
            }
            else
            {
                b_Keypressed_ActiveSkill = false;
            }

            if (KeyMappingManager.InputSkill() == true)
            {
                b_KeyHolded_ActiveSkill = true;
            }
            else
            {
                b_KeyHolded_ActiveSkill = false;
            }

            // A dash press is ignored in a frame that also reports a jump press, so pressing both
            // together counts as a jump.
            if (KeyMappingManager.InputJump_Down() == false && KeyMappingManager.InputDash_Down() == true)
            {
                b_Keypressed_Dash = true;
            }
            else
            {
                b_Keypressed_Dash = false;
            }

            if (KeyMappingManager.InputDash() == true)
            {
                b_KeyHolded_Dash = true;
            }
            else
            {
                b_KeyHolded_Dash = false;
            }

            if (KeyMappingManager.InputTransform_Down() == true)
            {
                b_Keypressed_Transformation = true;
            }
            else
            {
                b_Keypressed_Transformation = false;
            }

            if (KeyMappingManager.InputPotion_Down() == true)
            {
                b_Keypressed_UseItem = true;
            }
            else
            {
                b_Keypressed_UseItem = false;
            }

            if (KeyMappingManager.InputWeaponChangeL_Down() == true)
            {
                b_Keypressed_WeaponChangeL = true;
            }
            else
            {
                b_Keypressed_WeaponChangeL = false;
            }

            if (KeyMappingManager.InputWeaponChangeR_Down() == true)
            {
                b_Keypressed_WeaponChangeR = true;
            }
            else
            {
                b_Keypressed_WeaponChangeR = false;
            }

            if(KeyMappingManager.InputWeaponChange1() == true)
            {
                b_Keypressed_WeaponChange1 = true;
            }
            else
            {
                b_Keypressed_WeaponChange1 = false;
            }

            if (KeyMappingManager.InputWeaponChange2() == true)
            {
                b_Keypressed_WeaponChange2 = true;
            }
            else
            {
                b_Keypressed_WeaponChange2 = false;
            }

            if (KeyMappingManager.InputWeaponChange3() == true)
            {
                b_Keypressed_WeaponChange3 = true;
            }
            else
            {
                b_Keypressed_WeaponChange3 = false;
            }

            if (KeyMappingManager.InputWeaponChange4() == true)
            {
                b_Keypressed_WeaponChange4 = true;
            }
            else
            {
                b_Keypressed_WeaponChange4 = false;
            }

            if (KeyMappingManager.InputWeaponChange5() == true)
            {
                b_Keypressed_WeaponChange5 = true;
            }
            else
            {
                b_Keypressed_WeaponChange5 = false;
            }

            if (KeyMappingManager.InputWeaponChange6() == true)
            {
                b_Keypressed_WeaponChange6 = true;
            }
            else
            {
                b_Keypressed_WeaponChange6 = false;
            }

            if (KeyMappingManager.InputWeaponChange7() == true)
            {
                b_Keypressed_WeaponChange7 = true;
            }
            else
            {
                b_Keypressed_WeaponChange7 = false;
            }
        }
    }

    #region 플레이어 키인풋 초기화
    //플레이어 동작 On/Off 이벤트 씬에서 사용
    public void PlayingOn()
    {
        // Only PlayingOn and PlayingOff change the playing flag here, and that flag gates every
        // frame of update work.
        b_isPlaying = true;
    }

    //플레이어 동작 On/Off 이벤트 씬에서 사용
    public void PlayingOff()
    {
        b_isPlaying = false;
    }

    //플레이어 인풋 잠굼
    public void BlockInPut()
    {
        // Blocking input does not clear the flags, so a key held at that moment still reads as
        // held until UnBlockInput.
        SetCanInput(false);
    }

    //플레이어 인풋 풀림
    public void UnBlockInput()
    {
        // Flags are cleared before input is re-enabled, so no stale press from the blocked period
        // fires.
        InitPressed();
        SetCanInput(true);
    }

    //플레이어 인풋 초기화
    public void InitPressed()
    {
        // Direction, action and hold flags are cleared here, but the weapon change flags are not.
        b_HorizontalDown = false;
        b_Keypressed_LeftArrow = false;
        b_Keypressed_RightArrow = false;
        b_Keypressed_UpArrow = false;
        b_Keypressed_DownArrow = false;
        b_Keypressed_Attack = false;
        b_Keypressed_Jump = false;
        b_Keypressed_Dash = false;
        b_Keypressed_Transformation = false;
        b_Keypressed_ActiveSkill = false;
        b_Keypressed_UseItem = false;
        b_KeyHolded_Attack = false;
        b_KeyHolded_Jump = false;
        b_KeyHolded_ActiveSkill = false;
        b_KeyHolded_Dash = false;
    }
    #endregion

    #region 플레이어 벨로시티 직접조정 관련함수
    public void VelocityChange(Vector2 _Vel)
    {
        // Builds the vector from its x and y parts, so (3, -2) is stored as (3, -2).
        _Mover._Velocity = Vector2.right * _Vel.x + Vector2.up * _Vel.y; //벡터의 정규화를 피하기위해 각방향으로 나눠서 적용.
    }
    public void VelocityChange(float _VelX, float _VelY)
    {
        // Same as the Vector2 overload, but takes the components directly, which lets callers keep
        // one axis from _Mover._Velocity.
        _Mover._Velocity = Vector2.right * (_VelX) + Vector2.up * (_VelY);
    }
    #endregion

    #region 타이머 작동
    /// <summary>
    /// Called from FixedUpdate, so cooldowns advance once per physics step and keep running during
    /// dialog, popup and death.
    /// </summary>
    public void CoolTimeOperator()
    {
        _Mover.Mover_Cooltimer();
        _Attacker.Attacker_CoolTimer();
    }

    public void ChargeTimeOperator()
    {
        // Called from Update only outside dialog and popup, so charging pauses then.
        _Mover.Mover_ChargeTimer();
    }

    public void ReservedOperator()
    {
        // Also Update-only outside dialog and popup, so reservations neither expire nor fire while
        // talking.
        _Mover.Mover_ReservedOperate();
        _Attacker.Attacker_ReservedOperate();
    }

    public void AllInitReserved()
    {
        // Callers run this before setting their own reservation flag. It resets every reservation
        // timer and clears b_JumpReserved directly.
        _Attacker.InitLandAttackReservedTime();
        _Attacker.InitActiveSkillReservedTime();
        _Attacker.InitJumpAttackReservedTime();

        _Mover.InitDashReservedTime();
        _Mover.InitJumpReserveTimer();

        _Mover.b_JumpReserved = false;

        _Mover.InitRollingReservedTime();
    }
    #endregion

    public void SetStopInterFace()
    {
        // Registers this object with the StopManager singleton. SetPlayerInitNewScene calls it on
        // each scene setup.
        Singleton<StopManager>.Instance.AddStopInterface(this);
    }

    //플레이어 정지 함수
    #region 스탑매니저 정지 시스템용
    public void StopObject()
    {
        // StopObject must be paired with Resume. It saves the velocity and gravity scale, zeroes
        // both and stops the listed animators. A second StopObject before Resume would save the
        // zeroed values.
        isStopUI = true;
        oldVelocity = new Vector2(_Mover._Velocity.x, _Mover._Velocity.y);
        _Mover._Velocity = Vector2.zero;
        oldGravityScale = _Mover._Rigidbody.gravityScale;
        _Mover._Rigidbody.gravityScale = 0f;
        for (int i = 0; i < stopAnim.Length; i++)
        {
            stopAnim[i].speed = 0f;
        }
    }

    public void Resume()
    {
        // Restores the saved velocity and gravity and sets every listed animator to speed 1,
        // whatever its speed was before stopping.
        isStopUI = false;
        _Mover._Velocity = oldVelocity;
        _Mover._Rigidbody.gravityScale = oldGravityScale;
        for (int i = 0; i < stopAnim.Length; i++)
        {
            stopAnim[i].speed = 1f;
        }
    }
    #endregion

    //광원 지우기 용 함수
    #region 월마스크 On/Off
    public void OnOffWallMask(bool _isOn, bool _isBlackOut, float _hideMaskMaxSize)
    {
        // Passes the max mask size to the effector only when turning the mask on; turning it off
        // needs only the blackout flag.
        if (_isOn)
        {
            //가져와서 꺼주기
            _Effector.OnWallMaskEffector(_isBlackOut, _hideMaskMaxSize);
        }
        else
        {
            //다시 넣어주기
            _Effector.OffWallMaskEffector(_isBlackOut);
        }
    }
    #endregion

    public void ResetDoubleJumpDashforJumpAttackLanded()
    {
        // Clears the double-jump and dash counters. It is reached by name through Invoke from the
        // falling branch.
        _Mover.n_DoubleJumpCount = 0;
        _Mover.n_DashCount = 0;
    }
}

/*
 * Runs the player's attacks: ground combo steps, the air attack, the active skill, several fixed
 * hitbox attacks, a hold-to-charge attack, and the umbrella toggles. The ground, air and skill
 * entry points check mana, block movement and other actions on the shared PlayerBase.Instance
 * mover and status, and play a sound. Each then starts a coroutine that waits out timings from the
 * current WeaponData entry and then calls the matching Stop method to release those blocks.
 * Hitboxes come from ObjectPooler_Player; each one is positioned from an attack-position
 * transform, given damage and knockback values, and activated last. Cooldown, reservation and
 * charge timers advance only when Attacker_CoolTimer, Attacker_ReservedOperate and
 * ChargeTimer_ChargeAttack are called, while StopObject and Resume freeze and release every
 * coroutine timer through the stoptime multiplier.
 */
using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;

using UnityEngine;


/// <summary>
/// Implements StopInterface so StopManager can pause it. Most state is held in public fields so the
/// inspector and other player components can reach it. A change to what a flag means therefore
/// reaches beyond this class.
/// </summary>
public class PlayerAttacker : MonoBehaviour, StopInterface
{
    // stop당하면 멈춤 !
    int stoptime = 1;

    // UI가 켜져있으면 멈춤 !
    bool isStopUI = false;

    //무기에 따른 정보 - 인스펙터에 있음
    [Header("무기 정보")]
    public WeaponData[] WeaponData;
    /// <summary>
    /// Index into WeaponData, written by InitbyWeaponData from the status weapon type. Every
    /// WeaponData lookup in this class goes through it, so a weapon type with no matching array
    /// slot throws IndexOutOfRangeException.
    /// </summary>
    public int n_CurrentWeaponType;


    //공격이 나오는 위치
    [Header("공격이 나오는 위치")]
    public Transform Tr_AttackPos;
    /// <summary>
    /// Spawn anchors for the fixed hitbox attacks; BasicSuperDash, BasicDownAttack and
    /// BasicDashAttack read only their own transform and never Tr_AttackPos.
    /// </summary>
    public Transform Tr_SuperDashPos;
    public Transform Tr_DownAttackPos;
    public Transform Tr_DashAttackPos;

    //대시 공격
    [Header("대시 공격")]
    public AttackType DashAttack;
    /// <summary>
    /// Copied as-is into the dash hitbox by BasicDashAttack; the integer knockback powers become
    /// the hitbox's float fields.
    /// </summary>
    public int n_DashAttackDamage;
    public int n_DashAttackMonsterKnockBackPowerX;
    public int n_DashAttackMonsterKnockBackPowerY;

    /////////////////////////////////////////////////////////////////////////행동 불가능
    [Header("행동 불가능")]
    public bool b_Blocked_LandAttack;
    public bool b_Blocked_JumpAttack;
    public bool b_Blocked_ActiveSkill;
    public bool b_Blocked_AttackMove;
    public bool b_Blocked_JumpAttackMove;
    public bool b_Blocked_KnockBack_Attack;
    public bool b_Blocked_KnockBack_JumpAttack;


    /////////////////////////////////////////////////////////////////////////행동 중인 상태
    [Header("행동 중인 상태")]
    public bool b_isLandAttacking;
    public bool b_isJumpAttacking;
    public bool b_isActiveSkilling;
    public bool b_isAttackMoving;
    public bool b_isJumpAttackMoving;
    public bool b_isKnockBacking_Attack;
    public bool b_isKnockBacking_JumpAttack;
    public bool b_isChargeAttackCharging;
    public bool b_isChargeAttacking;
    public bool b_isChargeDownAttacking;



    /////////////////////////////////////////////////////////////////////////지상 공격
    [Header("지상공격")]
    //행동 관련
    public bool b_CanLandAttack;

    /// <summary>
    /// Set from the weapon's n_MaxComboCount. The counter wraps after reaching this value minus
    /// one, so 3 gives the steps 0, 1, 2.
    /// </summary>
    public int n_MaxLandAttackCount;  //최대로 할 수 있는, 현재 무기에서의 공격 단계
    public int n_LandAttackCounter;   //현재 공격이 몇번째 단계인지 체크
    /// <summary>
    /// LandAttackData index read by every coroutine of the running step. LandAttack copies it from
    /// n_LandAttackCounter, so the counter can already point at the next step while the current
    /// step's timings are still read from here.
    /// </summary>
    public int n_CurrentLandAttackForOperate;  //동작 처리 시

    public bool b_isComboAttacking;// 현재 연속콤보를 하는중
    /// <summary>
    /// Nothing in this class sets this true. It is read when a step ends, to chain straight into
    /// the next step, and cleared by InitLandAttackReservedTime and when the counter wraps to 0.
    /// </summary>
    public bool b_LandAttackReserved;  //공격을 예약했는지
    public float f_LandAttackReservedTimer;

    /////////////////////////////////////////////////////////////////////////지상 공격
    [Header("공중공격")]
    //행동 관련
    public bool b_CanJumpAttack;
    public GameObject JumpAttackObj;


    //점프 공격 쿨타임 관련
    public float f_JumpAttackCoolTimer;
    /// <summary>
    /// Recomputed on every JumpAttackCoolTimer call from the timer against the weapon's cooldown,
    /// so writing it directly lasts only until the next call.
    /// </summary>
    public bool b_JumpAttackCoolTimeOn; //쿨쿨타임이 다 지났는지 - 점프 공격 할 수 있는지

    /// <summary>
    /// Set true by JumpAttack itself. JumpAttackReservedTimer then counts it down and clears it
    /// after the weapon's f_JumpAttackReservedTime.
    /// </summary>
    public bool b_JumpAttackReserved;  //점프 공격을 예약했는지
    public float f_JumpAttackReservedTimer;


    /////////////////////////////////////////////////////////////////////////액티브 스킬
    [Header("액티브스킬")]


    //행동 관련
    public bool b_CanActiveSkill;

    //쿨쿨타임 관련
    public float f_ActiveSkillCoolTimer;
    /// <summary>
    /// Recomputed on every ActiveSkillCoolTimer call, in the same way as the jump attack flag.
    /// </summary>
    public bool b_ActiveSkillCoolTimeOn; //쿨타임이 다 지났는지 - 액티브 스킬 할 수 있는지


    /// <summary>
    /// Read at the end of a ground step to switch into ActiveSkill, and expired by
    /// ActiveSkillReservedTimer.
    /// </summary>
    public bool b_ActiveSkillReserved;  //액티브 스킬을 예약했는지
    public float f_ActiveSkillReservedTimer;

    ///////////////////////////////////////////////////////////////////////// 공격 시 넉백
    [Header("공격 넉백")]
    public bool b_KnockBack_Attack_Start;
    public bool b_KnockBacked_Attack;
    public float f_KnockBack_Attack_PowerX;
    public bool b_KnockBack_Attack_HitObjisRight;

    public bool b_KnockBack_JumpAttack_Start;
    public bool b_KnockBacked_JumpAttack;
    public float f_KnockBack_JumpAttack_PowerX;



    /////////////////////////////////////////////////////////////////////////공격 시 전진
    [Header("공격 전진")]
    [Tooltip("True : 절벽일때 이동 안함, False : 절벽이여도 이동함")]
    public bool b_AttackMoveCliffBlock;

    //공격 시 이동
    public bool b_AttackMove_Start;
    /// <summary>
    /// Filled on each AttackMove call from the running combo step; it is not read back anywhere
    /// else in this class.
    /// </summary>
    public float f_AttackMovePowerX;
    public float f_AttackMovePowerY;


    //점프 공격 시 이동
    public bool b_JumpAttackMove_Start;
    public float f_JumpAttackMovePowerX;
    public float f_JumpAttackMovePowerY;


    //액티브 스킬 시 이동
    public bool b_ActiveSkillMove_Start;
    public float f_ActiveSkillMovePowerX;
    public float f_ActiveSkillMovePowerY;




    /////////////////////////////////////////////////////////////////////////차지 어택
    [Header("차지 어택")]
    //행동 관련
    public bool b_Blocked_ChargeAttack;

    public float f_ChargeAttackTime;
    public float f_ChargeAttackEndDelay;

    public bool b_isChargeAttackEndDelay;
    public bool b_isChargeDownAttackEndDelay;

    //스킬 차지시간 관련
    public float f_ChargeAttackChargetime;
    /// <summary>
    /// Subtracted from f_ChargeAttackChargetime when the status flag b_SpeShortenChargeAttack is
    /// set. For example, 1.5 with a reduce of 0.5 gives a 1.0 threshold.
    /// </summary>
    public float f_SpeChargeAttackChargeTimeReduce;

    /// <summary>
    /// Seconds held while charging. It grows by plain Time.deltaTime in ChargeTimer_ChargeAttack,
    /// without the stoptime factor, and Init_ChargeTime_ChargeAttack sets it back to 0.
    /// </summary>
    private float f_ChargeAttackChargetimer;

    //차지 시 이동속도
    public float f_ChargeAttackMoveSpeed;


    /// <summary>
    /// Set by ChargeTimeChecker_ChargeAttack once the threshold is passed.
    /// EndChargeTimer_ChargeAttack reads it to decide whether the charge blocks are released.
    /// </summary>
    public bool b_ChargeAttackChargeFinished;






    //벽 부수기
    [Header("벽 부수기")]
    public bool b_CanBreakWall;


    /////////////////////////////////////////////////////////////////////////차지 어택
    /// <summary>
    ///  공격을 맞은 히트박스 구역 설정
    /// </summary>

    public AttackType aide_Skill_Land;
    public AttackType aide_Skill_Down;
    public AttackType aide_Skill_Super;

    /// <summary>
    /// Scratch reference to the spawned object's hitbox component, replaced by each spawner that
    /// reads PositionOffSet.
    /// </summary>
    AttackHitBox tmpAttakHitBox;

    /// <summary>
    /// The one sound path waiting for the delayed Invoke of _soundDelay; it is set back to null
    /// after playing.
    /// </summary>
    string tmpLoc;

    [Header("분노 상태 체크용")]
    int n_RageState;
    /// <summary>
    /// Current HP divided by max HP, rewritten on each frame that is not paused.
    /// </summary>
    public float f_RageStateChecker;
    public float f_RageStateLessThan;


    //타란툴라 탑승시 공격시 발판 이동
    public int n_isOnRailforAttackMove;
    public float f_RailMoveforAttackMove;





    /// <summary>
    /// These are floats so the HP ratio is a float division. A max HP of 0 therefore yields
    /// Infinity or NaN instead of throwing.
    /// </summary>
    float tmpcurhp;
    float tmpmaxhp;



    private void Awake()
    {
        tmpAttakHitBox = new AttackHitBox();

    }

    /// <summary>
    /// Reads the weapon's combo length before the first frame and starts the combo at step 0.
    /// </summary>
    void Start()
    {
        InitbyWeaponData();
        InitLandAttackCount();
    }

    /// <summary>
    /// Returns every block and in-progress flag to idle and the combo to step 0. Running coroutines
    /// are not stopped, so one still waiting will call its Stop method and flip flags again when
    /// its time runs out. The jump and skill reservations and the cooldown timers keep their
    /// values.
    /// </summary>
    public void InitAttacker()
    {
        UnBlockActiveSkill();
        UnBlockAttackMove();
        UnBlockChargeAttacking();
        UnBlockJumpAttack();
        UnBlockJumpAttackMove();
        UnBlockKnockBack_Attack();
        UnBlockKnockBack_JumpAttack();
        UnBlockLandAttack();


        b_isLandAttacking = false;
        b_isJumpAttacking = false;
        b_isActiveSkilling = false;
        b_isAttackMoving = false;
        b_isJumpAttackMoving = false;
        b_isKnockBacking_Attack = false;
        b_isKnockBacking_JumpAttack = false;
        b_isChargeAttackCharging = false;
        b_isChargeAttacking = false;
        b_isChargeDownAttacking = false;


        b_KnockBack_Attack_Start = false;
        b_KnockBacked_Attack = false;
        b_isKnockBacking_Attack = false;

        b_KnockBack_JumpAttack_Start = false;
        b_KnockBacked_JumpAttack = false;
        b_isKnockBacking_JumpAttack = false;


        n_LandAttackCounter = 0;
        n_CurrentLandAttackForOperate = 0;

        b_isComboAttacking = false;


        b_LandAttackReserved = false;

        b_AttackMove_Start = false;

        b_JumpAttackMove_Start = false;

        b_ActiveSkillMove_Start = false;

        b_isChargeAttackEndDelay = false;
        b_isChargeDownAttackEndDelay = false;

        b_ChargeAttackChargeFinished = false;
    }

    void Update()
    {
        // While StopObject has paused this component, the whole body is skipped, so the attack
        // facing, the combo cutoff and the rage state all hold their last values.
        if (!isStopUI)
        {



            //방향에 따라 공격 위치 조정
            if (PlayerBase.Instance._Mover.b_isFacingRight)
            {
                // Spawners copy this rotation onto each hitbox, so flipping it here is what turns
                // new hitboxes toward the facing side.
                Tr_AttackPos.rotation = new Quaternion(0.0f, 180.0f, 0.0f, 0.0f);
            }
            else
            {
                Tr_AttackPos.rotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);

            }

            //콤보 어택 제한 : 최고 단계가 되면 공격 시 바로 끊는다
            if (n_MaxLandAttackCount > 1)
            {
                // With a maximum of 3 steps, once the running step index reaches 2 and that step
                // has finished (b_isLandAttacking is false), EndComboAttack resets the counter, so
                // the next press starts at step 0. Weapons with one step skip this check.
                if (n_CurrentLandAttackForOperate >=
                (n_MaxLandAttackCount - 1))
                {
                    if (!b_isLandAttacking)
                    {
                        EndComboAttack();
                    }
                }
            }



            ///분노 상태인지 체크
            tmpcurhp = StaticDataManager.Instance.playerstatusdata.n_CurrentHP;
            tmpmaxhp = StaticDataManager.Instance.playerstatusdata.n_MaxHP;

            // ex. 125 / 300 =  0.4167 이다

            f_RageStateChecker = tmpcurhp / tmpmaxhp;
            // When AisBiggerThanB(threshold, ratio) holds, the rage state is 1, which switches on
            // the rage add-damage terms in the spawner damage formulas. Otherwise 0 cancels them.
            if (CustomMath.AisBiggerThanB(f_RageStateLessThan, f_RageStateChecker))
            {
                n_RageState = 1;
            }
            else
            {
                n_RageState = 0;
            }



        }
    }
    #region 무기 정보 초기화
    /// <summary>
    /// Called by Start and by every Basic spawner, so a weapon change takes effect at the next
    /// hitbox spawn. The weapon type is read from status, not from n_CurrentWeaponType.
    /// </summary>
    public void InitbyWeaponData()
    {
        n_CurrentWeaponType = (int)PlayerBase.Instance._Status.weapontype;

        n_MaxLandAttackCount = WeaponData[n_CurrentWeaponType].
            n_MaxComboCount;
    }
    #endregion




    #region 넉백 - 지상 공격
    //넉백 코루틴
    public Coroutine _Coroutineknockback_Attack;
    /// <summary>
    /// Holds the knockback window for the step in n_CurrentLandAttackForOperate. The timer adds
    /// deltaTime times stoptime times timeScale each frame, so it stands still while stopptime is
    /// 0, then both knockback flags are cleared.
    /// </summary>
    public IEnumerator CoroutineKnockback_Attack()
    {

        float timer = 0;

        //넉백 시간이 지나면 StopKnockbck 발동
        while (CustomMath.AisBiggerThanB(WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].
            f_PlayerKnockBackTime, timer))
        {


            timer += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }

        StopKnockBack_Attack_Player();

        yield break;
    }




    //넉백
    public void KnockBackAttack_Player()
    {

        // Only the flags and the X power are set here; nothing in this class turns them into
        // velocity. Restarting the coroutine means a second hit during knockback starts the window
        // again from zero instead of adding a second timer.
        b_KnockBacked_Attack = true;
        b_isKnockBacking_Attack = true;


        //공격하는 무기마다 넉백 시간, 넉백 세기 다르다.
        f_KnockBack_Attack_PowerX = WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].
            f_PlayerKnockBackPowerX;


        if (_Coroutineknockback_Attack != null)
        {
            StopCoroutine(_Coroutineknockback_Attack);
        }
        _Coroutineknockback_Attack = StartCoroutine(CoroutineKnockback_Attack());


    }

    public void StopKnockBack_Attack_Player()
    {
        b_KnockBacked_Attack = false;
        b_isKnockBacking_Attack = false;

    }




    #endregion




    #region 넉백 차단
    //넉백 차단 - 무적, 공격 중 피격, 슈퍼 대시, 맵 진입 직후.
    public void BlockKnockBack_Attack()
    {
        b_Blocked_KnockBack_Attack = true;
    }

    public void UnBlockKnockBack_Attack()
    {
        b_Blocked_KnockBack_Attack = false;
    }
    #endregion





    #region 넉백 - 점프 공격
    //넉백 코루틴
    public Coroutine _Coroutineknockback_JumpAttack;
    /// <summary>
    /// Same pattern as the ground version, but the duration is one value per weapon rather than per
    /// combo step.
    /// </summary>
    public IEnumerator CoroutineKnockback_JumpAttack()
    {

        float timer = 0;

        //넉백 시간이 지나면 StopKnockbck 발동
        while (CustomMath.AisBiggerThanB(WeaponData[n_CurrentWeaponType].f_JumpPlayerKnockBackTime, timer))
        {


            timer += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }

        StopKnockBack_JumpAttack_Player();

        yield break;
    }





    //넉백
    public void KnockBackJumpAttack_Player()
    {

        b_KnockBacked_JumpAttack = true;
        b_isKnockBacking_JumpAttack = true;


        //공격하는 무기마다 넉백 시간, 넉백 세기 다르다.
        f_KnockBack_JumpAttack_PowerX = WeaponData[n_CurrentWeaponType].f_JumpPlayerKnockBackPowerX;

        if (_Coroutineknockback_JumpAttack != null)
        {
            StopCoroutine(_Coroutineknockback_JumpAttack);
        }
        _Coroutineknockback_JumpAttack = StartCoroutine(CoroutineKnockback_JumpAttack());


    }

    public void StopKnockBack_JumpAttack_Player()
    {
        b_KnockBacked_JumpAttack = false;
        b_isKnockBacking_JumpAttack = false;

    }




    #endregion


    #region 넉백 - 점프 공격 차단
    //넉백 차단 - 무적, 공격 중 피격, 슈퍼 대시, 맵 진입 직후.
    public void BlockKnockBack_JumpAttack()
    {
        b_Blocked_KnockBack_JumpAttack = true;
    }

    public void UnBlockKnockBack_JumpAttack()
    {
        b_Blocked_KnockBack_JumpAttack = false;
    }
    #endregion






    #region 공격 시 움직임 - 지상
    public Coroutine _CoroutineAttackMove;

    /// <summary>
    /// Only times the forward move. AttackMove is not called here; when the time runs out,
    /// StopAttackMove clears b_AttackMove_Start.
    /// </summary>
    public IEnumerator CoroutineAttackMove()
    {



        float timer = 0;

        while (CustomMath.AisBiggerThanB(WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].
            f_MoveFrontTime, timer))
        {


            timer += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }

        StopAttackMove();

        yield break;
    }
    /// <summary>
    /// A second start cancels the running timer, so the move duration is always counted from the
    /// latest start.
    /// </summary>
    public void StartAttackMove()
    {
        b_AttackMove_Start = true;

        if (_CoroutineAttackMove != null)
        {
            StopCoroutine(_CoroutineAttackMove);
        }

        _CoroutineAttackMove = StartCoroutine(CoroutineAttackMove());
    }
    /// <summary>
    /// Applies one step of the forward move. It acts only when landed with no cliff directly ahead;
    /// otherwise it ends the move at once.
    /// </summary>
    public void AttackMove()
    {
        //속력, 하강 속력을 불러와서
        f_AttackMovePowerX = WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].
            f_MoveFrontSpeed;

        f_AttackMovePowerY = WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].
            f_MoveFront_DownSpeed;

        //땅에 닿아있으면서 앞이 절벽이 아닌 경우
        if (PlayerBase.Instance._Mover.b_isLanded &&
            !PlayerBase.Instance._Mover.b_isOnCliff_Front)
        {
            //땅에 닿아있음.
            //방향에 따른 이동
            if (PlayerBase.Instance._Mover.b_isFacingRight)
            {
                // Facing right with f_MoveFrontSpeed 4 and a rail term of 1 × 2, X becomes 6.
                // Facing left, the same inputs give -4 + 2 = -2. Y is the current Y minus
                // f_MoveFront_DownSpeed, so each call lowers it further.
                PlayerBase.Instance._Mover._Velocity = new Vector2(f_AttackMovePowerX + n_isOnRailforAttackMove * f_RailMoveforAttackMove,
                PlayerBase.Instance._Mover._Velocity.y - f_AttackMovePowerY);
            }
            else
            {
                PlayerBase.Instance._Mover._Velocity = new Vector2(-1 * f_AttackMovePowerX + n_isOnRailforAttackMove * f_RailMoveforAttackMove,
                PlayerBase.Instance._Mover._Velocity.y - f_AttackMovePowerY);
            }

            b_isAttackMoving = true;

            // The early return keeps the stop below for the airborne or cliff-edge case, where the
            // move ends before the coroutine's time is up.
            return;
        }

        //그 외 금지
        StopAttackMove();
    }
    /// <summary>
    /// Calls Fall when not landed so the player drops after the forward move. It does not stop the
    /// coroutine, which calls this again when its time ends.
    /// </summary>
    public void StopAttackMove()
    {
        b_isAttackMoving = false;


        if (!PlayerBase.Instance._Mover.b_isLanded)
        {
            PlayerBase.Instance._Mover.Fall();
        }

        b_AttackMove_Start = false;

    }
    public void BlockAttackMove()
    {
        b_Blocked_AttackMove = true;
    }

    public void UnBlockAttackMove()
    {
        b_Blocked_AttackMove = false;
    }
    #endregion

    #region 공격 시 움직임 - 공중
    public Coroutine _CoroutineJumpAttackMove;

    /// <summary>
    /// Times the air attack move with the weapon's f_JumpAttackMove_FrontTime and then calls
    /// StopJumpAttackMove.
    /// </summary>
    public IEnumerator CoroutineJumpAttackMove()
    {
        float timer = 0;

        while (CustomMath.AisBiggerThanB(WeaponData[n_CurrentWeaponType].f_JumpAttackMove_FrontTime, timer))
        {


            timer += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }

        StopJumpAttackMove();

        yield break;
    }
    public void StartJumpAttackMove()
    {
        b_JumpAttackMove_Start = true;

        if (_CoroutineJumpAttackMove != null)
        {
            StopCoroutine(_CoroutineJumpAttackMove);
        }

        _CoroutineJumpAttackMove = StartCoroutine(CoroutineJumpAttackMove());
    }
    /// <summary>
    /// Acts only while b_isLanded is true; when airborne it leaves velocity and
    /// b_isJumpAttackMoving unchanged. It blocks moving, and StopJumpAttackMove releases that
    /// block.
    /// </summary>
    public void JumpAttackMove()
    {
        //속력, 하강 속력을 불러와서
        f_JumpAttackMovePowerX = WeaponData[n_CurrentWeaponType].f_JumpAttackMove_FrontSpeed;

        f_JumpAttackMovePowerY = WeaponData[n_CurrentWeaponType].f_JumpAttackMove_Front_DownSpeed;

        //땅에 닿아있으면서
        if (PlayerBase.Instance._Mover.b_isLanded)
        {
            PlayerBase.Instance._Mover.BlockMoving();

            // The new Y is the current Y minus the fall rate and the weapon's down speed, kept no
            // lower than -f_MaxFallingSpeed. With Y -2, rate 1, down speed 3 and max fall 5, the
            // result -6 is held at -5.
            float _TemoYVelocity = (PlayerBase.Instance._Mover._Velocity.y) - PlayerBase.Instance._Mover.playerstatus[(int)PlayerBase.Instance._Mover.playertype].f_JumpDownDecreaseRate - f_JumpAttackMovePowerY;

            //방향에 따른 이동
            if (PlayerBase.Instance._Mover.b_isFacingRight)
            {
                PlayerBase.Instance.VelocityChange(f_JumpAttackMovePowerX,
                    (_TemoYVelocity) > (-1 * PlayerBase.Instance._Mover.playerstatus[(int)PlayerBase.Instance._Mover.playertype].f_MaxFallingSpeed) ? (_TemoYVelocity) : (-1 * PlayerBase.Instance._Mover.playerstatus[(int)PlayerBase.Instance._Mover.playertype].f_MaxFallingSpeed));
            }
            else
            {

                PlayerBase.Instance.VelocityChange((-1) * f_JumpAttackMovePowerX,
                 (_TemoYVelocity) > (-1 * PlayerBase.Instance._Mover.playerstatus[(int)PlayerBase.Instance._Mover.playertype].f_MaxFallingSpeed) ? (_TemoYVelocity) : (-1 * PlayerBase.Instance._Mover.playerstatus[(int)PlayerBase.Instance._Mover.playertype].f_MaxFallingSpeed));
            }


            b_isJumpAttackMoving = true;

            return;

        }
    }
    /// <summary>
    /// Always releases the moving block. When airborne it sets the falling state and refreshes the
    /// animation directly, without calling Fall.
    /// </summary>
    public void StopJumpAttackMove()
    {


        b_isJumpAttackMoving = false;
        PlayerBase.Instance._Mover.UnBlockMoving();


        if (!PlayerBase.Instance._Mover.b_isLanded)
        {

            PlayerBase.Instance._Mover.b_isIdle = false;
            PlayerBase.Instance._Mover.b_isFalling = true;
            PlayerBase.Instance._Effector.PlayAnimation();
        }


        b_JumpAttackMove_Start = false;

    }
    public void BlockJumpAttackMove()
    {
        b_Blocked_JumpAttackMove = true;
    }

    public void UnBlockJumpAttackMove()
    {
        b_Blocked_JumpAttackMove = false;
    }
    #endregion

    #region 공격 시 움직임 - 액티브스킬
    public Coroutine _CoroutineActiveSkillMove;

    /// <summary>
    /// Times the active skill move, and the side charge attack that reuses it, with the weapon's
    /// f_ActiveSkillMove_FrontTime.
    /// </summary>
    public IEnumerator CoroutineActiveSkillMove()
    {



        float timer = 0;

        while (CustomMath.AisBiggerThanB(WeaponData[n_CurrentWeaponType].
            f_ActiveSkillMove_FrontTime, timer))
        {


            timer += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }

        StopActiveSkillMove();

        yield break;
    }
    public void StartActiveSkillMove()
    {
        b_ActiveSkillMove_Start = true;

        if (_CoroutineActiveSkillMove != null)
        {
            StopCoroutine(_CoroutineActiveSkillMove);
        }

        _CoroutineActiveSkillMove = StartCoroutine(CoroutineActiveSkillMove());
    }
    /// <summary>
    /// Unlike AttackMove, there is no ground or cliff check here. It sets the same b_isAttackMoving
    /// flag as the ground move, so stopping either move clears it.
    /// </summary>
    public void ActiveSkillMove()
    {
        //속력, 하강 속력을 불러와서
        f_ActiveSkillMovePowerX = WeaponData[n_CurrentWeaponType].f_ActiveSkillMove_FrontSpeed;

        f_ActiveSkillMovePowerY = WeaponData[n_CurrentWeaponType].
         f_ActiveSkillMove_Front_DownSpeed;

        //방향에 따른 이동
        if (PlayerBase.Instance._Mover.b_isFacingRight)
        {
            PlayerBase.Instance._Mover._Velocity = new Vector2(f_ActiveSkillMovePowerX,
            PlayerBase.Instance._Mover._Velocity.y - f_ActiveSkillMovePowerY);
        }
        else
        {
            PlayerBase.Instance._Mover._Velocity = new Vector2((-1) * f_ActiveSkillMovePowerX,
            PlayerBase.Instance._Mover._Velocity.y - f_ActiveSkillMovePowerY);
        }

        b_isAttackMoving = true;

    }



    public void StopActiveSkillMove()
    {

        b_isAttackMoving = false;
        b_ActiveSkillMove_Start 
            = false;

    }
    #endregion

    #region 기본 공격 - 지상 공격
    /// <summary>
    /// Spawns the hitbox for the step in n_CurrentLandAttackForOperate, so LandAttack must have set
    /// that index first. The pooled object is placed and given its values before SetActive(true),
    /// so it is activated with this step's numbers.
    /// </summary>
    public void BasicLandAttack()
    {
        InitbyWeaponData();


        //bullet 
        GameObject _tmpATT = ObjectPooler_Player.current.GetObject(WeaponData[n_CurrentWeaponType].LandAttack[n_CurrentLandAttackForOperate]);


        tmpAttakHitBox = null;
        tmpAttakHitBox = _tmpATT.GetComponent<AttackHitBox>();



        // Half of the hitbox offset is applied, with X mirrored by n_LRType. For example, an
        // anchor at (2, 1), an offset of (3, 1) and n_LRType -1 give (0.5, 1.5).
        _tmpATT.transform.position = Vector2.right * (Tr_AttackPos.position.x + (tmpAttakHitBox.PositionOffSet.x * 0.5f) * PlayerBase.Instance._Mover.n_LRType) +
            Vector2.up * (PlayerBase.Instance._Attacker.Tr_AttackPos.position.y + tmpAttakHitBox.PositionOffSet.y * 0.5f);

        _tmpATT.transform.rotation = Tr_AttackPos.rotation;





        _tmpATT.transform.rotation = Tr_AttackPos.rotation;


        //데미지 정보 갱신
        AttackHitBox _tmpAD = _tmpATT.GetComponent<AttackHitBox>();


        // Base damage plus the specific bonus times its flag term, plus the rage bonus times its
        // flag term times n_RageState. With base 10, specific 5 and its flag term at 1, and rage 8
        // with n_RageState 0, the result is 15.
        _tmpAD.n_Damage = WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].
            n_ComboAttackDamage
           + WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].
            n_SpecificAddDamage * CustomMath.BoolToInt(PlayerBase.Instance._Status.b_SpeBasicAttDmgUp) 
            + WeaponData[n_CurrentWeaponType].
                        LandAttackData[n_CurrentLandAttackForOperate].n_RageAddDamage 
                        *CustomMath.BoolToInt(PlayerBase.Instance._Status.b_SpeRage) * n_RageState;



        _tmpAD.f_KnockBackPowerX = WeaponData[n_CurrentWeaponType].LandAttackData[n_CurrentLandAttackForOperate].f_MonsterKnockBackPowerX;
        _tmpAD.f_KnockBackPowerY = WeaponData[n_CurrentWeaponType].LandAttackData[n_CurrentLandAttackForOperate].f_MonsterKnockBackPowerY;

        _tmpAD.n_BossMPRestore = WeaponData[n_CurrentWeaponType].LandAttackData[n_CurrentLandAttackForOperate].n_BossMPRestore;



        // Only replaces shake preset 0 with this step's data; it does not start a shake.
        SetCamShake_Attack();

        _tmpATT.SetActive(true);
    }
    #endregion

    #region 기본 공격 - 공중 공격
    /// <summary>
    /// Keeps the spawned object in JumpAttackObj until StopJumpAttack drops the reference, and
    /// marks the hitbox b_isJumpAttack.
    /// </summary>
    public void BasicJumpAttack()
    {

        InitbyWeaponData();


        //bullet 
        JumpAttackObj = ObjectPooler_Player.current.GetObject(WeaponData[n_CurrentWeaponType].JumpAttack);


        tmpAttakHitBox = null;
        tmpAttakHitBox = JumpAttackObj.
            GetComponent<AttackHitBox>();



        JumpAttackObj.transform.position = Vector2.right * (Tr_AttackPos.position.x + (tmpAttakHitBox.PositionOffSet.x * 0.5f) * PlayerBase.Instance._Mover.n_LRType) +
            Vector2.up * (PlayerBase.Instance._Attacker.Tr_AttackPos.position.y + tmpAttakHitBox.PositionOffSet.y * 0.5f);

        JumpAttackObj.transform.rotation = Tr_AttackPos.rotation;


        //데미지 정보 갱신
        AttackHitBox _tmpAD = JumpAttackObj.GetComponent<AttackHitBox>();


        // The air attack uses the same basic-damage status flag as the ground steps, but
        // per-weapon values instead of per-step ones.
        _tmpAD.n_Damage = WeaponData[n_CurrentWeaponType].n_JumpAttackDamage
            + WeaponData[n_CurrentWeaponType].n_JumpSpecificAddDamage * CustomMath.BoolToInt(PlayerBase.Instance._Status.b_SpeBasicAttDmgUp)
            + WeaponData[n_CurrentWeaponType].n_JumpRageAddDamage * CustomMath.BoolToInt(PlayerBase.Instance._Status.b_SpeRage) * n_RageState;




        _tmpAD.f_KnockBackPowerX = WeaponData[n_CurrentWeaponType].f_JumpMonsterKnockBackPowerX;
        _tmpAD.f_KnockBackPowerY = WeaponData[n_CurrentWeaponType].f_JumpMonsterKnockBackPowerY;

        _tmpAD.n_BossMPRestore = WeaponData[n_CurrentWeaponType].n_JumpBossMPRestore;


        _tmpAD.b_isJumpAttack = true;


        SetCamShake_Attack();
        JumpAttackObj.SetActive(true);
    }
    #endregion

    #region 기본 공격 - 액티브스킬
    /// <summary>
    /// Same placement as the ground attack, but the damage bonus uses b_SpeSkillAttDmgUp and the
    /// skill's own shake preset.
    /// </summary>
    public void BasicActiveSkill()
    {
        InitbyWeaponData();


        //bullet 
        GameObject _tmpATT = ObjectPooler_Player.current.GetObject(WeaponData[n_CurrentWeaponType].ActiveSkill);


        tmpAttakHitBox = null;
        tmpAttakHitBox = _tmpATT.GetComponent<AttackHitBox>();



        _tmpATT.transform.position = Vector2.right * (Tr_AttackPos.position.x + (tmpAttakHitBox.PositionOffSet.x * 0.5f) * PlayerBase.Instance._Mover.n_LRType) +
            Vector2.up * (PlayerBase.Instance._Attacker.Tr_AttackPos.position.y + tmpAttakHitBox.PositionOffSet.y * 0.5f);

        _tmpATT.transform.rotation = Tr_AttackPos.rotation;


        //데미지 정보 갱신
        AttackHitBox _tmpAD = _tmpATT.GetComponent<AttackHitBox>();


        _tmpAD.n_Damage = WeaponData[n_CurrentWeaponType].n_ActiveSkillDamage

             + WeaponData[n_CurrentWeaponType].n_ActiveSpecificAddDamage * CustomMath.BoolToInt(PlayerBase.Instance._Status.b_SpeSkillAttDmgUp)
            + WeaponData[n_CurrentWeaponType].n_ActiveRageAddDamage * CustomMath.BoolToInt(PlayerBase.Instance._Status.b_SpeRage) * n_RageState;



        _tmpAD.f_KnockBackPowerX = WeaponData[n_CurrentWeaponType].f_ActiveSkillMonsterKnockBackPowerX;
        _tmpAD.f_KnockBackPowerY = WeaponData[n_CurrentWeaponType].f_ActiveSkillMonsterKnockBackPowerY;

        _tmpAD.n_BossMPRestore = WeaponData[n_CurrentWeaponType].n_ActiveSkillBossMPRestore;




        SetCamShake_Skill();


        _tmpATT.SetActive(true);
    }
    #endregion


    #region 기본 공격 - 슈퍼대시

    /// <summary>
    /// Spawns aide_Skill_Super with the weapon's active skill damage and knockback. No bonus terms
    /// and no boss MP restore are assigned here.
    /// </summary>
    public void BasicSuperDash()
    {
        InitbyWeaponData();


        //bullet 
        GameObject _tmpATT = ObjectPooler_Player.current.GetObject(aide_Skill_Super);


        // Raised from Tr_SuperDashPos by half the object's local Y scale; a scale of 2 puts it 1
        // unit above that point.
        _tmpATT.transform.position = new Vector3(Tr_SuperDashPos.position.x, Tr_SuperDashPos.position.y + _tmpATT.transform.localScale.y / 2);

        _tmpATT.transform.rotation = Tr_SuperDashPos.rotation;



        //데미지 정보 갱신
        AttackHitBox _tmpAD = _tmpATT.GetComponent<AttackHitBox>();


        _tmpAD.n_Damage = WeaponData[n_CurrentWeaponType].n_ActiveSkillDamage;
        _tmpAD.f_KnockBackPowerX = WeaponData[n_CurrentWeaponType].f_ActiveSkillMonsterKnockBackPowerX;
        _tmpAD.f_KnockBackPowerY = WeaponData[n_CurrentWeaponType].f_ActiveSkillMonsterKnockBackPowerY;






        _tmpATT.SetActive(true);
    }
    #endregion

    #region 기본 공격 - 차지공격

    public void BasicChargeAttack()
    {
        InitbyWeaponData();


        //bullet 
        GameObject _tmpATT = ObjectPooler_Player.current.GetObject(aide_Skill_Land);


        // Pushed forward by half the object's local X scale in the facing direction given by
        // n_LRType.
        _tmpATT.transform.position = new Vector3(Tr_AttackPos.position.x + (_tmpATT.transform.localScale.x / 2) * PlayerBase.Instance._Mover.n_LRType, Tr_AttackPos.position.y);

        _tmpATT.transform.rotation = Tr_AttackPos.rotation;



        //데미지 정보 갱신
        AttackHitBox _tmpAD = _tmpATT.GetComponent<AttackHitBox>();


        _tmpAD.n_Damage = WeaponData[n_CurrentWeaponType].n_ActiveSkillDamage;
        _tmpAD.f_KnockBackPowerX = WeaponData[n_CurrentWeaponType].f_ActiveSkillMonsterKnockBackPowerX;
        _tmpAD.f_KnockBackPowerY = WeaponData[n_CurrentWeaponType].f_ActiveSkillMonsterKnockBackPowerY;




        _tmpATT.SetActive(true);
    }
    #endregion

    #region 기본 공격 - 다운공격

    public void BasicDownAttack()
    {
        InitbyWeaponData();


        //bullet 
        GameObject _tmpATT = ObjectPooler_Player.current.GetObject(aide_Skill_Down);


        // Lowered by half the object's local Y scale below Tr_DownAttackPos.
        _tmpATT.transform.position = new Vector3(Tr_DownAttackPos.position.x, Tr_DownAttackPos.position.y - _tmpATT.transform.localScale.y / 2);

        _tmpATT.transform.rotation = Tr_DownAttackPos.rotation;



        //데미지 정보 갱신
        AttackHitBox _tmpAD = _tmpATT.GetComponent<AttackHitBox>();


        _tmpAD.n_Damage = WeaponData[n_CurrentWeaponType].n_ActiveSkillDamage;
        _tmpAD.f_KnockBackPowerX = WeaponData[n_CurrentWeaponType].f_ActiveSkillMonsterKnockBackPowerX;
        _tmpAD.f_KnockBackPowerY = WeaponData[n_CurrentWeaponType].f_ActiveSkillMonsterKnockBackPowerY;





        _tmpATT.SetActive(true);
    }
    #endregion

    #region 기본 공격 - 대시공격

    public void BasicDashAttack()
    {
        InitbyWeaponData();


        //bullet 
        GameObject _tmpATT = ObjectPooler_Player.current.GetObject(DashAttack);


        // Raised by half the object's local Y scale above Tr_DashAttackPos, in the same way as the
        // super dash.
        _tmpATT.transform.position = new Vector3(Tr_DashAttackPos.position.x, Tr_DashAttackPos.position.y + _tmpATT.transform.localScale.y / 2);

        _tmpATT.transform.rotation = Tr_DashAttackPos.rotation;



        //데미지 정보 갱신
        AttackHitBox _tmpAD = _tmpATT.GetComponent<AttackHitBox>();


        _tmpAD.n_Damage = n_DashAttackDamage;
        _tmpAD.f_KnockBackPowerX = n_DashAttackMonsterKnockBackPowerX;
        _tmpAD.f_KnockBackPowerY = n_DashAttackMonsterKnockBackPowerY;





        _tmpATT.SetActive(true);
    }
    #endregion

    #region 공격 단계 초기화
    /// <summary>
    /// Resets both the next-step counter and the running-step index, so the next LandAttack uses
    /// step 0.
    /// </summary>
    public void InitLandAttackCount()
    {
        n_LandAttackCounter = 0;
        n_CurrentLandAttackForOperate = 0;
    }
    #endregion

    #region 지상 공격

    Coroutine _CoroutineLandAttack;

    /// <summary>
    /// Timeline of one ground step. It waits f_MoveFrontBeforeDelayTime, starts the forward move,
    /// waits out the rest of f_AttackEndTime, then advances the counter and picks what follows.
    /// </summary>
    IEnumerator CoroutineLandAttack()
    {


        //슬로우 공격 시 초기 딜레이 없이 바로 발사

        if (WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].str_AttackAnimName
            == "Idle")
        {
            // A step whose animation name is "Idle" fires its hitbox at once. For any other step,
            // this coroutine never spawns the hitbox.
            BasicLandAttack();
        }

        float timer = 0;


        while (CustomMath.AisBiggerThanB(WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].
            f_MoveFrontBeforeDelayTime, timer))
        {




            timer += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }


        //공격 시각적인 모션과 동시에 공격 실행.
        if (!b_Blocked_AttackMove)
        {
            // The move starts only after the delay, so it lines up with the swing rather than the
            // button press.
            StartAttackMove();

        }


        float timer2 = 0;




        // The second wait is end time minus delay. With an end time of 0.6 and a delay of 0.2, it
        // waits 0.4 more, so the step lasts 0.6 in total.
        while (CustomMath.AisBiggerThanB(WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].
            f_AttackEndTime - WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].
            f_MoveFrontBeforeDelayTime, timer2))
        {



            timer2 += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }






        //n_LandAttackCounter가 최대치보다 작다면 증가
        //아니면 초기화.

        UnBlockLandAttack();

        // With a maximum of 3, the counter goes 0 → 1 → 2 → 0. On the wrap, any reservation is
        // dropped, so the combo does not restart by itself.
        if (n_LandAttackCounter < n_MaxLandAttackCount - 1)
        {
            n_LandAttackCounter++;
        }
        else
        {
            n_LandAttackCounter = 0;


            //단계를 못가서 예약을 못했을 수 있으니 초기화
            b_LandAttackReserved = false;
        }

        // The order decides priority: a reserved next step (unless rolling), then a reserved
        // active skill (not for weapon type 2), then a reserved roll, then a reserved jump, else a
        // plain stop. Only the chained step skips StopLandAttack, because LandAttack sets its own
        // blocks again.
        if (b_LandAttackReserved && !PlayerBase.Instance._Mover.b_isRolling)
        {
            //예약된 다음 공격 실행
            LandAttack();
        }
        else if (b_CanActiveSkill && !b_Blocked_ActiveSkill && n_CurrentWeaponType != 2 && b_ActiveSkillReserved)
        {
            StopLandAttack();

            ActiveSkill();
        }

        else if (PlayerBase.Instance._Mover.b_RollingReserved)
        {
            if (!PlayerBase.Instance._Mover.b_Blocked_Rolling)
            {
                StopLandAttack();

                PlayerBase.Instance._Mover.Rolling();
            }
            else
            {
                StopLandAttack();
            }
        }
        else if (PlayerBase.Instance._Mover.b_JumpReserved)
        {
            if (!PlayerBase.Instance._Mover.b_Blocked_Jump)
            {
                StopLandAttack();

                // Records the foot height as the jump's start before Jump runs.
                PlayerBase.Instance._Mover.f_JumpStartPos = PlayerBase.Instance._Mover.FootPos.transform.position.y;


                PlayerBase.Instance._Mover.Jump();
            }
            else
            {
                StopLandAttack();
            }
        }
        else
        {

            StopLandAttack();

        }

        yield break;
    }

    /// <summary>
    /// Starts the combo step that n_LandAttackCounter points at. With too little mana it calls
    /// StopLandAttack instead, which also resets the combo to step 0.
    /// </summary>
    public void LandAttack()
    {

        if (StaticDataManager.Instance.playerstatusdata.n_CurrentMP >=
            WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].
            n_LandAttackRequireMana)
        {
            PlayerBase.Instance._Status.ReduceCurrentMP(WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].
            n_LandAttackRequireMana);

            // From here on, every coroutine and spawner of this step reads its data through this
            // index.
            n_CurrentLandAttackForOperate = n_LandAttackCounter;

            // Every block set here is released in StopLandAttack, so any new exit path must go
            // through it.
            PlayerBase.Instance._Mover.BlockMoving();
            PlayerBase.Instance._Mover.StopMoving();

            PlayerBase.Instance._Mover.BlockJumping();
            PlayerBase.Instance._Mover.BlockDoubleJump();
            PlayerBase.Instance._Mover.BlockDownJump();
            PlayerBase.Instance._Mover.BlockDashing();
            PlayerBase.Instance._Mover.BlockCarryObject();
            PlayerBase.Instance._Mover.BlockChangePlayerType();
            PlayerBase.Instance._Mover.BlockFall();

            PlayerBase.Instance._Status.BlockChangeWeapon();
            BlockLandAttack();
            BlockJumpAttack();

            b_isLandAttacking = true;
            PlayerBase.Instance._Effector.PlayAnimation();


            StartComboAttack();

            // Clears the reservation, so a press made during this step has to reserve the next
            // step again.
            InitLandAttackReservedTime();



            // Ensures only one step timeline runs at a time.
            if (_CoroutineLandAttack != null)
            {
                StopCoroutine(_CoroutineLandAttack);
            }



            //sfx
            if (WeaponData[n_CurrentWeaponType].LandAttackData[n_CurrentLandAttackForOperate].sfx_Attack.f_Delay > 0)
            {
                PlayAttackSound(WeaponData[n_CurrentWeaponType].LandAttackData[n_CurrentLandAttackForOperate].sfx_Attack.str_FmodSFX_Loc, WeaponData[n_CurrentWeaponType].LandAttackData[n_CurrentLandAttackForOperate].sfx_Attack.f_Delay);
            }
            else
            {
                PlayAttackSound(WeaponData[n_CurrentWeaponType].LandAttackData[n_CurrentLandAttackForOperate].sfx_Attack.str_FmodSFX_Loc);
            }




            _CoroutineLandAttack = StartCoroutine(CoroutineLandAttack());

        }
        else
        {
            StopLandAttack();

        }
    }

    /// <summary>
    /// While rolling, the movement unblocks are skipped and left as they are. Fall and weapon
    /// change are released in every case.
    /// </summary>
    public void StopLandAttack()
    {


        if (!PlayerBase.Instance._Mover.b_isRolling)
        {

            PlayerBase.Instance._Mover.UnBlockMoving();

            PlayerBase.Instance._Mover.UnBlockDownJump();

            PlayerBase.Instance._Mover.UnBlockJumping();
            PlayerBase.Instance._Mover.UnBlockDoubleJump();
            PlayerBase.Instance._Mover.UnBlockDashing();
            PlayerBase.Instance._Mover.UnBlockRolling();


            PlayerBase.Instance._Mover.UnBlockCarryObject();
            PlayerBase.Instance._Mover.UnBlockChangePlayerType();
        }

        PlayerBase.Instance._Mover.UnBlockFall();


        PlayerBase.Instance._Status.UnBlockChangeWeapon();

        StopLandAttackOper();


    }

    /// <summary>
    /// Ends the attack state without touching movement blocks. Because it resets the counter, the
    /// increment made at the end of CoroutineLandAttack survives only when LandAttack is chained
    /// directly; every other exit restarts the combo at step 0.
    /// </summary>
    public void StopLandAttackOper()
    {
        if (_CoroutineLandAttack != null)
        {
            StopCoroutine(_CoroutineLandAttack);
        }

        if (_CoroutineAttackMove != null)
        {
            StopCoroutine(_CoroutineAttackMove);
            // The stop runs only if a move actually started, so an attack with no forward move
            // does not trigger Fall through StopAttackMove.
            if (b_AttackMove_Start)
            {
                StopAttackMove();
            }
        }




        UnBlockLandAttack();
        UnBlockJumpAttack();



        b_isLandAttacking = false;
        PlayerBase.Instance._Effector.PlayAnimation();
        InitLandAttackReservedTime();


        PlayerBase.Instance.b_Keypressed_Attack = false;


        InitLandAttackCount();


       if (b_isComboAttacking)
        {
            b_isComboAttacking = false;
        }

    }



    public void BlockLandAttack()
    {
        b_Blocked_LandAttack = true;
    }

    public void UnBlockLandAttack()
    {
        b_Blocked_LandAttack = false;
    }
    #endregion

    #region 연속 콤보 상태
    //때리다 끊김 방지용.

    Coroutine _CoroutineComboAttack;

    /// <summary>
    /// Combo window: the weapon's combo end time plus the current step's end time. With 0.3 and
    /// 0.5, the combo state lasts 0.8 after the step starts, unless a new step restarts it.
    /// </summary>
    IEnumerator CoroutineComboAttack()
    {
        float timer = 0;
        while (CustomMath.AisBiggerThanB(WeaponData[n_CurrentWeaponType].f_ComboAttackEndTime +
            WeaponData[n_CurrentWeaponType].
            LandAttackData[n_CurrentLandAttackForOperate].f_AttackEndTime, timer))
        {




            timer += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }


        EndComboAttack();

        yield break;
    }

    /// <summary>
    /// Each new step restarts the window, so the combo ends only after a pause long enough to run
    /// it out.
    /// </summary>
    public void StartComboAttack()
    {
        b_isComboAttacking = true;

        if (_CoroutineComboAttack != null)
        {
            StopCoroutine(_CoroutineComboAttack);
        }

        _CoroutineComboAttack = StartCoroutine(CoroutineComboAttack());
    }

    /// <summary>
    /// The counter reset always runs. The grounding work runs only while the combo flag is set, so
    /// a second call does nothing more.
    /// </summary>
    public void EndComboAttack()
    {
        //feed.8월 22일 - 마지막 단계에서 공격이 끊기지 않는 버그 수정
        InitLandAttackCount();


        if (b_isComboAttacking)
        {
            b_isComboAttacking = false;


            PlayerBase.Instance._Mover.GroundCheck();

            if (PlayerBase.Instance._Mover.b_isLanded)
            {
                PlayerBase.Instance._Mover.Idle();
            }
            else
            {
                // Airborne but with ground checker 1 or 2 on ground, the collider is switched
                // instead of starting a fall.
                if (PlayerBase.Instance._Mover._GroundChecker[1].b_isOnGround || PlayerBase.Instance._Mover._GroundChecker[2].b_isOnGround)
                {
                    PlayerBase.Instance._Mover.ChangeColliderToCapsule();
                }
                else
                {
                    PlayerBase.Instance._Mover.Fall();

                }
            }


        }
    }
    #endregion

    #region 공중 공격
    /// <summary>
    /// Blocks jumping as well as rolling; AnimFunc_UnBlockRolling releases both.
    /// </summary>
    public void AnimFunc_BlockRolling()
    {
        PlayerBase.Instance._Mover.BlockRolling();
        PlayerBase.Instance._Mover.BlockJumping();
    }
    public void AnimFunc_UnBlockRolling()
    {
        PlayerBase.Instance._Mover.UnBlockRolling();
        PlayerBase.Instance._Mover.UnBlockJumping();
    }
    Coroutine _CoroutineJumpAttack;
    /// <summary>
    /// Timeline of the air attack. It waits the cancelable time, then allows dash and double jump,
    /// then waits until f_JumpAttackEndTime and stops.
    /// </summary>
    IEnumerator CoroutineJumpAttack()
    {

        //y축 속도는 0 - 낙하 방지.
        if (PlayerBase.Instance._Mover._Velocity.y > 0)
        {
            // Any upward velocity is cancelled on both axes, horizontal included, so the swing
            // does not keep the jump's rise.
            PlayerBase.Instance._Mover._Velocity = Vector2.zero;
        }

        //feed.기존에는 시각적인 모션과 부딪히는 시점 일치 안했음.
        if (WeaponData[n_CurrentWeaponType].str_JumpAttackAnimName == "Idle")
        {
            BasicJumpAttack();
        }


        float timer = 0;

        // With a cancelable time of 0.2 and an end time of 0.5, dash and double jump open 0.2 in,
        // and the attack ends 0.3 after that.
        while (CustomMath.AisBiggerThanB(WeaponData[n_CurrentWeaponType].f_JumpAttackCancelableTime, timer))
        {




            timer += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }



        PlayerBase.Instance._Mover.UnBlockDashing();
        PlayerBase.Instance._Mover.UnBlockDoubleJump();




        float timer2 = 0;




        while (CustomMath.AisBiggerThanB(WeaponData[n_CurrentWeaponType].f_JumpAttackEndTime - WeaponData[n_CurrentWeaponType].f_JumpAttackCancelableTime, timer2))
        {



            timer2 += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }



        StopJumpAttack();

        // Jumping is unblocked when landed with no roll pending or running, when a roll is
        // reserved but blocked, or in water. Otherwise it stays blocked from JumpAttack.
        if (PlayerBase.Instance._Mover.b_isLanded && !PlayerBase.Instance._Mover.b_RollingReserved && !PlayerBase.Instance._Mover.b_isRolling)
        {

            PlayerBase.Instance._Mover.UnBlockJumping();
        }

       

        else if (PlayerBase.Instance._Mover.b_RollingReserved && PlayerBase.Instance._Mover.b_Blocked_Rolling)
        {
            PlayerBase.Instance._Mover.UnBlockJumping();
            PlayerBase.Instance._Mover.UnBlockDownJump();
        }

        else if(PlayerBase.Instance._Mover.b_isWaterMoving)
        {
            PlayerBase.Instance._Mover.UnBlockJumping();
        }



        // Starts a fall only if airborne with no reserved jump and no double jump in progress.
        if (!PlayerBase.Instance._Mover.b_isLanded && !PlayerBase.Instance._Mover.b_JumpReserved && !PlayerBase.Instance._Mover.b_isDoubleJumping)
        {
            PlayerBase.Instance._Mover.Fall();

        }




        yield break;
    }

    /// <summary>
    /// Starts the air attack if there is enough mana. Cooldown is not checked here. Horizontal
    /// moving and falling are not blocked, so the player keeps air control.
    /// </summary>
    public void JumpAttack()
    {
        if (StaticDataManager.Instance.playerstatusdata.n_CurrentMP >=
           WeaponData[n_CurrentWeaponType].n_JumpAttackRequireMana)
        {
            PlayerBase.Instance._Status.ReduceCurrentMP(WeaponData[n_CurrentWeaponType].n_JumpAttackRequireMana);



            PlayerBase.Instance._Mover.BlockDashing();
            PlayerBase.Instance._Mover.BlockJumping();
            PlayerBase.Instance._Mover.BlockDownJump();
            PlayerBase.Instance._Mover.BlockDoubleJump();
            PlayerBase.Instance._Mover.BlockFlip();
            PlayerBase.Instance._Mover.BlockWallHold();
            PlayerBase.Instance._Mover.BlockChangePlayerType();

            PlayerBase.Instance._Mover.b_isJumping = false;
            PlayerBase.Instance._Mover.b_isDoubleJumping = false;
            PlayerBase.Instance._Mover.b_IsReservedJump = false;
            PlayerBase.Instance._Mover.b_isWallJumping = false;

            PlayerBase.Instance._Status.BlockChangeWeapon();
            BlockLandAttack();
            BlockJumpAttack();



            if (!b_Blocked_JumpAttackMove)
            {
                StartJumpAttackMove();

            }
            b_isJumpAttacking = true;
            PlayerBase.Instance._Effector.PlayAnimation();

            // Setting the reservation starts its expiry count in JumpAttackReservedTimer. Zeroing
            // the cooldown timer restarts the cooldown, and b_JumpAttackCoolTimeOn drops to false
            // on the next JumpAttackCoolTimer call.
            b_JumpAttackReserved = true;
            f_JumpAttackCoolTimer = 0;


            if (_CoroutineJumpAttack != null)
            {
                StopCoroutine(_CoroutineJumpAttack);
            }

            if (WeaponData[n_CurrentWeaponType].sfx_JumpAttack.f_Delay > 0)
            {
                PlayAttackSound(WeaponData[n_CurrentWeaponType].sfx_JumpAttack.str_FmodSFX_Loc, WeaponData[n_CurrentWeaponType].sfx_JumpAttack.f_Delay);
            }
            else
            {
                PlayAttackSound(WeaponData[n_CurrentWeaponType].sfx_JumpAttack.str_FmodSFX_Loc);
            }





            _CoroutineJumpAttack = StartCoroutine(CoroutineJumpAttack());
        }
    }

    /// <summary>
    /// Releases the air attack blocks. In either roll branch, rolling, NPC talk and the jump and
    /// fall states are reset only when landed; airborne, they wait.
    /// </summary>
    public void StopJumpAttack()
    {
        UnBlockLandAttack();
        UnBlockJumpAttack();
        PlayerBase.Instance._Mover.UnBlockWallHold();
        PlayerBase.Instance._Mover.UnBlockDownJump();

        if(!PlayerBase.Instance._Mover.b_isRolling)
        {
            PlayerBase.Instance._Mover.UnBlockFlip();
        }

        

        if(!PlayerBase.Instance._Mover.b_RollingReserved && !PlayerBase.Instance._Mover.b_Blocked_Rolling)
        {
            if (PlayerBase.Instance._Mover.b_isLanded)
            {
                PlayerBase.Instance._Mover.UnBlockRolling();
                PlayerBase.Instance._Mover.UnBlockNPCTalk();

                PlayerBase.Instance._Mover.b_isJumpHighest = false;
                PlayerBase.Instance._Mover.b_isFalling = false;
            }
            else
            {
               // 땅에 닿아 있지 않으면 정지하지 않음
            }
        }
       else
        {
            if(PlayerBase.Instance._Mover.b_isLanded)
            {
                PlayerBase.Instance._Mover.UnBlockRolling();
                PlayerBase.Instance._Mover.UnBlockNPCTalk();

                PlayerBase.Instance._Mover.b_isJumpHighest = false;
                PlayerBase.Instance._Mover.b_isFalling = false;
            }

            //공중에 뜬 상태에서 구르기 예약시, 언블럭만 해줌

        }

        PlayerBase.Instance._Status.UnBlockChangeWeapon();

        PlayerBase.Instance._Mover.UnBlockChangePlayerType();


        // Only the reference is dropped; the pooled hitbox object itself is not deactivated here.
        if (JumpAttackObj != null)
        {
            JumpAttackObj = null;
        }
        b_isJumpAttacking = false;

        PlayerBase.Instance._Effector.PlayAnimation();

        b_JumpAttackReserved = false;

        if (_CoroutineJumpAttack != null)
        {
            StopCoroutine(_CoroutineJumpAttack);
        }
    }

    public void BlockJumpAttack()
    {
        b_Blocked_JumpAttack = true;
    }

    public void UnBlockJumpAttack()
    {
        b_Blocked_JumpAttack = false;
    }
    #endregion

    #region 액티브 스킬
    Coroutine _CoroutineActiveSkill;

    /// <summary>
    /// Same two-wait timeline as a ground step, with per-weapon skill timings. After stopping, it
    /// runs a reserved jump if jumping is allowed.
    /// </summary>
    IEnumerator CoroutineActiveSkill()
    {



        //슬로우 공격 시 초기 딜레이 없이 바로 발사

        if (WeaponData[n_CurrentWeaponType].
            str_ActiveSkillAnimName
            == "Idle")
        {
            BasicActiveSkill();
        }

        float timer = 0;


        while (CustomMath.AisBiggerThanB(WeaponData[n_CurrentWeaponType].
            f_ActiveSkillMove_FrontBeforeDelayTime, timer))
        {




            timer += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }


        //공격 시각적인 모션과 동시에 공격 실행.
        if (!b_Blocked_AttackMove)
        {
            StartActiveSkillMove();

        }


        float timer2 = 0;




        while (CustomMath.AisBiggerThanB(WeaponData[n_CurrentWeaponType].
            f_ActiveSkillEndTime - WeaponData[n_CurrentWeaponType].
            f_ActiveSkillMove_FrontBeforeDelayTime, timer2))
        {



            timer2 += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }



        StopActiveSkill();

        if (PlayerBase.Instance._Mover.b_JumpReserved && !PlayerBase.Instance._Mover.b_Blocked_Jump)
        {

            PlayerBase.Instance._Mover.f_JumpStartPos = PlayerBase.Instance._Mover.FootPos.transform.position.y;


            PlayerBase.Instance._Mover.Jump();
        }



        yield break;
    }

    /// <summary>
    /// Runs only while the status UI flag is on and the player type is not Aide. Cooldown is not
    /// checked here; only mana gates the skill.
    /// </summary>
    public void ActiveSkill()
    {
        if (PlayerBase.Instance._Status.b_isStatusUIOn && PlayerBase.Instance._Mover.playertype != PlayerMover.PlayerType.Aide)
        {






            if (StaticDataManager.Instance.playerstatusdata.n_CurrentMP >=
            WeaponData[n_CurrentWeaponType].n_RequireMana)

            {
                PlayerBase.Instance._Status.ReduceCurrentMP(WeaponData[n_CurrentWeaponType].n_RequireMana);

                n_CurrentLandAttackForOperate = n_LandAttackCounter;

                PlayerBase.Instance._Mover.BlockMoving();
                PlayerBase.Instance._Mover.StopMoving();

                PlayerBase.Instance._Mover.BlockJumping();
                PlayerBase.Instance._Mover.BlockDoubleJump();
                PlayerBase.Instance._Mover.BlockDownJump();
                PlayerBase.Instance._Mover.BlockDashing();
                PlayerBase.Instance._Mover.BlockRolling();


                PlayerBase.Instance._Mover.BlockFall();
                PlayerBase.Instance._Mover.BlockCarryObject();

                PlayerBase.Instance._Status.BlockChangeWeapon();
                PlayerBase.Instance._Mover.BlockChangePlayerType();


                BlockLandAttack();
                BlockJumpAttack();
                BlockActiveSkill();



                b_isActiveSkilling = true;
                PlayerBase.Instance._Effector.PlayAnimation();


                if (_CoroutineActiveSkill != null)
                {
                    StopCoroutine(_CoroutineActiveSkill);
                }

                if (WeaponData[n_CurrentWeaponType].sfx_ActiveSkill.f_Delay > 0)
                {
                    PlayAttackSound(WeaponData[n_CurrentWeaponType].sfx_ActiveSkill.str_FmodSFX_Loc, WeaponData[n_CurrentWeaponType].sfx_ActiveSkill.f_Delay);
                }
                else
                {
                    PlayAttackSound(WeaponData[n_CurrentWeaponType].sfx_ActiveSkill.str_FmodSFX_Loc);
                }



                _CoroutineActiveSkill = StartCoroutine(CoroutineActiveSkill());

            }
            else
            {
                //마나가 모자라면 액티브 스킬을 할 수 없음.
            }

        }
        else
        {

        }







    }

    /// <summary>
    /// Releases every skill block and clears the skill reservation. It ends with EndComboAttack, so
    /// the ground combo restarts at step 0 after a skill.
    /// </summary>
    public void StopActiveSkill()
    {
        PlayerBase.Instance._Mover.UnBlockMoving();

        PlayerBase.Instance._Mover.UnBlockDownJump();
        PlayerBase.Instance._Mover.UnBlockJumping();
        PlayerBase.Instance._Mover.UnBlockDoubleJump();
        PlayerBase.Instance._Mover.UnBlockDashing();
        PlayerBase.Instance._Mover.UnBlockRolling();
        PlayerBase.Instance._Mover.UnBlockFall();
        PlayerBase.Instance._Mover.UnBlockCarryObject();

        PlayerBase.Instance._Status.UnBlockChangeWeapon();
        PlayerBase.Instance._Mover.UnBlockChangePlayerType();



        if (_CoroutineActiveSkill != null)
        {
            StopCoroutine(_CoroutineActiveSkill);
        }



        UnBlockLandAttack();
        UnBlockJumpAttack();
        UnBlockActiveSkill();


        b_isActiveSkilling = false;
        PlayerBase.Instance._Effector.PlayAnimation();
        InitActiveSkillReservedTime();

        PlayerBase.Instance.b_Keypressed_ActiveSkill = false;



        EndComboAttack();


    }

    public void BlockActiveSkill()
    {
        b_Blocked_ActiveSkill = true;
    }

    public void UnBlockActiveSkill()
    {
        b_Blocked_ActiveSkill = false;
    }




    #endregion

    #region 카메라 쉐이킹 설정
    /// <summary>
    /// Each setter only replaces preset slot 0; the last one called decides the next shake's data.
    /// </summary>
    public void SetCamShake_Attack()
    {
        ProCamera2DShake.Instance.ShakePresets[0] = WeaponData[n_CurrentWeaponType].
           LandAttackData[n_CurrentLandAttackForOperate].
           ShakeData;
    }

    public void SetCamShake_JumpAttack()
    {
        ProCamera2DShake.Instance.ShakePresets[0] = WeaponData[n_CurrentWeaponType].shakedata_Jump;
    }

    public void SetCamShake_Skill()
    {
        ProCamera2DShake.Instance.ShakePresets[0] = WeaponData[n_CurrentWeaponType].shakedata_Skill;
    }
    #endregion



    # region 우산 전용 - 우산 비 막기
    /// <summary>
    /// Toggles on the player type. Ending always sets the type back to Lilly, whatever it was
    /// before the umbrella.
    /// </summary>
    public void SwitchUmbrella_Rain()

    {
        if (PlayerBase.Instance._Mover.playertype == PlayerMover.PlayerType.Lilly_Umbrella)
        {
            EndUmbrella_Rain();
        }
        else
        {
            StartUmbrella_Rain();
        }
    }


    public void StartUmbrella_Rain()
    {
        //1. 릴리 타입을 우산으로 변경
        PlayerBase.Instance._Mover.playertype = PlayerMover.PlayerType.Lilly_Umbrella;

        //2. 우산으로 못하는 행동 못하게 블럭        
        PlayerBase.Instance._Status.BlockChangeWeapon();

        //3. 우산 활성화
        PlayerBase.Instance._Mover.go_UmbrellaBlocker.SetActive(true);

        //4. 마스크 켜주기
        PlayerBase.Instance._Effector.OnOffUmbrellaMask(true);



    }



    public void EndUmbrella_Rain()
    {
        //1. 릴리 타입을 원래대로 변경
        PlayerBase.Instance._Mover.playertype = PlayerMover.PlayerType.Lilly;

        //2. 우산으로 못하는 행동 블럭 해제        
        PlayerBase.Instance._Status.UnBlockChangeWeapon();

        //3. 우산 비활성화
        PlayerBase.Instance._Mover.go_UmbrellaBlocker.SetActive(false);

        //4. 마스크 끄기
        PlayerBase.Instance._Effector.OnOffUmbrellaMask(false);
    }
    #endregion

    # region 우산 전용 - 낙하산
    public void SwitchUmbrella_Glide()

    {
        if (PlayerBase.Instance._Mover.b_isUmbrellaGliding)
        {
            EndUmbrella_Glide();
        }
        else
        {
            StartUmbrella_Glide();
        }
    }


    /// <summary>
    /// Records this object's Y as the fall start, so fall distance is measured from where gliding
    /// began.
    /// </summary>
    public void StartUmbrella_Glide()
    {
        //1. 낙하산 모션 작동 플래그 키기
        PlayerBase.Instance._Mover.b_isUmbrellaGliding = true;

        //2. 배경 이펙트에서 낙하산 펼치기 이펙트 나오게 하기
        PlayerBase.Instance._Effector.PlayAnimation();
        //3. 릴리 몇 미터 아래에 있는지 체크하는 플래그.
        PlayerBase.Instance._Mover.f_FallStartPos = transform.position.y;

        //4. 우산으로 못하는 행동 못하게 블럭        
        PlayerBase.Instance._Status.BlockChangeWeapon();

        //5. 마스크 켜주기
        PlayerBase.Instance._Effector.OnOffUmbrellaMask(true);

    }



    public void EndUmbrella_Glide()
    {
        //1. 낙하산 모션 작동 플래그 끄기
        PlayerBase.Instance._Mover.b_isUmbrellaGliding = false;

        //2. 배경 이펙트에서 낙하산 펼치기 이펙트 감추기
        PlayerBase.Instance._Effector.PlayAnimation();


        //3. 우산으로 못하는 행동 블럭 해제        
        PlayerBase.Instance._Status.UnBlockChangeWeapon();


        //4. 마스크 끄기
        PlayerBase.Instance._Effector.OnOffUmbrellaMask(false);
    }
    #endregion



    # region 맥스 전용 - 차지 어택
    #region 차지 공격 발동

    public Coroutine _ChargeAttackCoroutine;


    /// <summary>
    /// Attack phase for f_ChargeAttackTime, then the end-delay flag for the chosen variant, then
    /// f_ChargeAttackEndDelay. With 0.4 and 0.3, the charge attack is released at 0.7.
    /// </summary>
    public IEnumerator CoroutineChargeAttack()
    {



        float timer = 0;


        while (CustomMath.AisBiggerThanB(f_ChargeAttackTime, timer))
        {




            timer += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }




        //Attack끝났다.

        if (b_isChargeDownAttacking)
        {
            b_isChargeDownAttackEndDelay = true;
            PlayerBase.Instance._Effector.PlayAnimation();
        }
        else
        {
            b_isChargeAttackEndDelay = true;
            PlayerBase.Instance._Effector.PlayAnimation();
        }




        float timer2 = 0;

        //Attack후 딜레이 (ex. 뜸들이고 옆으로 이동)
        while (CustomMath.AisBiggerThanB(f_ChargeAttackEndDelay, timer2))
        {




            timer2 += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }


        StopChargeAttacking();
        PlayerBase.Instance._Mover.StopMoving();


        yield break;
    }


    /// <summary>
    /// Skips the attack phase and always uses the down variant's end-delay flag before stopping.
    /// </summary>
    public IEnumerator CoroutineEndChargeAttack()
    {



        b_isChargeDownAttackEndDelay = true;

        PlayerBase.Instance._Effector.PlayAnimation();


        float timer2 = 0;

        //Attack후 딜레이 (ex. 뜸들이고 옆으로 이동)
        while (CustomMath.AisBiggerThanB(f_ChargeAttackEndDelay, timer2))
        {




            timer2 += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }


        StopChargeAttacking();
        PlayerBase.Instance._Mover.StopMoving();


        yield break;
    }


    /// <summary>
    /// Only the Aide type can start it, and it costs no mana. The down variant needs both its
    /// status flag and the down key; otherwise the side variant runs with the active skill move.
    /// </summary>
    public void ChargeAttack()
    {
        if (PlayerBase.Instance._Mover.playertype == PlayerMover.PlayerType.Aide)
        {
            PlayerBase.Instance._Mover.BlockMoving();
            PlayerBase.Instance._Mover.BlockJumping();
            PlayerBase.Instance._Mover.BlockDoubleJump();
            PlayerBase.Instance._Mover.BlockDashing();
            PlayerBase.Instance._Mover.BlockRolling();
            BlockChargeAttacking();
            PlayerBase.Instance._Mover.BlockNPCTalk();
            PlayerBase.Instance._Mover.BlockChangePlayerType();
            PlayerBase.Instance._Mover.StopIdle();



            if (PlayerBase.Instance._Status.b_SpeDownChargeAttack && (PlayerBase.Instance.b_Keypressed_DownArrow))
            {

                b_isChargeDownAttacking = true;

                PlayerBase.Instance._Effector.PlayAnimation();
            }
            else
            {
                b_isChargeAttacking = true;

                PlayerBase.Instance._Effector.PlayAnimation();


                StartActiveSkillMove();
            }


            Init_ChargeTime_ChargeAttack();

            // Assigning the constraints replaces every flag, so this also clears any position
            // freeze set before.
            PlayerBase.Instance._Mover._Rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;

            if (_ChargeAttackCoroutine != null)
            {
                StopCoroutine(_ChargeAttackCoroutine);
            }

            _ChargeAttackCoroutine = StartCoroutine(CoroutineChargeAttack());

            //사운드
            if (PlayerBase.Instance._Effector.Effdata_AideOnly[9].sfxdata[(int)PlayerBase.Instance._Mover.playertype].f_Delay > 0)
            {
                PlayAttackSound(PlayerBase.Instance._Effector.Effdata_AideOnly[9].sfxdata[(int)PlayerBase.Instance._Mover.playertype].str_FmodSFX_Loc, PlayerBase.Instance._Effector.Effdata_AideOnly[9].sfxdata[(int)PlayerBase.Instance._Mover.playertype].f_Delay);
            }
            else
            {
                PlayAttackSound(PlayerBase.Instance._Effector.Effdata_AideOnly[9].sfxdata[(int)PlayerBase.Instance._Mover.playertype].str_FmodSFX_Loc);
            }



        }

    }


    /// <summary>
    /// Does anything only when a handle is stored. It also stops the skill move, then nulls the
    /// handle so a second call is a no-op.
    /// </summary>
    public void StopCoroutine_ChargeAttack()
    {
        if (_ChargeAttackCoroutine != null)
        {
            StopActiveSkillMove();
            StopCoroutine(_ChargeAttackCoroutine);
            _ChargeAttackCoroutine = null;
        }

    }



    /// <summary>
    /// Overwrites the handle without stopping a coroutine already held there;
    /// StopCoroutine_ChargeAttack is what stops one.
    /// </summary>
    public void StartCoroutine_ChargeAttack_End()
    {
        _ChargeAttackCoroutine = StartCoroutine(CoroutineEndChargeAttack());


    }



    /// <summary>
    /// Sets vertical speed to f_ChargeAttackMoveSpeed, the same value that is used as ground speed
    /// while charging, and keeps X.
    /// </summary>
    public void ChargeAttackPlayerUp()
    {

        PlayerBase.Instance._Mover._Velocity = new Vector2(PlayerBase.Instance._Mover._Velocity.x, f_ChargeAttackMoveSpeed);


    }




    /// <summary>
    /// Does nothing unless the type is Aide; for any other type all charge flags and blocks stay as
    /// they are.
    /// </summary>
    public void StopChargeAttacking()
    {

        if (PlayerBase.Instance._Mover.playertype == PlayerMover.PlayerType.Aide)
        {
            PlayerBase.Instance._Mover.UnBlockMoving();
            PlayerBase.Instance._Mover.UnBlockDashing();
            PlayerBase.Instance._Mover.UnBlockNPCTalk();
            PlayerBase.Instance._Mover.UnBlockChangePlayerType();


            PlayerBase.Instance._Mover.UnBlockJumping();
            PlayerBase.Instance._Mover.UnBlockDoubleJump();
            PlayerBase.Instance._Mover.UnBlockRolling();

            UnBlockChargeAttacking();
            UnBlockLandAttack();
            UnBlockJumpAttack();
            UnBlockActiveSkill();

            if (!PlayerBase.Instance._Mover.b_isLanded)
            {
                PlayerBase.Instance._Mover.Fall();
            }


            b_isChargeAttackCharging = false;
            b_isChargeDownAttacking = false;
            b_isChargeDownAttackEndDelay = false;
            b_isChargeAttacking = false;
            b_isChargeAttackEndDelay = false;



            PlayerBase.Instance._Effector.PlayAnimation();
            // Restores the mover speed from the player type's status entry, undoing the charge
            // speed.
            PlayerBase.Instance._Mover.f_MovingSpeed = PlayerBase.Instance._Mover.playerstatus[(int)PlayerBase.Instance._Mover.playertype].f_MovingSpeed;

            PlayerBase.Instance._Mover._Rigidbody.constraints = RigidbodyConstraints2D.FreezeRotation;

        }
    }



    public void BlockChargeAttacking()
    {
        b_Blocked_ChargeAttack = true;
    }

    public void UnBlockChargeAttacking()
    {
        b_Blocked_ChargeAttack = false;
    }

    #endregion

    #region 차징 시간계산

    /// <summary>
    /// Each call adds one Time.deltaTime, so it must be called once per frame while held for the
    /// timer to track seconds. It also keeps the charge blocks and the slow speed applied.
    /// </summary>
    public void ChargeTimer_ChargeAttack()
    {
        if (PlayerBase.Instance._Mover.playertype == PlayerMover.PlayerType.Aide)
        {
            PlayerBase.Instance._Mover.StopWallFall();

            PlayerBase.Instance._Mover.BlockRolling();

            PlayerBase.Instance._Mover.BlockJumping();
            PlayerBase.Instance._Mover.BlockDoubleJump();
            PlayerBase.Instance._Mover.BlockNPCTalk();
            PlayerBase.Instance._Mover.BlockChangePlayerType();
            BlockLandAttack();
            BlockJumpAttack();
            BlockActiveSkill();


            b_isChargeAttackCharging = true;

            PlayerBase.Instance._Effector.PlayAnimation();

            PlayerBase.Instance._Mover.f_MovingSpeed = f_ChargeAttackMoveSpeed;

            f_ChargeAttackChargetimer += Time.deltaTime;



        }



    }



    /// <summary>
    /// If the charge finished, the blocks and slow speed are kept for the attack that follows, and
    /// StopChargeAttacking releases them. Otherwise they are released here and the timer is reset.
    /// </summary>
    public void EndChargeTimer_ChargeAttack()
    {

        b_isChargeAttackCharging = false;

        PlayerBase.Instance._Effector.PlayAnimation();

        if (b_ChargeAttackChargeFinished)
        {

        }
        else

        {
            PlayerBase.Instance._Mover.UnBlockRolling();
            PlayerBase.Instance._Mover.UnBlockJumping();
            PlayerBase.Instance._Mover.UnBlockDoubleJump();
            PlayerBase.Instance._Mover.UnBlockNPCTalk();
            PlayerBase.Instance._Mover.UnBlockChangePlayerType();

            Init_ChargeTime_ChargeAttack();


            PlayerBase.Instance._Mover.f_MovingSpeed = PlayerBase.Instance._Mover.playerstatus[(int)PlayerBase.Instance._Mover.playertype].f_MovingSpeed;

        }

    }

    /// <summary>
    /// Threshold is the charge time minus the reduction when b_SpeShortenChargeAttack converts to
    /// 1: 1.5 − 0.5 = 1.0. The flag stays set until Init_ChargeTime_ChargeAttack clears it.
    /// </summary>
    void ChargeTimeChecker_ChargeAttack()
    {
        if (CustomMath.AisBiggerThanB(f_ChargeAttackChargetimer, f_ChargeAttackChargetime
            - System.Convert.ToInt32(PlayerBase.Instance._Status.b_SpeShortenChargeAttack) * f_SpeChargeAttackChargeTimeReduce))
        {
            b_ChargeAttackChargeFinished = true;
            PlayerBase.Instance._Effector.PlayAnimation();
        }

    }

    /// <summary>
    /// Clears the finished flag and the timer, and refreshes the animation so a finished-charge
    /// pose goes away.
    /// </summary>
    public void Init_ChargeTime_ChargeAttack()
    {
        b_ChargeAttackChargeFinished = false;

        PlayerBase.Instance._Effector.PlayAnimation();

        f_ChargeAttackChargetimer = 0;

    }
    #endregion
    #endregion


    /////////////////////////////////////////////////////////////////////

    #region 쿨쿨타임 시간 세는 메소드

    public void Attacker_CoolTimer()
    {
        // One call advances both cooldowns and checks charge completion by one frame; calling it
        // more than once per frame speeds them up.
        JumpAttackCoolTimer();
        ActiveSkillCoolTimer();


        ChargeTimeChecker_ChargeAttack();


    }

    /// <summary>
    /// 공격 예약 시스템을 유지하는 쿨쿨타임
    /// </summary>
    public void Attacker_ReservedOperate()
    {

        LandAttackReservedTimer();


        // Jump and skill reservations expire here; a ground step reservation has no expiry in this
        // method.
        JumpAttackReservedTimer();

        ActiveSkillReservedTimer();

    }




    /// <summary>
    /// With a cooldown of 1.0, the timer grows while not ready and the ready flag turns on once
    /// AisBiggerThanB(timer, 1.0) holds. After that the timer stops growing until JumpAttack zeroes
    /// it.
    /// </summary>
    protected void JumpAttackCoolTimer()
    {
        if (!b_JumpAttackCoolTimeOn)
        {
            f_JumpAttackCoolTimer += Time.deltaTime;
        }

        if (CustomMath.AisBiggerThanB(f_JumpAttackCoolTimer,
            WeaponData[n_CurrentWeaponType].f_JumpAttackCoolTime))
        {

            b_JumpAttackCoolTimeOn = true; //끝남

        }
        else
        {
            b_JumpAttackCoolTimeOn = false;   //안끝남
        }
    }

    /// <summary>
    /// Makes the air attack ready at once by jumping the timer to the full cooldown.
    /// </summary>
    public void SetCoolTime_JumpAttack()
    {
        f_JumpAttackCoolTimer = WeaponData[n_CurrentWeaponType].f_JumpAttackCoolTime;
        b_JumpAttackCoolTimeOn = true;
    }
    protected void ActiveSkillCoolTimer()
    {
        if (!b_ActiveSkillCoolTimeOn)
        {
            f_ActiveSkillCoolTimer += Time.deltaTime;
        }

        if (CustomMath.AisBiggerThanB(f_ActiveSkillCoolTimer,
            WeaponData[n_CurrentWeaponType].f_ActiveSkillCoolTime))
        {

            b_ActiveSkillCoolTimeOn = true; //끝남

        }
        else
        {
            b_ActiveSkillCoolTimeOn = false;   //안끝남
        }
    }

    /// <summary>
    /// Makes the skill ready at once by jumping the timer to the full cooldown.
    /// </summary>
    public void SetCoolTime_ActiveSkill()
    {
        f_ActiveSkillCoolTimer = WeaponData[n_CurrentWeaponType].f_ActiveSkillCoolTime;
        b_ActiveSkillCoolTimeOn = true;
    }
    #endregion

    #region 공격 예약 쿨타임

    protected void LandAttackReservedTimer()
    {

    }

    public void InitLandAttackReservedTime()
    {
        b_LandAttackReserved = false;

    }


    /// <summary>
    /// With a reserve time of 0.3, a reservation lives about 0.3 seconds of scaled time, then the
    /// timer and flag both reset.
    /// </summary>
    protected void JumpAttackReservedTimer()
    {
        if (b_JumpAttackReserved == true)
        {
            f_JumpAttackReservedTimer += Time.deltaTime;

            if (CustomMath.AisBiggerThanB(f_JumpAttackReservedTimer,
            WeaponData[n_CurrentWeaponType].f_JumpAttackReservedTime))
            {
                InitJumpAttackReservedTime();
            }
        }
    }

    public void InitJumpAttackReservedTime()
    {
        f_JumpAttackReservedTimer = 0;
        b_JumpAttackReserved = false;
    }



    /// <summary>
    /// Same expiry pattern as the jump reservation, using the weapon's f_ActiveSkillReservedTime.
    /// </summary>
    protected void ActiveSkillReservedTimer()
    {
        if (b_ActiveSkillReserved == true)
        {
            f_ActiveSkillReservedTimer += Time.deltaTime;



            if (CustomMath.AisBiggerThanB(f_ActiveSkillReservedTimer,
            WeaponData[n_CurrentWeaponType].f_ActiveSkillReservedTime))
            {
                InitActiveSkillReservedTime();
            }

        }
    }

    public void InitActiveSkillReservedTime()
    {
        f_ActiveSkillReservedTimer = 0;
        b_ActiveSkillReserved = false;
    }
    #endregion



    //////////////////////////////////////////////////////////////////////
    #region 사운드
    // 임포트 패스 할 스트링 하나 프라이빗으로 만들어두기

    void PlayAttackSound(string str_SFXLoc)
    {
        PlayerBase.Instance._Effector.PlayAudio(str_SFXLoc);
    }


    /// <summary>
    /// Invoke finds _soundDelay by its string name, so renaming that method stops delayed sounds
    /// without a compile error.
    /// </summary>
    void PlayAttackSound(string str_SFXLoc, float _Delay)
    {
        tmpLoc = str_SFXLoc;
        Invoke("_soundDelay", _Delay);
    }

    void _soundDelay()
    {
        PlayerBase.Instance._Effector.PlayAudio(tmpLoc);

        tmpLoc = null;
    }
    #endregion





    //๋ฉ์ถ ์ ์๋ ๊ฑฐ

    public void SetStopInterFace()
    {
        // "๋ฉ์ถ ์ ์์ ๊ฒ์๋ค~ ๊ทธ๊ฑฐ ๋์๊ธ" ๋ผ๊ณ  ์๊ธฐํ๋ ์ญํ 
        StopManager.Instance.AddStopInterface(this);

    }

    /// <summary>
    /// stoptime 0 freezes every coroutine timer and Update skips its work. Cooldown, reservation
    /// and charge timers use plain Time.deltaTime and keep running if their methods are called.
    /// </summary>
    public void StopObject()
    {
        isStopUI = true;
        stoptime = 0;
    }

    /// <summary>
    /// Restores the multiplier, so coroutines continue from where their timers stopped.
    /// </summary>
    public void Resume()

    {
        isStopUI = false;
        stoptime = 1;
    }
    //๋ฉ์ถ ์ ์๋ ๊ฑฐ ๋

}

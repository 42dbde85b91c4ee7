/*
 * Drives one 2D enemy every frame. It reads ground, wall and player sensors from its MonsterMover,
 * picks a weighted-random pattern from the ActionData whose detection area holds the player, and
 * runs attack patterns through a ready, acting and ending timer cycle on MonsterAttacker;
 * otherwise it steers basic movement. Update keeps a fixed order: sensing, player detection,
 * movement, flip lock, attack scheduling, HP and condition checks, then blocker layers and the
 * death check. Damaged overloads lower HP and, unless blocked or super-armored, pause play, tween
 * the body away and end the running pattern. Death drops loot, notifies singletons and the
 * summoner, then pools or deactivates the object, and OnEnable resets it on reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Unity adds these four components alongside this script, so their lazy getters find one; the
/// summon and sight modules are not required, so their getters may return null, and Dead checks the
/// sight module before using it.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(MonsterMover))]
[RequireComponent(typeof(MonsterAttacker))]
[RequireComponent(typeof(MonsterEffector))]
public class MonsterBase : MonoBehaviour
{
    //컴포넌트들===================================================================
    private Rigidbody2D mRigidbody;
    /// <summary>
    /// Each getter runs GetComponent once and caches the result; the lookup runs again whenever the
    /// cached field is null.
    /// </summary>
    public Rigidbody2D _RigidBody { get { if(mRigidbody==null){mRigidbody=GetComponent<Rigidbody2D>();} return mRigidbody; } }
    //몬스터 이동
    private MonsterMover mMover;
    public MonsterMover _Mover { get { if (mMover == null) { mMover = GetComponent<MonsterMover>(); } return mMover; } }
    //몬스터 공격
    public MonsterAttacker mAttacker;
    /// <summary>
    /// mAttacker is public, so a component assigned in the inspector is used instead of the
    /// GetComponent lookup.
    /// </summary>
    public MonsterAttacker _Attacker { get { if (mAttacker == null) { mAttacker = GetComponent<MonsterAttacker>(); } return mAttacker; } }
    //이펙터
    private MonsterEffector mEffector;
    public MonsterEffector _Effector { get { if(mEffector==null){mEffector = GetComponent<MonsterEffector>(); }return mEffector; } }
    //소환 모듈
    private MonsterModule_Summon mModuleSummon;
    public MonsterModule_Summon _module_summon { get { if (mModuleSummon == null) { mModuleSummon = GetComponent<MonsterModule_Summon>(); } return mModuleSummon; } }
    //시야 모듈
    private MonsterModule_Sight mModuleSight;
    public MonsterModule_Sight _module_sight { get { if (mModuleSight == null) { mModuleSight = GetComponent<MonsterModule_Sight>(); } return mModuleSight; } }
    //============================================================================
    //컬라이더====================================================================
    [Header("컬라이더")]
    public CapsuleCollider2D PhysicsCol; //바닥, 몹과 충돌되는 콜라이더
    /// <summary>
    /// InitMonster makes this hurt collider a trigger and PhysicsCol solid; Dead turns PhysicsCol
    /// into a trigger so the corpse stops colliding.
    /// </summary>
    public Collider2D DamagedCol; //몸에 때릴 수 있는지 판단하는 콜라이더
    //============================================================================

    //스테이터스 관련==============================================================
    [Header("스테이터스")]
    public bool b_isBossMonster;
    /// <summary>
    /// n_CurHP is reset to n_MaxHP on every enable, and StatusOperation divides the two to get the
    /// HP ratio.
    /// </summary>
    public int n_MaxHP;
    public int n_CurHP;
    /// <summary>
    /// MP given to the player on death, and the mana particle amount a boss shows on each hit.
    /// </summary>
    public int n_MPRecovery;
    public int n_EXP;
    public BlockerType BasicBlockerType;
    /// <summary>
    /// Passed to MonsterSpawner on death so that spawn slot is marked as unable to spawn.
    /// </summary>
    public int MySpawnID;
    /// <summary>
    /// Set on summoned monsters: they drop no loot, and their death lowers this summoner's monster
    /// count if it is still active.
    /// </summary>
    public MonsterBase WhoSummonedMe;


    //행동가능 판단===============================================================
    [Header("행동 불가능")]
    public bool b_Blocked_Move;
    /// <summary>
    /// Recomputed from attacker and mover by FlipChecker on every playing frame, so values written
    /// by BlockAll or knockback last only while b_isPlaying is false.
    /// </summary>
    public bool b_Blocked_Flip;
    /// <summary>
    /// Stops hits from starting a knockback and stops MoveOperation from switching to Damaged; the
    /// damage itself still applies.
    /// </summary>
    public bool b_Blocked_DamagedKnockBack;
    /// <summary>
    /// Set by timed move patterns and BlockAll; while set, no new pattern is rolled and Fsm does
    /// not advance, so its timers pause.
    /// </summary>
    public bool b_Blocked_Attack;

    //상태 판단=====================================================================
    [Header("상태")]
    public bool b_isPlaying;
    /// <summary>
    /// Set by Dead; it stops the whole Update body and makes every Damaged overload ignore hits
    /// until InitMonster clears it.
    /// </summary>
    public bool b_isDead;
    public bool b_isLanded; //내 발밑에 땅이 있는가
    /// <summary>
    /// Both cliff flags are written by GroundCheck. The movement flag makes ground monsters turn at
    /// edges and stops attack process movement; when both flags are set, the knockback slide is
    /// skipped.
    /// </summary>
    public bool b_isOnCliff_forMoving; //평상시에 낭떨어지에 있냐
    public bool b_isOnCliff_forKnockBack; //넉백되었을 때 낭떨어지에 있냐
    public bool b_isOnWall;
    /// <summary>
    /// True while the body was made Static because the player blocked forward movement;
    /// PlayerOnFrontCheck uses it to notify the mover when the player leaves.
    /// </summary>
    public bool b_isOnPlayer;
    /// <summary>
    /// When set, InvincibleCheck leaves the physics collider's layer unchanged.
    /// </summary>
    public bool b_isPassMonster;
    public bool b_isInvincible_Defend; //방어무적(적이 때리면 히트 뜨고 무시됨)
    public bool b_isInvincible_Evade; //회피무적(적이 때리면 히트 안뜨고 통과됨)
    //현재 행동의 상태
    //Idle : 0, Moving : 1, AttackReady : 2, Attacking : 3, AttackEnd : 4, FindDelaying : 5, Damaged : 6, Dead : 7, Special : 8
    public enum E_Action { e_Idle, e_Moving, e_AttackReady, e_Attacking, e_AttackEnd, e_FindDelaying, e_Damaged, e_Dead, e_Special, e_None};
    [Header("현재 행동")]
    public E_Action e_CurrentAction;
    /// <summary>
    /// When b_DoBasicMove is false, MoveOperation keeps a monster that is not attacking in Idle.
    /// </summary>
    [Header("시행할 행동")]
    public bool b_DoBasicMove;
    
    //fsm============================================================================
    [Header("FSM")]
    public bool isActionReady; //주기 대기(패턴실행하는 텀)
    public bool isAction; //행동 실행중
    public bool isActionEnd; //행동 끝나는 텀
    /// <summary>
    /// Index into actiondata set by PlayerCheckOperation; 0 is the fallback action.
    /// </summary>
    public int n_CurrentAction; //현재 행동
    public int n_LastAction; //이전 행동
    /// <summary>
    /// Highest area index that saw the player; it keeps its old value on frames when no scanned
    /// area sees the player.
    /// </summary>
    public int n_RealTimeAction; //실시간 행동
    /// <summary>
    /// Index into the current action's patterndata, not the attack or move pattern number that
    /// entry refers to.
    /// </summary>
    public int n_CurrentPattern; //현재 패턴(move또는 attack으로 된)
    public int n_LastPattern; //전 패턴(move또는 attack으로 된)
    public int n_NextPattern; //다음 패턴(move또는 attack으로 된)
    /// <summary>
    /// Copied from the ending attack pattern in Pattern_End and counted toward by
    /// CoroutineEndForceNextPattern.
    /// </summary>
    public float f_NextActionRequestedTime; //다음 행동 강제 당겨지는 시간
    public bool b_LastPatternForced; //행동의 강제당겨짐 여부
    /// <summary>
    /// Fsm phase timers; each returns to 0 when its phase finishes.
    /// </summary>
    private float pattern_start_Timer;
    private float common_pattern_start_Time;
    private float pattern_end_Timer;
    private float common_pattern_end_Time;
    /// <summary>
    /// Per-frame body of the acting phase, pointed at the attacker's PatternAction by
    /// Set_Action_Update.
    /// </summary>
    private delegate void ActionUpdate();
    private ActionUpdate actionUpdate;
    
    [Header("액션모음")]
    public ActionData[] actiondata; //actiondata를 저장해둘 배열
    /// <summary>
    /// SetAllForceFinder uses only this array's length, to decide how many ActionData areas it
    /// switches.
    /// </summary>
    public int[] n_forceAction;

    //몬스터 액션 한 묶음===
    [System.Serializable]
    public struct ActionData
    {
        /// <summary>
        /// This area's b_isPlayerOn drives action choice; an action is turned on or off by
        /// activating or deactivating this area's GameObject.
        /// </summary>
        [Tooltip("탐색 범위")]
        public PlayerFinder col_FindPlayerArea; //실제 Collider

        [Header("한번만 실행")]
        public bool b_UseOnce; //true면 최초에 한번만 발동
        public bool b_UseOnce_Used; //한번만 사용 됐음

        [Header("HP기반 조건")]
        public bool b_UseEnablebyHP; //true면 HP의 조건으로 활성화 됨(물질계열 몹 등)
        public E_EnablebyHPType e_enablebyhp;
        /// <summary>
        /// Compared by StatusOperation against current HP divided by max HP, a value from 0 to 1.
        /// </summary>
        [Range(0, 1)]
        public float f_EnableThisHpPercent; //이 체력일 때 true

        /// <summary>
        /// Written every playing frame by StatusOperation when b_UseEnablebyHP is set, and read by
        /// ActionEnableOperation.
        /// </summary>
        public bool b_isEnabledbyHP; //HP에 의해 활성화됨 

        [Header("Summon기반 조건")]
        public bool b_UseEnablebySummon; //true면 컨트롤하는 몬스터의 소환수가 있는지로 조건 활성화 됨(몬스터소환수 등)
        public bool b_isEnabledbySummon; //소환수의 의해 활성화됨 

        [Header("밖에서 다른 조건이 액션을 켜줌")]
        public bool b_UseEnablebyOuter; //true면 다른 조건에 의해 활성화되서 FindArea를 켜줌
        public bool b_isEnabledbyOuter; //다른 조건에 의해 활성화된거 

        [Header("패턴 데이터")]
        public PatternData[] patterndata; //실제 사용될 행동들의 집합
    }
    //패턴 한 칸===
    [System.Serializable]
    public struct PatternData
    {
        /// <summary>
        /// For Attack patterns n_PatternNo indexes _Attacker.monsterattack; for Move patterns it
        /// indexes _Mover.movepattern.
        /// </summary>
        [Tooltip("패턴의 번호")]
        public int n_PatternNo; //패턴 번호
        
        [Tooltip("패턴의 타입 (Attack패턴인지 Move패턴인지")]
        public E_PatternType e_PatternType; //패턴타입
        

        /// <summary>
        /// Weights are summed in list order against a roll of 0 to 99. Entries after the running
        /// total reaches 100 can never be picked, and when the total is below 100 the rest of the
        /// range leaves pattern slot 0.
        /// </summary>
        [Tooltip("패턴이 나올 확률 (총합이 100이 아니여도 문제는 없음")]
        public int n_PatternPercent; //패턴이 나오는 확률, 100이 최대치
        
        [Tooltip("다음패턴강제")]
        public int n_ForcedNextPattern;

    }
    //액션 분류===set
    public enum E_EnablebyHPType { None, MoreThan, CorrectThisHP, LessThan }; //HP에 의한 활성화 종류-
    public enum E_PatternType { Move, Attack }; //패턴 종류
    /// <summary>
    /// The last roll of 0 to 99 made by SetRandomPattern.
    /// </summary>
    public int n_RandtoPattern; //패턴 확률계산

    //Action에 사용될 행동===================================================
    [Header("넉백")]
    //물리력 설정==>
    public BlockerType DamagedBlockerType;
    //넉백 설정==>
    [Tooltip("넉백이 발생하면 무기에 상관없이 이 넉백만 사용함")]
    public bool b_UseCustomKnockBack; //true면 custom의 x,y 넉백만을 사용
    /// <summary>
    /// With b_UseCustomKnockBack set, this vector replaces every push given by fields or callers;
    /// its X is multiplied by the hit direction.
    /// </summary>
    public Vector2 v_CustomKnockBack; //넉백 강제 설정
    /// <summary>
    /// Length of the iTween slide and of the first wait in CoroutineKnockback_Damaged.
    /// </summary>
    public float f_KnockBack_Damaged_ForceTime; //넉백 효과가 얼마나 계속 적용될지
    public bool b_KnockBackDamaged_AddForce; //넉백되면 f_KnockBack_Damaged_Power_X,Y 만큼 강제로 밀어낼지
    public float f_KnockBack_Damaged_EndTime; //넉백이 끝나고 추가 경직시간
    
    /// <summary>
    /// +1 when the hit comes from the left and -1 otherwise; it multiplies the X part of every
    /// push.
    /// </summary>
    public int n_DamagedDirectionSetter; //넉백되는 방향 조정하기(좌우 모양에따라 + -)
    public Coroutine _Coroutineknockback_Damaged; //피격시 활용되는 이동용 코루틴
    public Vector2 DamagedPosition; //몬스터가 데미지를 입은 시점의 플레이어의 위치
    public float f_KnockBack_Damaged_Power_X; //넉백 강도 조정
    public float f_KnockBack_Damaged_Power_Y; //넉백 강도 조정
    /// <summary>
    /// Set by knocking hits and cleared in StopKnockBack_Damage; while set, MoveOperation and
    /// Pattern_End show the Damaged state.
    /// </summary>
    public bool b_isRequestedKnockBack; //넉백이 요청되었는가
    public float f_RequestedKnockBackPower_X; //넉백 강도 조정
    public float f_RequestedKnockBackPower_Y; //넉백 강도 조정
    
    public float f_RequestedKnockBackTime; //넉백이 요청되었을 때 시간

    [Header("죽음")]
    //죽은 몬스터의 패턴 데이터베이스
    public BossDeadSaver bossdeadsaver; //사라지기 전에 다음 액션들을 받아올 손(보스만)
    public bool b_isBossDeadEff; //보스처럼 1초간 카메라 줌 등의 효과를 줄 건지
    public float f_DeadTime; //죽으면 실제 오브젝트 사라지는 시간
    public bool b_isPoolMonster; //풀에서 온 몬스터인지// 팩토리에서 풀로 옮기 전에 이 변수에 체크해두고 풀에 안옮기고 true로 바꿈으로써 처리
    /// <summary>
    /// Matched by index to the entries of dropitem and AdditionalDropItem; a missing or null slot
    /// makes that entry drop at the monster's own position.
    /// </summary>
    public Transform[] tr_DropItemPos; //원래 동전 드랍 위치
    public DropItem[] dropitem;
    public DropItem[] AdditionalDropItem;
    /// <summary>
    /// Hidden on every enable and activated by RemoveThis once the body is removed.
    /// </summary>
    public GameObject[] DeathShooter;

    [Tooltip("몬스터 죽는것과 동시에 progress를 바꾸려면 체크. 아니면 사라질때 progress 변경됨")]
    public bool b_ChangeProgressImmediately;
    public bool b_ChangeProgress;
    public int n_ProgressToChange;

    /// <summary>
    /// n_NPCID and n_NPCProgressToChange are paired by index and must have the same length, or
    /// ChangeProgress changes no NPC.
    /// </summary>
    public bool b_ChangeNPCProgress;
    public int[] n_NPCID;
    public int[] n_NPCProgressToChange;
    //===========================================================================

    //패턴 강제실행 관련===========================================================
    public Coroutine _CoroutineEndForceNextPattern; //다음 패턴을 강제할 코루틴
    //=============================================================================

    //동일 패턴 반복 방지기========================================================
    [Header("length 회 이상 같은 행동 반복 방지")]
    public int[] n_PastPattern; //최근 num번의 행동 기록
    /// <summary>
    /// Next slot to write in the n_PastPattern ring buffer; it wraps back to 0 after the last slot.
    /// </summary>
    public int n_PastPatternCounter; //최근 num번의 행동 카운터
    public bool b_PastPatternsAllSame; //최근 num번의 행동이 하나로 통일되었나?
    //=============================================================================

    //보스체력 보이기
    [Header("보스 HP 보기")]
    public bool b_CanShowBossHP;
    /// <summary>
    /// Shared HP panel; its monster field records the first monster that claimed it.
    /// </summary>
    public ShowBossHP ShowBossHP;
    public float f_ShowBossHPTime;
    public bool b_isSkillDamaged;

    /// <summary>
    /// Area index opened by ForceNextPattern and closed again by its coroutine.
    /// </summary>
    private int _ForceActionfinderno; //강제 행동 한 묶음 번호

    /// <summary>
    /// Restore and Dead compare against these tags; Dead switches to untag, and BossDeadOperation
    /// kills monsters carrying summontag.
    /// </summary>
    private string untag = "Untagged";
    private string evtag = "EventMonster";
    private string summontag = "SummonedMonster";
    private string bosstag = "BossMonster";

    
    
    /// <summary>
    /// Awake runs once before the first OnEnable, so the force areas are already closed when the
    /// first frame starts.
    /// </summary>
    private void Awake()
    {
        inittags();
        SetAllForceFinder(false);
    }
    //처음 실행될 때의 호
    private void OnEnable()
    {
        // OnEnable runs on every activation, including reuse from the pool, so each spawn starts
        // from a fresh reset.
        InitMonster();
        
    }
    /// <summary>
    /// Restore runs first so the state is Idle before HP, colliders, blockers and the body type are
    /// reset for a new life.
    /// </summary>
    private void InitMonster()
    {
        Restore();
        //HP
        n_CurHP = n_MaxHP;
        b_isDead = false;

        //무게
        if (_RigidBody.mass == 1)
        {
            // A mass of exactly 1, Unity's default for a new Rigidbody2D, is replaced with 100;
            // any other value set in the inspector is kept.
            _RigidBody.mass = 100;
        }

        //최근 패턴 기록
        for (int i = 0; i < n_PastPattern.Length; i++)
        {
            // -1 marks an empty history slot. Because real attack numbers replace these, a reroll
            // for repeated attacks can only trigger once every slot holds the same real attack
            // number.
            n_PastPattern[i] = -1;
        }

        //사망후 발동 효과
        if (DeathShooter.Length > 0)
        {
            for (int i = 0; i < DeathShooter.Length; i++)
            {
                // DeathShooter objects stay hidden while the monster is alive.
                DeathShooter[i].SetActive(false);
            }
        }

        // 기본 충돌 설정
        PhysicsCol.isTrigger = false;
        DamagedCol.isTrigger = true;

        //블로커 데이터 설정
        PlayerBlockerSetAll(BasicBlockerType);

        //효과 시작
        _Effector.AnimOperation();

        //플레이어 방향 바라보기
        _Mover.FlipToPlayer();

        //이동패턴 0번으로 시작시 Rigidbody타입 설정
        if (_Mover.movepattern[0].b_IsRooted)
        {
            // A rooted first move pattern starts the body Static; ChangeRigidbody does nothing
            // while no FadeCanvas singleton exists.
            ChangeRigidbody(RigidbodyType2D.Static);
        }
        else
        {
            ChangeRigidbody(RigidbodyType2D.Dynamic);
        }

        //과거 행동 초기화

        if (n_PastPattern.Length > 1)
        {
            for (int i = 0; i < n_PastPattern.Length; i++)
            {
                n_PastPattern[i] = -1;
            }
        }
        
    }
    // Update is called once per frame
    protected void Update()
    {
        if (b_isDead == false)
        {
            // Platform-like monsters skip ground and wall sensing, and below they also skip player
            // detection and movement; flip, attack and status handling still run.
            if (_Mover.b_MoveLikesPlatform == false)
            {
                //땅 위에 서 있는지 체크
                GroundCheck();

                //벽 체크
                WallCheck();
            }

            

            // b_isPlaying is false during a knockback and, after Restore, for EventMonster-tagged
            // monsters; those skip all AI but still get blocker layers and the death check.
            if (b_isPlaying)
            {
                //플레이어 체크
                //플레이어가 근처에 있는지 확인
                if (_Mover.b_MoveLikesPlatform == false)
                {
                    PlayerCheckOperation();


                    //MOVE
                    MoveOperation();
                }

                // Because FlipChecker runs only while playing, the flip lock that
                // KnockBack_Damaged sets stays in force for the whole knockback.
                FlipChecker();
                

                //ATTACK
                //공격 전에 진행중인 공격을 취소가
                _Attacker.CancelAction();
                // Attack scheduling runs after PlayerCheckOperation, so a pattern rolled this
                // frame can enter Fsm's ready phase in the same frame.
                AttackOperation();

                //STATUS
                StatusOperation();
                InvincibleCheck();
                ActionEnableOperation();
            }
            else
            {
                
            }
            


            // The blocker layer is refreshed even while paused, so knockback and event states
            // still get the matching layer.
            PlayerBlockerOperation();
            
            // The death check comes after all AI, so HP that drops to zero or below dies here;
            // Dead sets b_isDead, which skips this whole block on later frames.
            if (n_CurHP <= 0)
            {
                Dead();
            }
           
        }
    }
    /// <summary>
    /// The state changes and the animation is refreshed only on a real change. Once in e_Dead, no
    /// new state is accepted; only Restore, which writes e_CurrentAction directly, leaves it.
    /// </summary>
    public void SetState(E_Action _action)
    {
        if (e_CurrentAction != _action)
        {
            if (e_CurrentAction != E_Action.e_Dead)
            {
                e_CurrentAction = _action;
                _Effector.AnimOperation();
            }
        }
    }
    /// <summary>
    /// Clears any pending knockback and returns to Idle; EventMonster-tagged objects start paused,
    /// and all other tags start playing.
    /// </summary>
    public void Restore()
    {
        b_isRequestedKnockBack = false;
        e_CurrentAction = E_Action.e_Idle;
        _Effector.AnimOperation();

        if(gameObject.tag==evtag)
        {
            b_isPlaying = false;
        }
        else
        {
            b_isPlaying = true;
        }
    }

    public void SetActionReady(bool _TF)
    {
        isActionReady = _TF;
    }
    /// <summary>
    /// Called once per frame from AttackOperation. In the ready phase the start timer grows by
    /// deltaTime times the mover's stoptime until AisBiggerThanB reports it past
    /// common_pattern_start_Time, then the attack starts. While acting, the delegate runs every
    /// frame until Pattern_End clears isAction. In the end phase the end timer runs up to
    /// common_pattern_end_Time. A stoptime of 0 freezes both timers.
    /// </summary>
    public void Fsm()
    {
        if (isActionReady)
        {
            pattern_start_Timer += Time.deltaTime * _Mover.stoptime;
            if (pattern_start_Timer.AisBiggerThanB(common_pattern_start_Time))
            {
                pattern_start_Timer = 0;
                Set_Action_Update();
                SetActionReady(false);
                isAction = true; //공격패턴 실행시작!
            }
        }
        else if (isAction)
        {
            if (actionUpdate != null)
            {
                actionUpdate();
            }
        }
        else if (isActionEnd)
        {
            pattern_end_Timer += Time.deltaTime * _Mover.stoptime;
            if (pattern_end_Timer.AisBiggerThanB(common_pattern_end_Time))
            {
                pattern_end_Timer = 0;
                isActionEnd = false;
            }
        }

    }
    /// <summary>
    /// Saves the previous action and pattern, flags the current process of the chosen attack as
    /// processing, and hands per-frame control to PatternAction. It relies on SetRandomPattern
    /// having set _Attacker.n_CurrentAttackPattern.
    /// </summary>
    private void Set_Action_Update() //공격 패턴 시작함수
    {
        n_LastAction = n_CurrentAction;
        n_LastPattern = n_CurrentPattern;
        
        _Attacker.monsterattack[_Attacker.n_CurrentAttackPattern].attackprocess[_Attacker.monsterattack[_Attacker.n_CurrentAttackPattern].n_CurrentProcess].b_isProcessing = true;
        
        actionUpdate = _Attacker.PatternAction;

    }

    //Action&Pattern Random Setter=====================================================================
    public void Set_Next_Action() //패턴 확률에 따라 결정하는 함수
    {
        // Used by PlayerCheckOperation only when Fsm is idle in all three phases and attacks are
        // not blocked.
        SetRandomPattern();
    } //다음 액션을 선택(다음 공격행동 패턴 Random으로 하나 선택하기)
    private void SetRandomPattern() //총합이 100이 아니여도 패턴 확률 결정되는 확률 계산 함수(공격패턴)
    {
        // Both indices start at 0, so pattern slot 0 becomes current when the roll passes the
        // summed weights or the chosen attack is blocked.
        ChangeCurrentPattern(0); //현재 패턴을 0번 (대기)로 바꾸기
        ChangeNextPattern(0); //다음 패턴을 0번으로 바꾸기
        // Example: with weights 50, 30 and 20 and a roll of 65, the running sum goes 50 (no) then
        // 80 (yes), so index 1 wins. With weights 20 and 30, a roll of 70 matches nothing and slot
        // 0 stays.
        n_RandtoPattern = UnityEngine.Random.Range(0, 100); //넘버를 랜덤으로 가져오기
        int n_PercentSum = 0;
        for (int i = 0; i < actiondata[n_CurrentAction].patterndata.Length; i++)
        {
            n_PercentSum += actiondata[n_CurrentAction].patterndata[i].n_PatternPercent;
            if (n_RandtoPattern < n_PercentSum)
            {
                switch (actiondata[n_CurrentAction].patterndata[i].e_PatternType)
                {

                    case E_PatternType.Attack:
                        // A blocked attack leaves the next pattern at 0 and the attacker's pattern
                        // number unchanged, but the history below is still written with that
                        // unchanged number.
                        if (!b_Blocked_Attack) //공격할 수 있다면? (일정 시간 못 움직이는 회복무적 등 공격받는 상황 아니면
                        {
                            ChangeNextPattern(i);
                            _Attacker.n_CurrentAttackPattern = actiondata[n_CurrentAction].patterndata[i].n_PatternNo;
                        }
                            
                        break;
                    case E_PatternType.Move:
                        ChangeNextPattern(i);
                        // A move pattern with a positive f_MoveTime is started with that duration
                        // and also sets b_Blocked_Attack, which stops new rolls and Fsm progress;
                        // in this class only UnBlockAll clears it.
                        if (_Mover.movepattern[actiondata[n_CurrentAction].patterndata[i].n_PatternNo].f_MoveTime > 0)
                        {
                            _Mover.ChangeMovePattern(actiondata[n_CurrentAction].patterndata[i].n_PatternNo, _Mover.movepattern[actiondata[n_CurrentAction].patterndata[i].n_PatternNo].f_MoveTime);
                            b_Blocked_Attack = true;
                        }
                        else
                        {
                            _Mover.ChangeMovePattern(actiondata[n_CurrentAction].patterndata[i].n_PatternNo);
                        }
                        
                        break;
                    default:
                        break;
                        
                }

                
                //공격 패턴이 2개 이상일 때만 과거 행동이 기록되도록
                if (actiondata[n_CurrentAction].patterndata[i].e_PatternType == E_PatternType.Attack)
                {
                    //최근 행동 기록하고
                    if (n_PastPattern.Length > 1)
                    {
                        // With a single slot nothing is written; in every case the counter moves
                        // forward and wraps after the last slot.
                        n_PastPattern[n_PastPatternCounter] = _Attacker.n_CurrentAttackPattern;
                    }

                    //기록 카운터 계산하고
                    if (n_PastPatternCounter < n_PastPattern.Length - 1)
                    {
                        // Example with three slots: the counter goes 0, 1, 2, then back to 0,
                        // overwriting the oldest entry.
                        n_PastPatternCounter++;
                    }
                    else
                    {
                        n_PastPatternCounter = 0;
                    }

                    //전부 같은 행동을 했는가 기록법
                    b_PastPatternsAllSame = true;
                    // Each slot is compared with the one before it, and once a mismatch is found
                    // the flag stays false: [4,4,4] gives true, [4,2,4] gives false.
                    for (int ii = 1; ii < n_PastPattern.Length; ii++)
                    {
                        if (b_PastPatternsAllSame)
                        {
                            if(n_PastPattern[ii] == n_PastPattern[ii-1])
                            {
                                b_PastPatternsAllSame = true;
                            }
                            else
                            {
                                b_PastPatternsAllSame = false;
                            }
                        }
                        else
                        {
                            b_PastPatternsAllSame = false;
                        }
                    }

                    //전부 같은 행동을 했다면 다른 행동 실행
                    if (n_PastPattern.Length > 1 && b_PastPatternsAllSame && HasOtherPattern(_Attacker.n_CurrentAttackPattern))
                    {
                        // When the last attacks were all identical and another rollable pattern
                        // exists, the roll is repeated through recursion. The nested call writes
                        // the patterns and history itself. The HasOtherPattern guard stops endless
                        // rerolls on an action with one choice, but a reroll can still land on the
                        // same attack.
                        SetRandomPattern();
                        b_PastPatternsAllSame = false;
                    }
                }
                break;
            }
        }//foor
        // Commits the choice; after a nested reroll this applies again the index that the inner
        // call picked.
        ChangeCurrentPattern(n_NextPattern);

    }
    //=================================================================================================

    //공격 끝나는 시간 정하기 + 다음 공격 가능 시간 정하기
    private void Set_Pattern_End_Time()
    {
        // Sets how long Fsm's end phase waits, from the f_EndPatternTime of the attack or move
        // pattern that n_CurrentPattern refers to. An index out of range logs an error and uses 0,
        // so the end phase finishes on its next frame.
        pattern_end_Timer = 0;

        //randomsetting
        if (n_CurrentAction < actiondata.Length)
        {
            if (n_CurrentPattern < actiondata[n_CurrentAction].patterndata.Length)
            {
                if (actiondata[n_CurrentAction].patterndata[n_CurrentPattern].e_PatternType == E_PatternType.Attack)
                {
                    common_pattern_end_Time = _Attacker.monsterattack[actiondata[n_CurrentAction].patterndata[n_CurrentPattern].n_PatternNo].f_EndPatternTime;
                }
                else if (actiondata[n_CurrentAction].patterndata[n_CurrentPattern].e_PatternType == E_PatternType.Move)
                {
                    common_pattern_end_Time = _Mover.movepattern[actiondata[n_CurrentAction].patterndata[n_CurrentPattern].n_PatternNo].f_EndPatternTime;
                }
                else
                {
                    Debug.LogError("둘다 없서. 에러인듯" + actiondata[n_CurrentAction].patterndata[n_CurrentPattern].e_PatternType + " / " + n_LastAction);
                    common_pattern_end_Time = 0;
                }
            }
            else
            {
                Debug.LogError("패턴 길이가 안맞았서. 에러인듯" + n_CurrentAction + "/" + n_CurrentPattern);
                common_pattern_end_Time = 0;
            }
            
        }
        else
        {
            Debug.LogError("actiondata 범위 넘었서. 에러인듯" + n_LastAction);
            common_pattern_end_Time = 0;
            
        }
        

    }//공격이 끝나고 잠시 멈추는 시간 설정하기

    //공격 끝난 시점
    public void Pattern_End()
    {
        // Ends the running pattern, whether the attack finished or a hit interrupted it. It stops
        // the mover's timed pattern coroutine, may force a detection area, shows Damaged or Idle,
        // moves Fsm into its end phase, resets the attacker to pattern 0 and ends every process.
        if (_Mover._CoroutineChangeMovePattern != null)
        {
            StopCoroutine(_Mover._CoroutineChangeMovePattern);
        }
        // Must be read before ForceNextPattern, because the coroutine that call starts counts
        // toward this value.
        f_NextActionRequestedTime = _Attacker.monsterattack[_Attacker.n_CurrentAttackPattern].f_ForceNextActionTime;
        if (_Attacker.monsterattack[_Attacker.n_CurrentAttackPattern].b_UseForceNextPattern)
        {
            ForceNextPattern(_Attacker.monsterattack[_Attacker.n_CurrentAttackPattern].n_ForceNextActionTo);
        }

        
        
        // Knocking Damaged overloads set the request flag before calling this method, so an
        // interrupted pattern shows Damaged instead of Idle.
        if (b_isRequestedKnockBack)
        {
            SetState(E_Action.e_Damaged);
        }
        else
        {
            _Mover.Idle();
        }
        
        // The end phase is entered and the acting phase left in the same call, so Fsm's next frame
        // counts the end timer.
        isActionEnd = true;
        isAction = false;
        _Attacker.n_CurrentAttackPattern = 0;
        Set_Pattern_End_Time();
        _Attacker.EndAllProcess();
        SetAllForceFinder(false);

    }

    //패턴 관련================================================================================================
    public void PlayerCheckOperation()
    {

        //범위에 플레이어가 있는지 체크
        //actiondata의 위에 있을 수록 우선실행
        for (int i = actiondata.Length-1; i > 0; i--)
        {
            // The scan goes from the last ActionData down to index 1 and keeps the first index
            // whose area sees the player; index 0 is never scanned and becomes current only
            // through the reset below.
            if (actiondata[i].col_FindPlayerArea)
            {
                if (actiondata[i].col_FindPlayerArea.b_isPlayerOn)
                {
                    n_RealTimeAction = i;
                    break;
                }
            }
        }



        //보는 방향 조절
        if (e_CurrentAction != E_Action.e_AttackReady && e_CurrentAction != E_Action.e_Attacking && e_CurrentAction != E_Action.e_AttackEnd)
        {
            // A new action is chosen only outside the three attack states and while no pattern is
            // acting.
            if (isAction==false)
            {

                for (int i = actiondata.Length-1; i > 0; i--)
                {
                    if (actiondata[i].col_FindPlayerArea)
                    {
                        if (actiondata[i].col_FindPlayerArea.b_isPlayerOn)
                        {
                            if (b_Blocked_Flip == false)
                            {
                                _Mover.FlipToPlayer();
                            }
                            // The first area from the top that sees the player becomes the current
                            // action, and the monster turns toward the player unless flipping is
                            // locked.
                            n_CurrentAction = i;
                            if (!isActionReady && !isAction && !isActionEnd && !b_Blocked_Attack) //Set Action
                            {
                                Set_Next_Action();

                            }
                            
                            break;
                        }
                        else
                        {
                            if (isActionEnd)
                            {
                                // A higher area that misses the player resets the action and
                                // pattern to 0 while Fsm is in its end phase; the scan goes on,
                                // and a lower area that sees the player replaces this reset.
                                n_CurrentAction = 0;
                                ChangeCurrentPattern(0);
                                ChangeNextPattern(0);
                                
                                
                            }
                            
                        }
                    }
                    
                }
            }


        }

    }
    /// <summary>
    /// Either the attacker or the mover can lock flipping; the result overwrites whatever BlockAll,
    /// UnBlockAll or knockback last wrote.
    /// </summary>
    public void FlipChecker()
    {
        if (_Attacker.b_Blocked_Flip || _Mover.b_FlipBlocked)
            b_Blocked_Flip = true;
        else
            b_Blocked_Flip = false;

    }
    //패턴에 의한 공격==================================================================================================
    public void AttackOperation() //공격을 세팅을 하는 기능
    {
        // The body does not depend on i, except that Fsm is called on the last pass, so Fsm
        // advances once per frame. An empty monsterattack array means no attack scheduling at all,
        // and blocked attacks also pause Fsm.
        for (int i = 0; i < _Attacker.monsterattack.Length; i++)
        {
            if (!b_Blocked_Attack)
            {
                // With Fsm idle, an Attack pattern enters the ready phase, and a Move pattern
                // clears all three phase flags so movement alone drives the monster.
                if (!isActionReady && !isAction && !isActionEnd)
                {
                    // An n_CurrentPattern past the end of the pattern list leaves Fsm idle.
                    if (n_CurrentPattern < actiondata[n_CurrentAction].patterndata.Length)
                    {
                        if (actiondata[n_CurrentAction].patterndata[n_CurrentPattern].e_PatternType == E_PatternType.Attack)
                        {
                            SetActionReady(true);
                        }
                        else
                        {
                            SetActionReady(false);
                            isAction = false;
                            isActionEnd = false;
                        }
                    }
                    else
                    {
                        
                    }
                    
                }
                else
                {
                    if (i == _Attacker.monsterattack.Length - 1)
                    {
                        Fsm();
                    }


                }
            }
            else
            {
                
            }
        }        

    }
    //패턴에 의한 이동==================================================================================================
    //이동 패턴 대신 실제 평상시 이동을 하는 함수
    public void MoveOperation()
    {
        if (b_isDead == false)
        {
            // A stoptime of zero skips every movement decision for this frame.
            if (_Mover.stoptime.Equals(0))
            {

            }
            else
            {
                //넉백되는 상황이면 넉백되는 패턴으로
                if (b_Blocked_DamagedKnockBack == false && _Attacker.b_isSuperArmor == false && b_isRequestedKnockBack)
                {
                    // A pending knockback takes priority over every movement branch, unless
                    // knockback is blocked or the attacker has super armor.
                    SetState(E_Action.e_Damaged);
                }
                else
                {
                    //기본상황
                    if (e_CurrentAction == E_Action.e_Attacking || e_CurrentAction == E_Action.e_AttackReady || e_CurrentAction == E_Action.e_AttackEnd)
                    {
                        // During attack states, movement comes from the attack process. It runs
                        // only after the attacker starts it, and a wall or cliff ahead stops it
                        // unless the current attack pattern ignores that obstacle.
                        if (_Attacker.b_ProcessMove_Start == true)
                        {
                            if (_Attacker.b_Blocked_ProcessMove == false)
                            {
                                if (!b_isOnWall)
                                {
                                    if (!b_isOnCliff_forMoving)
                                    {
                                        _Attacker.ProcessMove();
                                    }
                                    else
                                    {
                                        if (_Attacker.monsterattack[_Attacker.n_CurrentAttackPattern].b_UseIgnoreCliffBlock)
                                        {
                                            _Attacker.ProcessMove();
                                        }
                                        else
                                        {
                                            _Attacker.StopProcessMove();
                                        }
                                    }
                                }
                                else
                                {
                                    if (_Attacker.monsterattack[_Attacker.n_CurrentAttackPattern].b_UseIgnoreWallBlock)
                                    {
                                        _Attacker.ProcessMove();
                                    }
                                    else
                                    {
                                        _Attacker.StopProcessMove();
                                    }
                                }
                            }
                            else
                            {
                                // A locked process move, or one not yet started, holds the monster
                                // in place.
                                _Mover.StopMove();
                            }
                        }
                        else
                        {
                            _Mover.StopMove();
                        }

                    }
                    else
                    {
                        // Basic movement outside attack states; when b_DoBasicMove is false, the
                        // monster goes to the Idle branch at the end.
                        if (b_DoBasicMove) //기본 이동 실행
                        {
                            //rigidbody변경
                            if (_Mover.movepattern[_Mover.n_CurrentMovepattern].b_IsRooted)
                            {
                                // A rooted pattern pins the body Static before any movement below
                                // is applied.
                                ChangeRigidbody(RigidbodyType2D.Static);
                            }

                            //기본이동
                            if (_Mover.b_isFlying)
                            {
                                // A flying monster that meets a wall turns toward its start
                                // position, and clearing the wall flag makes that turn happen
                                // once; otherwise it chases the player if the pattern detects, or
                                // flies straight ahead.
                                if (b_isOnWall)
                                {
                                    if (b_Blocked_Flip == false)
                                    {
                                        _Mover.FlipToStartPos();
                                        b_isOnWall = false;
                                    }
                                }
                                else
                                {
                                    if (_Mover.movepattern[_Mover.n_CurrentMovepattern].b_UseDetectMove) //감지하고 이동
                                    {
                                        if (actiondata[n_CurrentAction].col_FindPlayerArea.b_isPlayerOn)
                                        {
                                            // When the current attack pattern blocks flipping,
                                            // chasing waits until no pattern is acting.
                                            if (_Attacker.monsterattack[_Attacker.n_CurrentAttackPattern].b_UseBlockFlip)
                                            {
                                                if (isAction) //돌진 등 공격패턴 실행중 시선 고정 해제
                                                {
                                                    
                                                }
                                                else
                                                {
                                                    _Mover.MoveToPlayer();
                                                }
                                            }
                                            else
                                            {
                                                _Mover.MoveToPlayer();
                                            }
                                        }
                                        else
                                        {
                                            // With the player lost and return home enabled, the
                                            // monster walks home if the mover says so and stands
                                            // still during the find delay; otherwise it restarts
                                            // CoroutineFindPlayerDelay.
                                            if (_Mover.movepattern[_Mover.n_CurrentMovepattern].b_UseBackToStartpos)
                                            {
                                                if (_Mover.b_isGoToStartpos)
                                                {
                                                    _Mover.MoveStartPos();
                                                }
                                                else
                                                {
                                                    if (_Mover.b_isFindDelaying)
                                                    {
                                                        _Mover.StopMove();
                                                    }
                                                    else
                                                    {
                                                        if (e_CurrentAction == E_Action.e_Moving)
                                                        {
                                                            // Any running delay coroutine is stopped before a
                                                            // new one starts, so only one copy of the delay
                                                            // exists at a time.
                                                            if (_Mover._CoroutineFindPlayerDelay != null)
                                                            {
                                                                StopCoroutine(_Mover._CoroutineFindPlayerDelay);
                                                            }
                                                            _Mover._CoroutineFindPlayerDelay = StartCoroutine(_Mover.CoroutineFindPlayerDelay());
                                                        }
                                                        else if (e_CurrentAction == E_Action.e_AttackReady || e_CurrentAction == E_Action.e_Attacking || e_CurrentAction == E_Action.e_AttackEnd)
                                                        {

                                                        }
                                                        else
                                                        {
                                                            // Outside the Moving and attack states, the delay
                                                            // restarts only while the monster is away from its
                                                            // start position.
                                                            if (!_Mover.b_isOnStartpos)
                                                            {
                                                                if (_Mover._CoroutineFindPlayerDelay != null)
                                                                {
                                                                    StopCoroutine(_Mover._CoroutineFindPlayerDelay);
                                                                }
                                                                _Mover._CoroutineFindPlayerDelay = StartCoroutine(_Mover.CoroutineFindPlayerDelay());
                                                            }


                                                                
                                                        }
                                                    }
                                                        
                                                }


                                            }
                                            else //멈춤
                                            {
                                                _Mover.Idle();
                                            }
                                        }
                                    }
                                    else //감지없이 이동
                                    {
                                        // Patterns without detection ignore the player and keep
                                        // flying forward.
                                        _Mover.MoveFront_Fly(); //날아가기
                                    }
                                }


                            }
                            else
                            {
                                // A ground monster at a cliff edge turns around, or stops if the
                                // mover locks flipping. The value passed to Flip is f_FlipCooltime
                                // times move pattern 0's X speed times 1.5, for example 0.2 × 3 ×
                                // 1.5 = 0.9.
                                if (b_isOnCliff_forMoving)
                                {
                                    if (_Mover.b_FlipBlocked == false)
                                    {
                                        if (_Attacker.monsterattack[_Attacker.n_CurrentAttackPattern].b_UseBlockFlip)
                                        {
                                            if (isAction) //돌진 등 공격패턴 실행중 시선 고정 해제
                                            {
                                            }
                                            else
                                            {
                                                _Mover.Flip(_Mover.f_FlipCooltime * _Mover.movepattern[0].f_MoveSpeedX * 1.5f);
                                                // Clearing the cliff flag makes the turn happen
                                                // once; GroundCheck sets it again on the next frame
                                                // if the edge is still there.
                                                b_isOnCliff_forMoving = false;
                                            }
                                        }
                                        else
                                        {
                                            _Mover.Flip(_Mover.f_FlipCooltime * _Mover.movepattern[0].f_MoveSpeedX * 1.5f);
                                            b_isOnCliff_forMoving = false;
                                        }
                                    }
                                    else
                                    {
                                        _Mover.StopMove();
                                    }

                                }
                                else if (b_isOnWall)
                                {
                                    // At a wall, b_isMoveByWall monsters stop while the player is
                                    // in the current area and turn around otherwise; other
                                    // monsters turn toward their start position once flipping is
                                    // allowed.
                                    if (_Mover.b_isMoveByWall)
                                    {
                                        if (actiondata[n_CurrentAction].col_FindPlayerArea.b_isPlayerOn)
                                        {
                                            _Mover.StopMove();
                                        }
                                        else
                                        {
                                            _Mover.Flip();
                                            b_isOnWall = false;
                                        }
                                    }
                                    else
                                    {
                                        if (b_Blocked_Flip == false)
                                        {
                                            _Mover.FlipToStartPos(_Mover.f_FlipCooltime * _Mover.movepattern[0].f_MoveSpeedX * 1.5f);
                                            b_isOnWall = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // On open ground, detecting patterns chase the player or go
                                    // home as the flying branch does, while patterns without
                                    // detection walk forward with MoveFront_Land.
                                    switch (_Mover.movepattern[_Mover.n_CurrentMovepattern].b_UseDetectMove)
                                    {
                                        case true:
                                            if (actiondata[n_CurrentAction].col_FindPlayerArea.b_isPlayerOn)
                                            {
                                                _Mover.MoveToPlayer();
                                            }
                                            else
                                            {
                                                switch (_Mover.movepattern[_Mover.n_CurrentMovepattern].b_UseBackToStartpos)
                                                {

                                                    case true:
                                                        if (_Mover.b_isGoToStartpos)
                                                        {
                                                            // Going home is skipped entirely while the current
                                                            // attack pattern blocks flipping, and otherwise it
                                                            // waits until no pattern is acting.
                                                            if (_Attacker.monsterattack[_Attacker.n_CurrentAttackPattern].b_UseBlockFlip)
                                                            {
                                                            }
                                                            else
                                                            {
                                                                if (isAction==false)
                                                                {
                                                                    _Mover.MoveStartPos();
                                                                }
                                                            }
                                                            
                                                        }
                                                        else
                                                        {
                                                            if (_Mover.b_isFindDelaying)
                                                            {
                                                                _Mover.StopMove();
                                                            }
                                                            else
                                                            {
                                                                if (e_CurrentAction == E_Action.e_Moving)
                                                                {
                                                                    if (_Mover._CoroutineFindPlayerDelay != null)
                                                                    {
                                                                        StopCoroutine(_Mover._CoroutineFindPlayerDelay);
                                                                    }
                                                                    _Mover._CoroutineFindPlayerDelay = StartCoroutine(_Mover.CoroutineFindPlayerDelay());
                                                                }
                                                                else
                                                                {
                                                                    if (!_Mover.b_isOnStartpos)
                                                                    {
                                                                        if (_Mover._CoroutineFindPlayerDelay != null)
                                                                        {
                                                                            StopCoroutine(_Mover._CoroutineFindPlayerDelay);
                                                                        }
                                                                        _Mover._CoroutineFindPlayerDelay = StartCoroutine(_Mover.CoroutineFindPlayerDelay());

                                                                    }
                                                                }
                                                            }
                                                        }

                                                        break;
                                                    case false:
                                                        _Mover.Idle();
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }

                                            break;
                                        case false:
                                            _Mover.MoveFront_Land();
                                            break;
                                        default:
                                            break;
                                    }

                                }
                            }
                        }
                        else
                        {
                            _Mover.Idle(); //충돌 강제이벤트관련 Idle
                        }




                    }
                }
            }

            
        }
    }
    //몬스터 바닥 체크
    public void GroundCheck()
    {
        // Reads three mover ground checkers. Missing ground at [1] marks a cliff for movement.
        // Missing ground at [2] marks a cliff for knockback, and also for movement when the
        // current X speed is negative. These flags change only while [0] touches ground; in the
        // air only b_isLanded changes.
        if (_Mover.GroundChecker[0].b_isOnGround)
        {
            if (_Mover.GroundChecker[0].col != null)
            {
                // On a Ground or CanDownJump platform, the monster is parented to the touched
                // collider when it carries Platform_Moving, so it moves with it, and is unparented
                // otherwise; other platform types leave the parent as it is.
                if (_Mover.GroundChecker[0].col.GetComponent<Platform_Base>())
                {
                    if (_Mover.GroundChecker[0].col.GetComponent<Platform_Base>().PlaformType == E_PlatformType.CanDownJump || _Mover.GroundChecker[0].col.GetComponent<Platform_Base>().PlaformType == E_PlatformType.Ground)
                    {
                        if (_Mover.GroundChecker[0].col.GetComponent<Platform_Moving>())
                        {
                            gameObject.transform.parent = _Mover.GroundChecker[0].col.transform;
                        }
                        else
                        {
                            gameObject.transform.parent = null;
                        }
                    }
                }
                else if (_Mover.GroundChecker[0].col.GetComponentInParent<Platform_Base>())
                {
                    // Same rule when Platform_Base sits on a parent of the touched collider; the
                    // monster is still parented to the touched collider itself.
                    if (_Mover.GroundChecker[0].col.GetComponentInParent<Platform_Base>().PlaformType == E_PlatformType.CanDownJump || _Mover.GroundChecker[0].col.GetComponentInParent<Platform_Base>().PlaformType == E_PlatformType.Ground)
                    {
                        if (_Mover.GroundChecker[0].col.GetComponentInParent<Platform_Moving>())
                        {
                            gameObject.transform.parent = _Mover.GroundChecker[0].col.transform;
                        }
                        else
                        {
                            gameObject.transform.parent = null;
                        }
                    }
                }
            }
            
            b_isLanded = true;
            if (_Mover.GroundChecker[1].b_isOnGround) //땅이랑 떨어져 있나
            {
                b_isOnCliff_forMoving = false; 
                
            }
            else
            {
                
                b_isOnCliff_forMoving = true; 
                
            }
            if (!_Mover.GroundChecker[2].b_isOnGround) //땅이랑 떨어져 있나
            {
                // A negative X speed also marks the movement cliff, so a monster backing toward an
                // edge stops or turns as well.
                if (_Mover.movepattern[_Mover.n_CurrentMovepattern].f_MoveSpeedX < 0)
                {
                    b_isOnCliff_forMoving = true;
                    
                }

                b_isOnCliff_forKnockBack = true;
                
            }
            else
            {
                
                b_isOnCliff_forKnockBack = false;
                

            }

        }
        else
        {

            
            
            b_isLanded = false;
        }
    }
    public void WallCheck()
    {
        // Only checker [0] sets b_isOnWall, and obstacles count as walls there. A wall at checker
        // [0] or [1] stops every iTween on this object, which cuts a knockback slide short.
        if (_Mover.WallChecker[0].b_isOnWall || _Mover.WallChecker[0].b_isOnObstacle)
        {
            b_isOnWall = true;
        }
        else
        {
            b_isOnWall = false;
        }

        if (_Mover.WallChecker[1].b_isOnWall || _Mover.WallChecker[0].b_isOnWall)
        {
            iTween.Stop(gameObject);
        }
        PlayerOnFrontCheck();
    }
    public void PlayerOnFrontCheck()
    {
        // While the player touches the front checker, this decides whether the body is Static, so
        // the player does not move it, or Dynamic, so it can be pushed and passed. A null
        // PlayerChecker array skips all of this.
        if (_Mover.PlayerChecker != null)
        {
            // Reset on each frame the player is in front; the branches below set it true only for
            // a non-rooted body moving forward.
            b_isOnPlayer = false;
            if (_Mover.PlayerChecker[0].b_isPlayerOn)
            {

                

                // Evade monsters ask for a Dynamic body whenever the player is in front.
                if (_Mover.b_isEvadeMonster)//회피modeOn=물리피해0
                {
                    ChangeRigidbody(RigidbodyType2D.Dynamic);
                }
                else
                {
                    // While the attacker moves the body during a process, it is Dynamic; outside
                    // attack and Damaged states this also drops the state to Idle.
                    if (_Attacker.b_isProcessMoving)//process중 이동=process 시간조절에 따라 관통 가능
                    {
                        if (e_CurrentAction != E_Action.e_Attacking && e_CurrentAction != E_Action.e_AttackReady && e_CurrentAction != E_Action.e_AttackEnd && e_CurrentAction != E_Action.e_Damaged)
                        {
                            SetState(E_Action.e_Idle);
                            ChangeRigidbody(RigidbodyType2D.Dynamic);
                        }
                        else
                        {
                            ChangeRigidbody(RigidbodyType2D.Dynamic);
                        }
                    }
                    else
                    {
                        if (e_CurrentAction == E_Action.e_Attacking || e_CurrentAction == E_Action.e_AttackReady || e_CurrentAction == E_Action.e_AttackEnd)//공격상태 관통여부 확인(패턴별로 조절 가능)
                        {
                            // In attack states, the current attack's b_UsePlayerPassing chooses
                            // Dynamic when set and Static otherwise.
                            if (_Attacker.monsterattack[_Attacker.n_CurrentAttackPattern].b_UsePlayerPassing)
                            {
                                ChangeRigidbody(RigidbodyType2D.Dynamic);// b_PlayerPassing 기존 false 공격시 player 관통(true)
                            }
                            else
                            {
                                ChangeRigidbody(RigidbodyType2D.Static);
                            }

                        }
                        else
                        {
                            // Damaged without b_KnockBackDamaged_AddForce keeps the body Static.
                            if (e_CurrentAction == E_Action.e_Damaged && b_KnockBackDamaged_AddForce == false)
                            {
                                ChangeRigidbody(RigidbodyType2D.Static);
                            }
                            else
                            {
                                if (e_CurrentAction == E_Action.e_Moving || e_CurrentAction == E_Action.e_Idle)//기본이동, 이동버프상태
                                {
                                    if (_Mover.movepattern[_Mover.n_CurrentMovepattern].b_IsRooted)
                                    {
                                        ChangeRigidbody(RigidbodyType2D.Static);
                                    }
                                    else
                                    {
                                        // Example: an X speed of 2 moving into the player gives
                                        // Static and sets b_isOnPlayer; an X speed of 0 or -1
                                        // gives Dynamic.
                                        if (_Mover.movepattern[_Mover.n_CurrentMovepattern].f_MoveSpeedX > 0)
                                        {
                                            ChangeRigidbody(RigidbodyType2D.Static);
                                            b_isOnPlayer = true;
                                        }
                                        else
                                        {
                                            ChangeRigidbody(RigidbodyType2D.Dynamic);
                                            b_isOnPlayer = false;
                                        }
                                    }

                                }
                                else
                                {
                                    if (e_CurrentAction == E_Action.e_Attacking || e_CurrentAction == E_Action.e_AttackReady || e_CurrentAction == E_Action.e_AttackEnd) //공격
                                    {
                                        ChangeRigidbody(RigidbodyType2D.Static);
                                    }
                                    else
                                    {
                                        if (_Mover.movepattern[_Mover.n_CurrentMovepattern].f_MoveSpeedX > 0)
                                        {
                                            ChangeRigidbody(RigidbodyType2D.Static);
                                            b_isOnPlayer = true;
                                        }
                                        else
                                        {
                                            ChangeRigidbody(RigidbodyType2D.Dynamic);
                                            b_isOnPlayer = false;
                                        }
                                    }
                                }

                            }
                        }

                    }

                }
            }
            else
            {
                // When the player leaves the front, an idle or moving monster that had been
                // blocking calls PlayerIsNotOnFront, and the body goes back to Dynamic.
                if (b_isOnPlayer)
                {
                    if (e_CurrentAction == E_Action.e_Idle || e_CurrentAction == E_Action.e_Moving)
                    {
                        _Mover.PlayerIsNotOnFront(); //Moving중 b_isOnPlayer == TRUE일 때 벗어난다면
                    }
                }

                ChangeRigidbody(RigidbodyType2D.Dynamic);
                b_isOnPlayer = false;
            }
        }
    }
    /// <summary>
    /// Acts only when a FadeCanvas singleton exists. Once its b_StartOperation is set, a rooted
    /// current pattern forces Static whatever type is asked; otherwise the requested type is
    /// applied, with rotation frozen for Dynamic and all motion frozen for Static. Before that flag
    /// is set, only a rooted pattern 0 takes effect (Static), and other requests are ignored.
    /// </summary>
    public void ChangeRigidbody(RigidbodyType2D type)
    {
        if (Singleton<FadeCanvas>.Instance)
        {
            if (Singleton<FadeCanvas>.Instance.b_StartOperation)
            {
                if (!_Mover.movepattern[_Mover.n_CurrentMovepattern].b_IsRooted)
                {
                    if (_RigidBody.bodyType != type)
                    {
                        _RigidBody.bodyType = type;
                    }
                    if (_RigidBody.bodyType == RigidbodyType2D.Dynamic)
                    {
                        _RigidBody.constraints = RigidbodyConstraints2D.FreezeRotation;
                    }
                    else
                    {
                        _RigidBody.constraints = RigidbodyConstraints2D.FreezeAll;
                    }

                }
                else
                {
                    if (_RigidBody.bodyType != RigidbodyType2D.Static)
                    {
                        _RigidBody.bodyType = RigidbodyType2D.Static;
                    }
                }
            }
            else
            {
                if (_Mover.movepattern[0].b_IsRooted)
                {
                    if (_RigidBody.bodyType != RigidbodyType2D.Static)
                    {
                        _RigidBody.bodyType = RigidbodyType2D.Static;
                    }
                }
            }
        }
        
    }



    public void PlayerBlockerOperation()
    {
        // Relies on the enum order: values 2 to 4 take the blocker type of the current attack
        // process. Values 0, 1, FindDelaying (5) and Dead (7) use the current move pattern's type,
        // Damaged uses DamagedBlockerType, Special uses none, and e_None falls to
        // BasicBlockerType.
        if ((int)e_CurrentAction >= ((int)E_Action.e_AttackReady) && (int)e_CurrentAction < ((int)(E_Action.e_FindDelaying)))
        {
            PlayerBlockerSetAll(_Attacker.monsterattack[_Attacker.n_CurrentAttackPattern].attackprocess[_Attacker.monsterattack[_Attacker.n_CurrentAttackPattern].n_CurrentProcess].blockertype);
        }
        else
        {
            if ((int)e_CurrentAction < ((int)E_Action.e_AttackReady) || e_CurrentAction == E_Action.e_FindDelaying || e_CurrentAction == E_Action.e_Dead)
            {
                PlayerBlockerSetAll(_Mover.movepattern[_Mover.n_CurrentMovepattern].blockertype);
            }
            else if (e_CurrentAction == E_Action.e_Damaged) //데미지를 입을때는 몸 활성화
            {
                PlayerBlockerSetAll(DamagedBlockerType);
            }
            else if (e_CurrentAction == E_Action.e_Special)
            {
                PlayerBlockerSetAll(BlockerType.None);
            }
            else
            {
                PlayerBlockerSetAll(BasicBlockerType);
            }
        }

    }

    /// <summary>
    /// Moves every mover PlayerBlocker object to the layer for the blocker type, with None mapping
    /// to Default; a null PlayerBlocker array is skipped.
    /// </summary>
    private void PlayerBlockerSetAll(BlockerType blocktype)
    {
        if (_Mover.PlayerBlocker != null)
        {
            switch (blocktype)
            {
                case BlockerType.Blocker:
                    for (int i = 0; i < _Mover.PlayerBlocker.Length; i++)
                    {
                        ChangeLayerToBlocker(_Mover.PlayerBlocker[i].gameObject);
                    }
                    break;
                case BlockerType.Blocker_Evadeable:
                    for (int i = 0; i < _Mover.PlayerBlocker.Length; i++)
                    {
                        ChangeLayerToBlocker_Evadeable(_Mover.PlayerBlocker[i].gameObject);
                    }
                    break;
                case BlockerType.Blocker_Player:
                    for (int i = 0; i < _Mover.PlayerBlocker.Length; i++)
                    {
                        ChangeLayerToBlocker_Player(_Mover.PlayerBlocker[i].gameObject);
                    }
                    break;
                case BlockerType.None:
                    for (int i = 0; i < _Mover.PlayerBlocker.Length; i++)
                    {
                        ChangeLayerToBlocker_None(_Mover.PlayerBlocker[i].gameObject);
                    }
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// This bool overload switches the blocker objects on or off instead of changing their layer;
    /// Dead uses it to remove them.
    /// </summary>
    private void PlayerBlockerSetAll(bool _TF)
    {
        if (_Mover.PlayerBlocker != null) 
        {
            for (int i = 0; i < _Mover.PlayerBlocker.Length; i++)
            {
                _Mover.PlayerBlocker[i].SetActive(_TF);
            }
        }
    }

    /// <summary>
    /// Sets all four locks at once; b_Blocked_Flip is recomputed by FlipChecker on the next playing
    /// frame.
    /// </summary>
    public void BlockAll() //행동 불가능하게-
    {
        b_Blocked_Attack = true;
        b_Blocked_Move = true;
        b_Blocked_Flip = true;
        b_Blocked_DamagedKnockBack = true;
    }
    public void UnBlockAll() //행동 다시 가능하게
    {
        b_Blocked_Attack = false;
        b_Blocked_Move = false;
        b_Blocked_Flip = false;
        b_Blocked_DamagedKnockBack = false;
    }




   
    public void StatusOperation()
    {
        float tempHP;
        float tempMAX;
        // HP is copied to floats so the ratio keeps its fraction: 30 of 120 HP gives 0.25, which
        // enables a LessThan 0.3 action and disables a MoreThan 0.3 one.
        tempHP = n_CurHP;
        tempMAX = n_MaxHP;

        for (int i = 0; i < actiondata.Length; i++)
        {
            if (actiondata[i].b_UseEnablebyHP)
            {
                switch (actiondata[i].e_enablebyhp)
                {
                    case E_EnablebyHPType.MoreThan:
                        if (tempHP / tempMAX >= actiondata[i].f_EnableThisHpPercent)
                        {
                            actiondata[i].b_isEnabledbyHP = true;
                        }
                        else
                        {
                            actiondata[i].b_isEnabledbyHP = false;
                        }
                        break;
                    case E_EnablebyHPType.CorrectThisHP:
                        // CorrectThisHP needs an exact float match, such as 60 of 120 against 0.5.
                        if (tempHP / tempMAX == actiondata[i].f_EnableThisHpPercent)
                        {
                            actiondata[i].b_isEnabledbyHP = true;
                        }
                        else
                        {
                            actiondata[i].b_isEnabledbyHP = false;
                        }
                        break;
                    case E_EnablebyHPType.LessThan:
                        if (tempHP / tempMAX <= actiondata[i].f_EnableThisHpPercent)
                        {
                            actiondata[i].b_isEnabledbyHP = true;
                        }
                        else
                        {
                            actiondata[i].b_isEnabledbyHP = false;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        



    }
    /// <summary>
    /// An action is enabled or disabled only by activating or deactivating its detection area's
    /// GameObject; a null area throws.
    /// </summary>
    private void SetActionEnable(int _ActionNo, bool _TF)
    {
        actiondata[_ActionNo].col_FindPlayerArea.gameObject.SetActive(_TF);
    }
    //action Enable Setter
    public void ActionEnableOperation() //Pattern을 총괄하는 함수
    {
        // Runs every playing frame and turns each area on only when every condition it uses is
        // met. Each used condition adds a weight (HP 1, summon 10, outer 100) to available, and
        // adds it to availablecount if met. Example: HP and outer used with only HP met gives 101
        // against 1, so the area is off; with no conditions used, 0 equals 0 and the area is on.
        for (int i = 0; i < actiondata.Length; i++)
        {
            if (actiondata[i].b_UseOnce)
            {
                // A spent use-once action is switched off before any condition is checked.
                if (actiondata[i].b_UseOnce_Used)
                {
                    SetActionEnable(i, false);
                }
                else
                {
                    // The weights 1, 10 and 100 keep the three conditions apart, so the two sums
                    // match only when every used condition is met.
                    int available = 0;
                    int availablecount = 0;

                    //최초 이동 스킬(ex 주술사의 소환) 체크================
                    if (actiondata[i].b_UseEnablebyHP)
                    {
                        available += 1;
                        if (actiondata[i].b_isEnabledbyHP == true)
                        {
                            availablecount += 1;
                        }
                        
                    }
                    else
                    {

                    }
                    if (actiondata[i].b_UseEnablebySummon)
                    {
                        
                        available += 10;
                        if (actiondata[i].b_isEnabledbySummon == true)
                        {
                            availablecount += 10;
                        }

                    }
                    else
                    {

                    }
                    if (actiondata[i].b_UseEnablebyOuter)
                    {

                        available += 100;
                        if (actiondata[i].b_isEnabledbyOuter == true)
                        {
                            availablecount += 100;
                        }

                    }
                    else
                    {

                    }

                    //100 : Outer , 10 : sum, 1 : hp
                    //101 : 1 & 100 , 111 : 1 & 10 &100

                    if (available == availablecount)
                    {
                        SetActionEnable(i, true);
                    }
                    else
                    {
                        SetActionEnable(i, false);
                    }
                    //================================================

                }


            }
            else
            {
                // Same weighted check for actions that are not use-once.
                int available = 0;
                int availablecount = 0;
                
                //최초 이동 스킬(ex 주술사의 소환) 체크================
                if (actiondata[i].b_UseEnablebyHP)
                {
                    available += 1;
                    if (actiondata[i].b_isEnabledbyHP == true)
                    {
                        availablecount += 1;
                    }
                }
                else
                {

                }
                if (actiondata[i].b_UseEnablebySummon)
                {
                    available += 10;
                    if (actiondata[i].b_isEnabledbySummon == true)
                    {
                        availablecount += 10;
                    }
                }
                else
                {

                }
                if (actiondata[i].b_UseEnablebyOuter)
                {
                    available += 100;
                    if (actiondata[i].b_isEnabledbyOuter == true)
                    {
                        availablecount += 100;
                    }
                }
                else
                {

                }

                //100 : Outer , 10 : sum, 1 : hp
                //101 : 1 & 100 , 111 : 1 & 10 &100

                if (available == availablecount)
                {
                    SetActionEnable(i, true);
                }
                else
                {
                    SetActionEnable(i, false);
                }
                //================================================
            }

        }
    }//Action Enable Setter
    /// <summary>
    /// Writes three tags with the same values as their initializers; summontag keeps its
    /// initializer.
    /// </summary>
    private void inittags()
    {
        untag = "Untagged";
        evtag = "EventMonster";
        bosstag = "BossMonster";

        

    }
    /// <summary>
    /// Public entry so other objects can kill this monster outside the HP check.
    /// </summary>
    public void DeadByOuter()
    {
        Dead();
    }
    /// <summary>
    /// Locks the state to Dead and drops loot and MP through Deathrattle, then freezes the body.
    /// Event and boss counters are notified while the tag is still set, then the tag is cleared.
    /// After the camera effect, it lowers the summoner's count, applies sight changes, removes
    /// blockers and makes the physics collider a trigger.
    /// </summary>
    protected void Dead()
    {
        b_isDead = true;
        SetState(E_Action.e_Dead);
        Deathrattle();
        ChangeRigidbody(RigidbodyType2D.Static);
        if (gameObject.tag == evtag || gameObject.tag == bosstag)
        {
            if (Singleton<Event_MonsterDead>.Instance)
            {
                // CheckMonsterRemain runs only for event or boss tags and only when the
                // Event_MonsterDead singleton exists.
                Singleton<Event_MonsterDead>.Instance.CheckMonsterRemain();
            }

        }
        // Clearing the tag takes this monster out of tag-based checks, such as Restore's event
        // check and the summontag sweep in BossDeadOperation.
        gameObject.tag = untag;

        // With b_isBossDeadEff set, the monster gets the two-second boss sequence instead of the
        // normal enemy death camera effect.
        if(b_isBossDeadEff)
        {
            BossDeadOperation(2);
        }
        else
        {
            CameraEffectManager.OnEnemyDie(transform.position);
        }

        

        // Only a summoner that is still active has its count lowered by one, through
        // Monster_SummonTotem if it has one, otherwise through MonsterModule_Summon.
        if (WhoSummonedMe != null)
        {
            if (WhoSummonedMe.gameObject.activeSelf == true)
            {
                if (WhoSummonedMe.GetComponent<Monster_SummonTotem>())
                {
                    
                    WhoSummonedMe.GetComponent<Monster_SummonTotem>().ReduceMyMonster(1);
                }
                else if (WhoSummonedMe.GetComponent<MonsterModule_Summon>())
                {
                   
                    WhoSummonedMe.GetComponent<MonsterModule_Summon>().ReduceMyMonster(1);
                }
            }
        }

        // The sight module is optional; each sight change runs only when its own flag is set.
        if (_module_sight)
        {
            if (_module_sight.b_UseOnOff)
            {
                _module_sight.OnOffSight();
            }
            if (_module_sight.b_UseChange)
            {
                _module_sight.ChangeSight();
            }
            if (_module_sight.b_UseAdd)
            {
                _module_sight.AddSight();
            }
        }

        PlayerBlockerSetAll(false);

        // A trigger collider causes no physical collisions, so the corpse stops blocking while it
        // waits for removal.
        PhysicsCol.isTrigger = true;

        _Effector.PlayAudio_Dead();
        _Effector.PlayChangeBGM_Dead();

        // The spawner is told only when it exists. The Invoke that follows finds RemoveThis by its
        // string name, so renaming that method stops removal without a compile error.
        if (Singleton<MonsterSpawner>.Instance)
            Singleton<MonsterSpawner>.Instance.SetCanSpawnFalse(MySpawnID);

        //제거
        Invoke("RemoveThis", f_DeadTime);
    }
    /// <summary>
    /// Runs f_DeadTime after death. It activates the DeathShooter objects, applies deferred
    /// progress changes, then hands the object to ObjectPooler_Scene or deactivates it; when the
    /// object is activated again, OnEnable reruns InitMonster.
    /// </summary>
    public void RemoveThis()
    {
        if (DeathShooter.Length > 0)
        {
            for (int i = 0; i < DeathShooter.Length; i++)
            {
                DeathShooter[i].SetActive(true);
            }
        }
        
        // When the change was not applied at death, it is applied here, so each death applies
        // progress only once.
        if (!b_ChangeProgressImmediately)
        {
            ChangeProgress();
        }
        


        if (b_isPoolMonster) //풀에서 온 몬스터라면 풀로
            ObjectPooler_Scene.current.PoolObject(gameObject);
        else //풀에서 오지 않은 몬스터면 그대로 끄기 
            gameObject.SetActive(false);
    }

    /// <summary>
    /// 패턴용=====
    /// </summary>
    
    public void SetUseOnceTrue(int n_action)
    {
        // Marks a use-once action as spent, so ActionEnableOperation keeps its area off from then
        // on; for any other action it only logs an error, and an index past actiondata throws.
        if (actiondata[n_action].b_UseOnce)
        {
            actiondata[n_action].b_UseOnce_Used = true;
        }
        else
        {
            Debug.LogError("한번만 사용 (b_UseOnce) 체크하고 사용" + n_action);
        }
    }//패턴용1

    
    /// <summary>
    /// Starts the effector's blackout if one is assigned, and asks RoarManager for the roar effect
    /// at this position with the given boss index.
    /// </summary>
    public void BossRageEffectStart(int _bossIndex)
    {
        if (_Effector.bossBlackOut)
        {
            _Effector.bossBlackOut.StartBlackOut();
        }
        Singleton<RoarManager>.Instance.OnBossRoar(transform.position, _bossIndex);
        
    }
    /// <summary>
    /// Ends the blackout and starts the heat wave and the boss death particles; BossDeadAnimEND
    /// turns the heat wave off.
    /// </summary>
    public void BossDeadEffectStart(int _bossIndex)
    {
        if (_Effector.bossBlackOut)
        {
            _Effector.bossBlackOut.EndBlackOut();
        }
        Singleton<CameraHeatWave>.Instance.OnHeatWave();
        Singleton<BossParticleManager>.Instance.OnBossDeadParticle(_bossIndex, transform.position);
    }
    public void BossDeadAnimEND(int _bossIndex)
    {
        Singleton<CameraHeatWave>.Instance.OffHeatWave();
    }
    /// <summary>
    /// Focuses the camera on this monster, sets the time scale through TimeManager, destroys every
    /// active BulletBase, and kills every active monster tagged SummonedMonster, then schedules
    /// EndBossDeadOperation after f_Time.
    /// </summary>
    private void BossDeadOperation(float f_Time)
    {
        CameraEffectManager.OnBossDie(transform.position);
        SetCamTargetThis();
        Singleton<TimeManager>.Instance.PlayTimeScale(0.66f);
        BulletBase[] bullet = FindObjectsOfType<BulletBase>();
        for (int i = 0; i < bullet.Length; i++)
        {
            bullet[i].DestroyBullet();
        }

        MonsterBase[] mbase = FindObjectsOfType<MonsterBase>();
        for (int i = 0; i < mbase.Length; i++)
        {
            // This monster's own tag was cleared in Dead before this call, so the sweep skips it.
            if (mbase[i].tag == summontag)
            {
                mbase[i].Dead();
            }
        }

        Invoke("EndBossDeadOperation", f_Time);
    }
    /// <summary>
    /// Undoes the boss sequence: the camera goes back to the player, bossdeadsaver saves the next
    /// actions, and the time scale returns to 1. bossdeadsaver must be assigned on monsters with
    /// b_isBossDeadEff, or this throws.
    /// </summary>
    public void EndBossDeadOperation()
    {
        CameraEffectManager.OffBossDie(transform.position);
        SetCamTargetPlayer();
        bossdeadsaver.BossDeadSave();
        Singleton<TimeManager>.Instance.PlayTimeScale(1);
    }
    /// <summary>
    /// Replaces every ProCamera2D target with the player's transform.
    /// </summary>
    public void SetCamTargetPlayer()
    {
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.RemoveAllCameraTargets(0);
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.AddCameraTarget(Singleton<PlayerBase>.Instance.transform);
    }
    /// <summary>
    /// Replaces every ProCamera2D target with this monster's transform.
    /// </summary>
    public void SetCamTargetThis()
    {
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.RemoveAllCameraTargets(0);
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.AddCameraTarget(transform);
    }
    public void Deathrattle()
    {
        // Random.Range with int bounds returns 0 to 99, and one roll is shared by every drop
        // entry, so all entries whose rate clears the threshold drop together. Main drops use >=:
        // a rate of 30 drops for rolls 70 to 99, 30 of 100.
        float rand = Random.Range(0, 100);
        // MP is given only when the player can use skills and n_MPRecovery is positive; the
        // particle shows the amount AddCurMPbyMonster returns.
        if (Singleton<PlayerBase>.Instance._Attacker.b_CanActiveSkill && n_MPRecovery > 0)
        {
            int n_MP = Singleton<PlayerBase>.Instance._Status.AddCurMPbyMonster(n_MPRecovery);
            Singleton<ParticleManager>.Instance.OnDirtManaParticle(transform.position, n_MP);
        }
        //소환된 몬스터는 죽어도 아이템이 나오지 않음
        if (WhoSummonedMe == null)
        {
            // Only monsters without a summoner reach this block, so summoned monsters drop
            // nothing.
            if (dropitem.Length > 0)
            {
                for (int i = 0; i < dropitem.Length; i++)
                {
                    if (dropitem[i].f_DropRate >= 100f - rand)
                    {
                        for (int j = 0; j < dropitem[i].e_DropItem.Length; j++)
                        {
                            GameObject D_DropItem = Singleton<ObjectPooler_DropItem>.Instance.GetObject(dropitem[i].e_DropItem[j]);
                            // Entry i drops at spawn point tr_DropItemPos[i] when that slot exists
                            // and is set, and at the monster's own position and rotation
                            // otherwise; every item of an entry lands on the same point.
                            if (tr_DropItemPos.Length != 0 && tr_DropItemPos.Length > i)
                            {
                                if (tr_DropItemPos[i] != null)
                                {
                                    D_DropItem.transform.position = tr_DropItemPos[i].position;
                                    D_DropItem.transform.rotation = tr_DropItemPos[i].rotation;
                                }
                                else
                                {
                                    D_DropItem.transform.position = gameObject.transform.position;
                                    D_DropItem.transform.rotation = gameObject.transform.rotation;
                                }
                            }
                            else
                            {
                                D_DropItem.transform.position = gameObject.transform.position;
                                D_DropItem.transform.rotation = gameObject.transform.rotation;
                            }

                            D_DropItem.SetActive(true);
                            // Coins also play their drop sound through the effector.
                            if (D_DropItem.GetComponent<CoinScript>())
                            {
                                _Effector.PlayAudio(D_DropItem.GetComponent<CoinScript>().str_SFX_DropLoc);
                            }
                        }
                    }
                }
            }

            // Additional drops need the player's b_SpeAdditionalCoin and reuse the same roll and
            // spawn points as the main drops.
            if (Singleton<PlayerBase>.Instance._Status.b_SpeAdditionalCoin)
            {
                if (AdditionalDropItem.Length > 0)
                {
                    for (int i = 0; i < AdditionalDropItem.Length; i++)
                    {
                        // Here the test is strictly greater: a rate of 30 drops only for rolls 71
                        // to 99.
                        if (AdditionalDropItem[i].f_DropRate > 100f - rand)
                        {
                            for (int j = 0; j < AdditionalDropItem[i].e_DropItem.Length; j++)
                            {
                                GameObject D_DropItem = Singleton<ObjectPooler_DropItem>.Instance.GetObject(AdditionalDropItem[i].e_DropItem[j]);
                                if (tr_DropItemPos.Length != 0 && tr_DropItemPos.Length > i)
                                {
                                    if (tr_DropItemPos[i] != null)
                                    {
                                        D_DropItem.transform.position = tr_DropItemPos[i].position;
                                        D_DropItem.transform.rotation = tr_DropItemPos[i].rotation;
                                    }
                                    else
                                    {
                                        D_DropItem.transform.position = gameObject.transform.position;
                                        D_DropItem.transform.rotation = gameObject.transform.rotation;
                                    }
                                }
                                else
                                {
                                    D_DropItem.transform.position = gameObject.transform.position;
                                    D_DropItem.transform.rotation = gameObject.transform.rotation;
                                }

                                D_DropItem.SetActive(true);
                                if (D_DropItem.GetComponent<CoinScript>())
                                {
                                    _Effector.PlayAudio(D_DropItem.GetComponent<CoinScript>().str_SFX_DropLoc);
                                }
                            }
                        }
                    }
                }
            }
        }
        

        // With b_ChangeProgressImmediately set, progress changes at death; otherwise RemoveThis
        // applies it later.
        if (b_ChangeProgressImmediately)
        {
            ChangeProgress();
        }
    }

    /// <summary>
    /// Sets the global progress and then the NPC progress values, each only when its own flag is
    /// set.
    /// </summary>
    public void ChangeProgress()
    {
        if (b_ChangeProgress)
        {
            Singleton<StaticDataManager>.Instance.SetProgress(n_ProgressToChange);
        }

        if (b_ChangeNPCProgress)
        {
            // NPC ids and progress values are paired by index; lengths that differ log an error
            // and no NPC is changed.
            if (n_NPCProgressToChange.Length == n_NPCID.Length)
            {
                for (int i = 0; i < n_NPCProgressToChange.Length; i++)
                {
                    Singleton<Manager_NPCProgress>.Instance.ChangeNPCProgress_NonSave(n_NPCID[i], n_NPCProgressToChange[i]);
                }
            }
            else
            {
                Debug.LogError("NPCID와 Progress 길이가 같은지 체크");
            }
        }
    }
    /// <summary>
    /// A defend-invincible hit plays the defend sound and takes no HP. Otherwise HP drops by the
    /// damage and can go below zero, which Update turns into death on its next frame.
    /// </summary>
    private void DamageCalc(int _damage)
    {
        if (b_isInvincible_Defend)
        {
            _Effector.PlayAudio_Defend();
        }
        else
        {
            n_CurHP = n_CurHP - _damage;
            // While the player can use skills, a boss shows a mana particle on every damaging hit;
            // unlike Deathrattle, no MP is added here.
            if (Singleton<PlayerBase>.Instance._Attacker.b_CanActiveSkill && b_isBossMonster)
            {
                if (n_MPRecovery > 0)
                {
                    Singleton<ParticleManager>.Instance.OnDirtManaParticle(transform.position, n_MPRecovery);
                }
            }
            // The boss HP bar is shown only when SkillDamaged flagged this hit as a skill hit
            // beforehand and the player's b_SpeShowBossHP is set.
            if (b_isSkillDamaged && Singleton<PlayerBase>.Instance._Status.b_SpeShowBossHP && b_isBossMonster)
            {
                Spe_ShowBossHP();
            }
            // The skill flag is used up by every hit that lowers HP, so it applies to one hit
            // only.
            b_isSkillDamaged = false;
            _Effector.PlayAudio_Damaged();
        }
    }
    /// <summary>
    /// Call this just before the Damaged call for a skill hit.
    /// </summary>
    public void SkillDamaged()
    {
        b_isSkillDamaged = true;
    }

    /// <summary>
    /// Damage only: a dead or evade-invincible monster ignores the hit, and no knockback or pattern
    /// end happens.
    /// </summary>
    public void Damaged(Vector2 Target, int n_Damage, bool KnockBackFalse)
    {
        if (b_isDead == false)
        {
            if (b_isInvincible_Evade == false)
            {
                DamageCalc(n_Damage);
            }
            else
            {
                //불멸체 회피
            }
        }
        else
        {
            //죽었을 때 데미지 입는 경우 제한
        }
        
    }
    /// <summary>
    /// Damage plus the default knockback, using f_KnockBack_Damaged_Power_X and Y or the custom
    /// vector. A dead or evade-invincible monster ignores the hit.
    /// </summary>
    public void Damaged(Vector2 Target, int n_Damage)
    {
        if (b_isDead == false)
        {
            if (b_isInvincible_Evade == false)
            {
                DamageCalc(n_Damage);
                // Super armor or b_Blocked_DamagedKnockBack lets the hit deal damage without
                // interrupting the running pattern.
                if (b_Blocked_DamagedKnockBack == false)
                {
                    if (_Attacker.b_isSuperArmor == false)
                    {
                        b_LastPatternForced = false;
                        b_isRequestedKnockBack = true;
                        // The hit point's Y is replaced by the monster's own, so only which side
                        // the hit came from matters.
                        KnockBack_Damaged(new Vector2(Target.x, transform.position.y), n_Damage, f_KnockBack_Damaged_Power_X, 0);
                        KnockBackDamaged_AddForce();
                        // The request flag is set before Pattern_End, so the interrupted pattern
                        // ends in the Damaged state.
                        Pattern_End();
                    }
                }
            }
            else
            {
                //불멸체 회피
            }
        }
        else
        {
            //죽었을 때 데미지 입는 경우 제한
        }
        
    }

    /// <summary>
    /// Same as the two-argument overload, with push x, y and duration chosen by the caller and
    /// stored in the requested fields.
    /// </summary>
    public void Damaged(Vector2 Target, int n_Damage, float x, float y, float f_KnockBackTime)
    {
        if (b_isDead == false && b_isInvincible_Evade == false)
        {
            DamageCalc(n_Damage);
            if (b_Blocked_DamagedKnockBack == false)
            {
                if (_Attacker.b_isSuperArmor == false)
                {
                    b_LastPatternForced = false;
                    b_isRequestedKnockBack = true;
                    f_RequestedKnockBackPower_X = x;
                    f_RequestedKnockBackPower_Y = y;
                    f_RequestedKnockBackTime = f_KnockBackTime;
                    KnockBack_Damaged(new Vector2(Target.x, transform.position.y), n_Damage, x, y);
                    KnockBackDamaged_AddForce(f_RequestedKnockBackPower_X, f_RequestedKnockBackPower_Y, f_RequestedKnockBackTime);
                    Pattern_End();
                }
            }
        }
        else
        {
            //죽었을 때 데미지 입는 경우 제한
        }
    }

    //넉백===========================================================================
    //넉백이 지속되는 시간
    public IEnumerator CoroutineKnockback_Damaged()
    {
        // Two waits in a row: f_KnockBack_Damaged_ForceTime while being pushed, then
        // f_KnockBack_Damaged_EndTime of extra stun, before play resumes through
        // StopKnockBack_Damage.
        float timer = 0;
        while (f_KnockBack_Damaged_ForceTime.AisBiggerThanB(timer))
        {
            // Each timer grows by deltaTime times stoptime times timeScale, so a stoptime or time
            // scale of zero pauses the knockback.
            timer += Time.deltaTime * _Mover.stoptime * Time.timeScale;
            yield return null;

        }
        float timer2 = 0;
        while (f_KnockBack_Damaged_EndTime.AisBiggerThanB(timer2))
        {
            timer2 += Time.deltaTime * _Mover.stoptime * Time.timeScale;
            yield return null;
        }
        StopKnockBack_Damage();
        _Effector.AnimOperation();
    }
    // 넉백Process 시작
    public void KnockBack_Damaged(Vector2 _DamagedVector, int _Damage, float x, float y)
    {

        //관련된 행동블록
        b_isPlaying = false;
        b_Blocked_Move = true;
        b_Blocked_Flip = true;

        // The push goes away from the hit: a monster at x 5 hit from x 3 gets +1 and slides right;
        // equal x gives -1.
        n_DamagedDirectionSetter = transform.position.x > _DamagedVector.x ? 1 : -1;

        // The coroutine restarts on every knocking hit, so the stun is timed from the latest hit.
        if (_Coroutineknockback_Damaged != null)
        {
            StopCoroutine(_Coroutineknockback_Damaged);
        }
        _Coroutineknockback_Damaged = StartCoroutine(CoroutineKnockback_Damaged());
    }
    //넉백되는 실행
    public void StopKnockBack_Damage()
    {
        // Undoes KnockBack_Damaged and clears the request, so MoveOperation and Pattern_End stop
        // showing Damaged.
        b_isPlaying = true;
        b_Blocked_Move = false;
        b_Blocked_Flip = false;
        b_KnockBackDamaged_AddForce = false;
        b_isRequestedKnockBack = false;
        f_RequestedKnockBackPower_X = 0;
        f_RequestedKnockBackPower_Y = 0;
        _Mover.Idle();
    }
    //넉백시 힘도 함께 가해짐
    public void KnockBackDamaged_AddForce()
    {
        // Skipped only when both cliff flags are set. Otherwise velocity is zeroed, the monster
        // counts as airborne, and iTween slides it to a target with z set to 0. Example: at x 5
        // with power X 2, Y 1 and direction -1, the target is (3, y + 1).
        if (!b_isOnCliff_forKnockBack || !b_isOnCliff_forMoving)
        {
            _Mover.VelocityChange(Vector2.zero);
            b_isLanded = false;

            if (b_UseCustomKnockBack)
            {
                iTween.MoveTo(gameObject, new Vector3(transform.position.x + (v_CustomKnockBack.x * n_DamagedDirectionSetter), transform.position.y + v_CustomKnockBack.y), f_KnockBack_Damaged_ForceTime);
            }
            else
            {
                iTween.MoveTo(gameObject, new Vector3(transform.position.x + (f_KnockBack_Damaged_Power_X * n_DamagedDirectionSetter), transform.position.y + f_KnockBack_Damaged_Power_Y), f_KnockBack_Damaged_ForceTime);
            }
        }
    }
    public void KnockBackDamaged_AddForce(float x, float y, float time)
    {
        // A duration of zero or less becomes 0.1. The custom knockback still uses
        // f_KnockBack_Damaged_ForceTime and ignores x, y and time.
        if (time <= 0)
            time = 0.1f;
        if (!b_isOnCliff_forKnockBack || !b_isOnCliff_forMoving)
        {
            _Mover.VelocityChange(Vector2.zero);
            b_isLanded = false;

            if (b_UseCustomKnockBack)
            {
                iTween.MoveTo(gameObject, new Vector3(transform.position.x + (v_CustomKnockBack.x * n_DamagedDirectionSetter), transform.position.y + v_CustomKnockBack.y), f_KnockBack_Damaged_ForceTime);
            }
            else
            {
                iTween.MoveTo(gameObject, new Vector3(transform.position.x + (x * n_DamagedDirectionSetter), transform.position.y + y), time);
            }
        }
    }

    /// <summary>
    /// Invincibility is copied from the attacker in attack states and from the mover in Idle,
    /// Moving and FindDelaying. Damaged keeps the current values, and Dead, Special and None clear
    /// them.
    /// </summary>
    public void InvincibleCheck()
    {
        if(e_CurrentAction==E_Action.e_AttackReady|| e_CurrentAction == E_Action.e_Attacking|| e_CurrentAction == E_Action.e_AttackEnd)
        {
            b_isInvincible_Defend = _Attacker.b_isInvincible_Defend;
            b_isInvincible_Evade = _Attacker.b_isInvincible_Evade;
        }
        else if(e_CurrentAction == E_Action.e_Moving||e_CurrentAction == E_Action.e_Idle||e_CurrentAction == E_Action.e_FindDelaying)
        {
            b_isInvincible_Defend = _Mover.b_isInvincible_Defend;
            b_isInvincible_Evade = _Mover.b_isInvincible_Evade;
        }
        else if(e_CurrentAction == E_Action.e_Damaged)
        {

        }
        else
        {
            b_isInvincible_Defend = false;
            b_isInvincible_Evade = false;
        }


        // Evade monsters move the hurt collider to Monster_Evade outside attacks and, during
        // attacks, move the physics collider to Monster_Physics unless b_isPassMonster is set; the
        // hurt collider's layer stays unchanged during their attacks.
        if (_Mover.b_isEvadeMonster)
        {
            if (e_CurrentAction == E_Action.e_AttackReady || e_CurrentAction == E_Action.e_Attacking || e_CurrentAction == E_Action.e_AttackEnd)
            {
                if (b_isPassMonster)
                {

                }
                else
                {
                    ChangeLayerToMonsterPhysics(PhysicsCol);
                }
            }
            else
            {
                ChangeLayerToMonsterEvade(DamagedCol);
            }
        }
        else
        {
            // Other monsters keep the hurt collider on ObjMon_Hit and, unless passing, the physics
            // collider on Monster_Physics.
            ChangeLayerToMonsterHit(DamagedCol);
            if (b_isPassMonster)
            {

            }
            else
            {
                ChangeLayerToMonsterPhysics(PhysicsCol);
            }
        }
    }
    /// <summary>
    /// Each layer helper moves the given collider's GameObject, or the given object, to one named
    /// layer through LayerController; the blocker None helpers use Default.
    /// </summary>
    public void ChangeLayerToMonsterPhysics(Collider2D col)
    {
        LayerController.ChangeLayer(col.gameObject, "Monster_Physics");
    }
    public void ChangeLayerToMonsterPhysics_Evade(Collider2D col)
    {
        LayerController.ChangeLayer(col.gameObject, "Monster_Physics_Evade");
    }
    public void ChangeLayerToMonsterHit(Collider2D col)
    {
        LayerController.ChangeLayer(col.gameObject, "ObjMon_Hit");
    }
    public void ChangeLayerToMonsterEvade(Collider2D col)
    {
        LayerController.ChangeLayer(col.gameObject, "Monster_Evade");
    }
    public void ChangeLayerToBlocker(Collider2D col)
    {
        LayerController.ChangeLayer(col.gameObject, "Blocker");
    }
    public void ChangeLayerToBlocker(GameObject obj)
    {
        LayerController.ChangeLayer(obj, "Blocker");
    }
    public void ChangeLayerToBlocker_Player(Collider2D col)
    {
        LayerController.ChangeLayer(col.gameObject, "Blocker_Player");
    }
    public void ChangeLayerToBlocker_Player(GameObject obj)
    {
        LayerController.ChangeLayer(obj, "Blocker_Player");
    }
    public void ChangeLayerToBlocker_Evadeable(Collider2D col)
    {
        LayerController.ChangeLayer(col.gameObject, "Blocker_Evadeable");
    }
    public void ChangeLayerToBlocker_Evadeable(GameObject obj)
    {
        LayerController.ChangeLayer(obj, "Blocker_Evadeable");
    }
    public void ChangeLayerToBlocker_None(Collider2D col)
    {
        LayerController.ChangeLayer(col.gameObject, "Default");
    }
    public void ChangeLayerToBlocker_None(GameObject obj)
    {
        LayerController.ChangeLayer(obj, "Default");
    }

    /// <summary>
    /// Takes an index into the effector's sfx_ForAnim list; an index outside that list throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void PlayAudioForAnim(int n_Audio)
    {
        _Effector.PlayAudio(_Effector.sfx_ForAnim[n_Audio].str_FmodSFX_Loc);
    }



    /// <summary>
    /// forceNextActions=================
    /// </summary>

    //===== Monster연계기=====

    private bool HasOtherPattern(int _patternNo)
    {
        // Tells whether the current action offers anything besides attack _patternNo: any Move
        // pattern, or an Attack with a different number, with a positive weight counts.
        PatternData[] patterns = actiondata[n_CurrentAction].patterndata;
        int n_PercentSum = 0;
        // The scan stops once the weights seen reach 100, because a roll of 0 to 99 cannot pick
        // later entries. Example: weights 100 (attack 2) then 50 (attack 3) with _patternNo 2
        // gives false.
        for (int i = 0; i < patterns.Length && n_PercentSum < 100; i++)
        {
            if ((patterns[i].e_PatternType != E_PatternType.Attack || patterns[i].n_PatternNo != _patternNo) && patterns[i].n_PatternPercent > 0)
            {
                return true;
            }
            n_PercentSum += patterns[i].n_PatternPercent;
        }
        return false;
    }

    private void ChangeCurrentPattern(int _pattern)
    {
        n_CurrentPattern = _pattern;
    }
    private void ChangeNextPattern(int _pattern)
    {
        n_NextPattern = _pattern;
    }
    /// <summary>
    /// Switches the areas of ActionData 0 up to n_forceAction.Length - 2. Example: with
    /// n_forceAction of length 3, areas 0 and 1 are switched.
    /// </summary>
    public void SetAllForceFinder(bool _TF)
    {
        for (int i = 0; i < n_forceAction.Length - 1; i++)
        {
            actiondata[i].col_FindPlayerArea.gameObject.SetActive(_TF);
        }
    }
    /// <summary>
    /// A null area or an index past the end of actiondata throws.
    /// </summary>
    public void SetFinder(int _finderNo, bool _TF)
    {
        actiondata[_finderNo].col_FindPlayerArea.gameObject.SetActive(_TF);
    }
    /// <summary>
    /// Opens one detection area for a limited time. Other force areas are closed, the chosen one is
    /// opened, b_LastPatternForced is set, and a restarted coroutine closes it again;
    /// f_NextActionRequestedTime must be set before this call.
    /// </summary>
    public void ForceNextPattern(int _finderNo)
    {
        SetAllForceFinder(false);
        _ForceActionfinderno = _finderNo;
        b_LastPatternForced = true;
        SetFinder(_ForceActionfinderno, true);


        // Any earlier countdown is stopped first, so a new forced area is not closed early by the
        // previous timer.
        if (_CoroutineEndForceNextPattern != null)
        {
            StopCoroutine(_CoroutineEndForceNextPattern);
        }
        _CoroutineEndForceNextPattern = StartCoroutine(CoroutineEndForceNextPattern());
    }
    public IEnumerator CoroutineEndForceNextPattern()
    {
        // Uses the same scaled timer as the knockback coroutine; a stoptime of zero keeps the area
        // open.
        float timer = 0;
        while (f_NextActionRequestedTime.AisBiggerThanB(timer))
        {
            timer += Time.deltaTime * _Mover.stoptime * Time.timeScale;
            yield return null;
        }

        // Closes only the area this call opened and clears the forced flag.
        SetFinder(_ForceActionfinderno, false);
        b_LastPatternForced = false;

    }

    /// <summary>
    /// Spectrum=================
    /// </summary>
    public void Spe_ShowBossHP()
    {
        // When the player's b_SpeShowBossHP is set, this claims the shared panel if no monster
        // owns it, shows it, and restarts the hide timer by name, so every qualifying hit keeps
        // the bar visible for another f_ShowBossHPTime.
        if (Singleton<PlayerBase>.Instance._Status.b_SpeShowBossHP)
        {
            if (ShowBossHP.monster == null)
                ShowBossHP.monster = this;

            OnShowBossHP();
            CancelInvoke("OffShowBossHP");
            Invoke("OffShowBossHP", f_ShowBossHPTime);
        }
            
    }

    public void OnShowBossHP()
    {
        if (!ShowBossHP.gameObject.active)
        {
            ShowBossHP.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Hides the panel but keeps ShowBossHP.monster, so the monster that claimed it still owns it.
    /// </summary>
    public void OffShowBossHP()
    {
        ShowBossHP.gameObject.SetActive(false);
    }
}

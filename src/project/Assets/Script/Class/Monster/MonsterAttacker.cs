/*
 * Runs a monster's attack patterns. Each pattern is an ordered array of timed processes, and
 * PatternAction steps through them on a shared timer while it sets the monster's attack state, its
 * armor and invincibility flags, and whether it may turn. Start resolves any attack objects that
 * live elsewhere in the scene, binds them to this monster and deactivates them. After that, attack
 * objects are switched on by BasicAttack and switched off by a coroutine once their attack time
 * runs out. Movement during a process runs through StartProcessMove, ProcessMove and
 * StopProcessMove, and Teleport moves the monster by one of four rules. The timed body of
 * PatternAction runs only while the current process has b_isProcessing set. Inside this class that
 * flag is only moved from one process to the next.
 */
using UnityEngine;
using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;

public class MonsterAttacker : MonoBehaviour {

    private MonsterBase mMonster;
    /// <summary>
    /// Looks up the MonsterBase on this object on first access and caches it. Start already reads
    /// it through FindOuterAttackCol.
    /// </summary>
    public MonsterBase monster
    {
        get
        {
            if (mMonster == null)
            {
                mMonster = GetComponent<MonsterBase>();
            }
            return mMonster;
        }
    }

    /// <summary>
    /// A serialized value type. Currentprocess() and any other read of an element return a copy, so
    /// a change that must persist has to be written through monsterattack[i].attackprocess[j]
    /// directly, as this class does.
    /// </summary>
    [System.Serializable]       //패턴의 공격 파트
    public struct MonsterAttack
    {
        [Header("패턴의 정보")]
        [Tooltip("기술명 (굳이 필요하진 않음)")]
        public string str_AttackName;

        [Tooltip("방향전환을 안하는 타입")]
        public bool b_UseBlockFlip;

        [Tooltip("플레이어를 무시하고 지나가는 타입")]
        public bool b_UsePlayerPassing;

        [Tooltip("벽을 감지하지 않고 전진하는 타입 (벽에 막히기는 함)")]
        public bool b_UseIgnoreWallBlock;

        [Tooltip("절벽을 감지하지 않고 전진하는 타입 (절벽에서 떨어짐)")]
        public bool b_UseIgnoreCliffBlock;

        [Tooltip("패턴이 끝나고 다른 행동을 하지 않는 시간 (후딜이랑은 좀 다름)")]
        public float f_EndPatternTime;

        [Header("순차적으로 행동함")]
        [Tooltip("현재 프로세스")]
        public int n_CurrentProcess;
        public AttackProcess[] attackprocess;


        [Header("다음 패턴 강제")]
        [Tooltip("다음 패턴 강제 사용 여부")]
        public bool b_UseForceNextPattern;

        [Tooltip("패턴 후 사용할 패턴 (0이 기본)")]
        public int n_ForceNextActionTo;

        [Tooltip("액션을 켜두는 시간")]
        public float f_ForceNextActionTime;
    }

    [System.Serializable]       //패턴의 공격의 소 모듈 파트
    public struct AttackProcess
    {

        [Tooltip("행동 이름 (굳이 필요하진 않음)")]
        public string str_ProcessName;

        [Tooltip("현재 행동중")]
        public bool b_isProcessing;

        [Tooltip("행동 애니메이션 이름")]
        public string str_ProcessAnimName;

        /// <summary>
        /// The timer counts up to this value before the pattern advances. b_UseUntilAttach replaces
        /// it with 0 or 9999 depending on contact.
        /// </summary>
        public BlockerType blockertype;

        [Tooltip("슈퍼아머 (넉백 미사용)")]
        public bool b_isSuperArmor;

        [Tooltip("무적 (타격됨)")]
        public bool b_isInvincible_Defend;

        [Tooltip("무적 (타격안됨)")]
        public bool b_isInvincible_Evade;

        [Tooltip("실행중인 액션과 지금 액션이 다른경우 행동을 취소함")]
        public bool b_UseCancelActionWhenActionDiffrent;

        [Tooltip("범위 내에 있으면 이 프로세스를 계속 실행함 (processtime 무용)")]
        public bool b_LoopThisProcessOnRange;

        [Tooltip("범위의 번호")]
        public int n_LoopThisProcessOnRange;

        [Tooltip("행동 시간")]
        public float f_Process_Time;

        [Header("프로세스 중 이동")]
        [Tooltip("전진 했음")]
        public bool b_AfterProcessMove;

        [Tooltip("전진 속도")]
        public Vector2 v_ProcessMove_Speed;

        [Tooltip("전진 시간")]
        public float f_ProcessMove_Time;

        
        [Header("벽에 닿을때까지 이동")]
        [Tooltip("(행동시간, 전진시간 99999됨, 전진속도 없으면 안됨)")]
        public bool b_UseUntilAttach;

        [Tooltip("둘중하나 반드시 선택")]
        public bool b_CheckAttachWall;
        /// <summary>
        /// Index into monster._Mover.WallChecker. It is read every frame by Update while this
        /// process is current.
        /// </summary>
        public int n_WallCheckerNo;

        [Tooltip("둘중하나 반드시 선택")]
        public bool b_CheckAttachGround;
        public int n_GroundCheckerNo;

        [Header("공격판정이 있으면 쓰는거")]
        [Tooltip("공격 범위")]
        public GameObject Go_Attacker;

        [Tooltip("외부에 있는거 찾기")]
        public bool b_FindOuterObj;

        [Tooltip("내부에 있는거 말고 맵에 설치되어 있는거 찾기")]
        public string str_OuterObjName;

        [Tooltip("공격 판정 시간")]
        public float f_AttackTime;

        [Tooltip("데미지")]
        public int n_AttackDamage;


        [Header("슈터에만 쓰는거")]
        [Tooltip("조준만 하기")]
        public bool b_isOnlyAim;

        [Header("텔레포트")]
        [Tooltip("텔레포트 사용")]
        public bool b_UseTeleport;

        [Tooltip("플레이어 위치로")]
        public bool b_TeleportToPlayer;
        public bool b_TeleportToPlayersBack;
        public Vector2 v_TeleportToPlayerOffset;
        public GameObject Tr_ToPlayerTeleportPos;

        [Tooltip("지정된 위치 사용")]
        public bool b_UseStaticPosition;       //지정된 위치로
        [Tooltip("지정된 위치")]
        public GameObject[] Tr_StaticTeleportPos;

        [Tooltip("씬에서 위치 받아와서 사용")]
        public bool b_UseScenePosition;       //씬에 있는 위치로
        /// <summary>
        /// Object names resolved with GameObject.Find the first time this process teleports. The
        /// results are cached into Tr_SceneTeleportPos.
        /// </summary>
        public string[] str_OuterTeleportPos;
        public Transform[] Tr_SceneTeleportPos;

        [Tooltip("플레이어와 가장 먼 곳으로 이동")]
        public bool b_UseTeleportToFarthest;

        [Tooltip("텔레포트 하는 거리")]
        public Vector2 v_TeleportLength;   //텔포 하는 거리
        private Vector2 v_OriginalPos;

        public bool b_UseTurnToPlayer;

        public bool b_UseGroundTeleport;


        [Header("카메라 Shake")]
        [Tooltip("카메라 Shake 사용. Animation Function으로 사용")]
        public bool b_UseCameraShake;
        public ShakePreset ShakeData;  // our shake preset
    }

    #region 글로벌 변수
    public MonsterAttack[] monsterattack;       //패턴의 이름, 딜레이, 전후딜레이등 저장
    public int n_CurrentAttackPattern;      //현재 패턴 넘버

    /// <summary>
    /// Time spent in the current process, scaled by monster._Mover.stoptime. It is reset to 0 on
    /// every advance, loop and end.
    /// </summary>
    public float f_PatternTimer;        //공격의 시간에 쓰일 변수
   
    [Header("프로세스 중 전진")]
    public bool b_ProcessMove_Start;        //공격이 시작하면 전진
    public Vector2 v_ProcessMovePower;      //전진하는 파워
    /// <summary>
    /// Set by ProcessMove and cleared by StopProcessMove. While it is true, PatternAction will not
    /// start another move.
    /// </summary>
    public bool b_isProcessMoving;      //현재 전진중
    public bool b_Blocked_ProcessMove;      //전진을 막음

    [Header("슈퍼아머")]
    public bool b_isSuperArmor;     //슈퍼아머 적용중

    [Header("프로세스 중 무적")]
    public bool b_isInvincible_Defend;      //무적 (타격됨) 적용중
    public bool b_isInvincible_Evade;       //무적 (타격안됨) 적용중

    [Header("뒤돌아보기 막기")]
    public bool b_Blocked_Flip;     //방향전환을 막음
    private bool tmpblocked_flip;

    [Header("벽까지 공격이동 확인용")]
    public bool b_AttachedWall = false;
    public bool b_AttachedGround = false;

    /// <summary>
    /// Target duration for the current process, recomputed on every PatternAction frame.
    /// </summary>
    private float tmp_processtime = 0;
    //------------------------------일회성 체크
    private int n_PastAttackPattern;        //deadtime 에 실행하기 위해서 현재 패턴을 저장.
    private int n_PastProcess;  //deadtime 에 실행하기 위해서 현재 프로세스를 저장.

    //------------------------------------코루틴 저장------------------------
    public Coroutine _CoroutineAttackRemain;        //모든 공격의 판정을 위한 코루틴
    public Coroutine _CoroutineProcessMove;     //프로세스의 전진
    #endregion

    #region 상태함수

    // Use this for initialization
    void Start () {
        // Runs once. Each outer attack object is found, bound to this monster and switched off
        // before any pattern can use it.
        FindOuterAttackCol();       //처음에 한번만 실체화 시킴
    }

    //------------------상태가 바꾸는 속도에 특수한 옵션이 있으면 Update에서 항상 체크해줌
    void Update()
    {
        // Skipping an empty pattern list keeps Currentprocess from indexing into nothing. Beyond
        // that, the current pattern must hold at least one process.
        if(monsterattack.Length > 0)
        {
            //------------------벽/땅 닿음 확인
            if (Currentprocess().b_UseUntilAttach)
            {
                if (Currentprocess().b_CheckAttachWall)
                {
                    if (monster._Mover.WallChecker[Currentprocess().n_WallCheckerNo].b_isOnWall)
                    {
                        b_AttachedWall = true;
                    }
                }
                if (Currentprocess().b_CheckAttachGround)
                {
                    if (monster._Mover.GroundChecker[Currentprocess().n_GroundCheckerNo].b_isOnGround)
                    {
                        b_AttachedGround = true;
                    }
                }
            }
        }
        
    }
    #endregion

    #region 패턴 보조 테이블
    //-------------------------------PatternAction에 실행할 소 모듈 체크------------------------
    public AttackProcess Currentprocess()       //현재 실행중인 프로세스 받아옴
    {
        // Returns a copy of the struct. Setting a field on the result changes nothing stored,
        // although reference members such as Go_Attacker still point at the same objects.
        return monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess];
    }
    
    #endregion

    #region 패턴 진행 테이블
    private void FindOuterAttackCol()        //실행 초기단계에서 외부에 있는 공격의 Confiner를 받도록 한다.
    {
        // Walks every process of every pattern. GameObject.Find returns only active objects, so an
        // outer object that is inactive at this point is reported as missing.
        for (int i = 0; i < monsterattack.Length; i++)
        {
            for (int j = 0; j < monsterattack[i].attackprocess.Length; j++)
            {
                if (monsterattack[i].attackprocess[j].b_FindOuterObj)
                {
                    if(GameObject.Find(monsterattack[i].attackprocess[j].str_OuterObjName))     //찾는 이름이 있으면 집어 넣는다.
                    { 
                        monsterattack[i].attackprocess[j].Go_Attacker = GameObject.Find(monsterattack[i].attackprocess[j].str_OuterObjName);

                        // Binds a BulletShooter on the found object to this monster.
                        // GetComponentInChildren also searches the object itself, so the next
                        // block also reaches a shooter one level down or deeper.
                        if (monsterattack[i].attackprocess[j].Go_Attacker.GetComponent<BulletShooter>())
                        {
                            monsterattack[i].attackprocess[j].Go_Attacker.GetComponent<BulletShooter>().monster = monster;
                            monsterattack[i].attackprocess[j].Go_Attacker.GetComponent<BulletShooter>().b_isAfterMonsterConnected = true;
                        }
                        if (monsterattack[i].attackprocess[j].Go_Attacker.GetComponentInChildren<BulletShooter>())
                        {
                            monsterattack[i].attackprocess[j].Go_Attacker.GetComponentInChildren<BulletShooter>().monster = monster;
                            monsterattack[i].attackprocess[j].Go_Attacker.GetComponentInChildren<BulletShooter>().b_isAfterMonsterConnected = true;
                        }
                        if (monsterattack[i].attackprocess[j].Go_Attacker.GetComponent<MonsterRage>())
                        {
                            monsterattack[i].attackprocess[j].Go_Attacker.GetComponent<MonsterRage>().b_isAfterMonsterConnected = true;
                        }
                        // Starts switched off. BasicAttack turns it on only when its process
                        // fires.
                        monsterattack[i].attackprocess[j].Go_Attacker.SetActive(false);
                    }
                    else
                    {
                        Debug.LogError("해당하는 이름의 오브젝트가 없음");
                    }
                    
                }
            }
        }
    }


    public void CancelAction()      //자신의 실시간 행동이 새로운 행동으로 바뀌면 행동을 변경
    {
        // Applies only to processes that opt in. When the monster's real-time action has moved
        // away from its current action, the pattern ends immediately and the monster picks and
        // readies its next action.
        if (Currentprocess().b_UseCancelActionWhenActionDiffrent)
        {

            if(monster.n_RealTimeAction != monster.n_CurrentAction)
            {
                EndProgress();      //행동 종료
                monster.PlayerCheckOperation();     //다음 행동 설정
                monster.Set_Next_Action();
                monster.SetActionReady(true);     //다음행동 패턴 재준비
            }
        }
    }

    public void PatternAction()      //현재 패턴의 행동 진행파트
    {
        // Starts the process's move once. b_AfterProcessMove stops this from repeating each frame,
        // and b_isProcessMoving stops it while a move is still under way.
        if(!b_isProcessMoving)
        {
            if(!Currentprocess().b_AfterProcessMove)
            {
                StartProcessMove();     // 프로세스 이동
            }
        }
        if (Currentprocess().b_isProcessing)
        {
            //--------------------소 모듈 레벨에서 모듈 보정-------------
            if (monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].b_UseTurnToPlayer)
            {
                b_Blocked_Flip = false;
                if (monster._Mover.b_PlayerIsRight)
                {
                    monster._Mover.FlipTo(true);
                }
                else
                {
                    monster._Mover.FlipTo(false);
                }
            }
            else if(monsterattack[n_CurrentAttackPattern].b_UseBlockFlip)
            {
                b_Blocked_Flip = true;
            }
            else
            {
                b_Blocked_Flip = false;
            }

            //--------------------소 모듈 processing상태 확인
            if (monsterattack[n_CurrentAttackPattern].n_CurrentProcess == 0)       //채널링 구간
            {
                if (monsterattack[n_CurrentAttackPattern].b_UseBlockFlip)
                {
                    b_Blocked_Flip = true;      //채널이 시작할때 방향은 고정 (뒤돌아보지 않음)
                }
                else
                {
                    b_Blocked_Flip = false;
                }
                monster.SetState(MonsterBase.E_Action.e_AttackReady);
                
            }
            else if (monsterattack[n_CurrentAttackPattern].n_CurrentProcess == monsterattack[n_CurrentAttackPattern].attackprocess.Length -1)    //딜레이 구간
            {
                monster.SetState(MonsterBase.E_Action.e_AttackEnd);
                
            }
            else                                                                                                                 //실체화 구간
            {
                monster.SetState(MonsterBase.E_Action.e_Attacking);             
            }

            //--------------------패턴 그룹 처리
            if (Currentprocess().b_isSuperArmor)
            {
                b_isSuperArmor = true;
            }
            else
            {
                b_isSuperArmor = false;
            }

            if (Currentprocess().b_isInvincible_Defend)
            {
                b_isInvincible_Defend = true;
            }
            else
            {
                b_isInvincible_Defend = false;
            }

            if (Currentprocess().b_isInvincible_Evade)
            {
                b_isInvincible_Evade = true;
            }
            else
            {
                b_isInvincible_Evade = false;
            }

            //--------------------소 모듈 그룹 처리
            f_PatternTimer += Time.deltaTime * monster._Mover.stoptime;//시간에 따라 타이머 증가.
                                                                       //증가하다보면 프로세스가 바뀐다.

            if (Currentprocess().b_UseUntilAttach)
            {
                if(Currentprocess().b_CheckAttachWall)
                {
                    if(b_AttachedWall)
                    {
                        tmp_processtime = 0;
                    }
                    else
                    {
                        tmp_processtime = 9999;
                    }
                }
                if (Currentprocess().b_CheckAttachGround)
                {
                    if (b_AttachedGround)
                    {
                        tmp_processtime = 0;
                    }
                    else
                    {
                        tmp_processtime = 9999;
                    }
                }
            }
            else
            {
                tmp_processtime = Currentprocess().f_Process_Time;
            }

            //-------------------프로세스 루프 경우
            if (Currentprocess().b_LoopThisProcessOnRange)
            {
                if (monster.actiondata[Currentprocess().n_LoopThisProcessOnRange].col_FindPlayerArea.b_isPlayerOn)
                {
                    if (CustomMath.AisBiggerThanB(f_PatternTimer, tmp_processtime))
                    {
                        if (monsterattack[n_CurrentAttackPattern].n_CurrentProcess < monsterattack[n_CurrentAttackPattern].attackprocess.Length - 1)
                        {
                            monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].b_isProcessing = false;
                            monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].b_AfterProcessMove = false;
                            f_PatternTimer = 0; //딜레이 타이머 초기화
                            monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].b_isProcessing = true;
                        }
                        else
                        {
                            // Once the last process is reached, expiring ends the pattern even
                            // while the player is in range.
                            EndProgress();
                        }
                    }
                }
                else
                {
                    // With the player outside the range, the process behaves like a normal one and
                    // advances.
                    if (CustomMath.AisBiggerThanB(f_PatternTimer, tmp_processtime))
                    {
                        if (monsterattack[n_CurrentAttackPattern].n_CurrentProcess < monsterattack[n_CurrentAttackPattern].attackprocess.Length - 1)
                        {
                            monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].b_isProcessing = false;
                            monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].b_AfterProcessMove = false;
                            monsterattack[n_CurrentAttackPattern].n_CurrentProcess += 1;

                            monster._Effector.AnimOperation();  //총알 나가는거 표현

                            f_PatternTimer = 0; //딜레이 타이머 초기화
                            monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].b_isProcessing = true;
                        }
                        else
                        {
                            EndProgress();
                        }
                    }
                }
            }
            //-------------------소 모듈을 다음으로 바꾸고 시간을 초기화. 마지막 소 모듈이면 종료하는 메소드 실행
            else
            {
                // Example with process times 0.5, 1.0 and 0.3 and stoptime 1: the pattern moves to
                // index 1 once the timer passes 0.5 and to index 2 once it passes 1.0 again. When
                // index 2 expires, EndProgress runs.
                if (CustomMath.AisBiggerThanB(f_PatternTimer, tmp_processtime)) 
                {
                    if (monsterattack[n_CurrentAttackPattern].n_CurrentProcess < monsterattack[n_CurrentAttackPattern].attackprocess.Length - 1)
                    {
                        monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].b_isProcessing = false;
                        monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].b_AfterProcessMove = false;
                        // The old process is marked finished before the index moves, and the new
                        // process is marked active after the move.
                        monsterattack[n_CurrentAttackPattern].n_CurrentProcess += 1;

                        monster._Effector.AnimOperation();  //총알 나가는거 표현

                        f_PatternTimer = 0; //딜레이 타이머 초기화
                        monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].b_isProcessing = true;
                    }
                    else
                    {
                        EndProgress();
                    }
                }
            }
        }
    }

    public void EndAllProcess()       //setactionready를 돌려서 모든 패턴의 모듈의 상태를 초기화시킨다
    {
        // Sets every pattern back to its first process with no process active. EndAllAttack only
        // switches off the attack objects of the pattern that fired last.
        for (int m = 0; m < monsterattack.Length; m++)
        {
            for (int i = 0; i < monsterattack[m].attackprocess.Length; i++)
            {
                monsterattack[m].attackprocess[i].b_isProcessing = false;                                        //소 모듈 종료
            }
            monsterattack[m].n_CurrentProcess = 0;                                                       //소 모듈 초기화
        }
        EndAllAttack();

        b_Blocked_Flip = false;     //방향전환 재설정
    }

    public void EndProgress()       //현재 패턴의 모든 모듈 끔
    {
        // Only the current process's flag is cleared here. The index and timer reset so the next
        // run of this pattern starts from its channel phase.
        monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].b_isProcessing = false;
        monsterattack[n_CurrentAttackPattern].n_CurrentProcess = 0;
        f_PatternTimer = 0;     //타이머 초기화 1

        // Clears the contact latches so the next move-until-contact process does not end at once.
        b_AttachedWall = false;
        b_AttachedGround = false;

        // Hands control back to the monster after this pattern's state has been reset.
        monster.Pattern_End();   //현재 패턴의 정보를 다 끄고 다음 행동의 준비 단계로 들어간다.

        b_Blocked_Flip = false;     //방향전환 재설정
    }
    #endregion

    #region 모듈 보조 테이블
    //-------------------------------------------소 모듈 공격파트--------------------------
    public void BasicAttack()       //공격오브젝트가 켜지면 죽음시간 끝날때 모듈 종료하는 메소드
    {
        // The pattern is recorded even when the process has no attack object, so a later
        // EndAllAttack acts on this pattern.
        n_PastAttackPattern = n_CurrentAttackPattern;
        if (Currentprocess().Go_Attacker)
        {
            n_PastProcess = monsterattack[n_CurrentAttackPattern].n_CurrentProcess;     //deadtime 에 실행하기 위해서 현재 프로세스를 저장.

            if (Currentprocess().Go_Attacker.GetComponent<BulletShooter>())
            {
                // A shooter on a process marked aim-only is set to aim, and every other shooter is
                // set to fire. The flag is set before activation so the shooter starts in the
                // right mode.
                if (Currentprocess().b_isOnlyAim)
                {
                    Currentprocess().Go_Attacker.GetComponent<BulletShooter>().b_isAim = true;
                }
                else
                {
                    Currentprocess().Go_Attacker.GetComponent<BulletShooter>().b_isAim = false;
                }
                
            }
            
            Currentprocess().Go_Attacker.SetActive(true);
            // Only one timeout runs at a time. A new call restarts it and measures from now, and
            // the attack object switched off at the end is the one recorded at the latest call.
            if (_CoroutineAttackRemain != null)
            {

                StopCoroutine(_CoroutineAttackRemain);
            }
            _CoroutineAttackRemain = StartCoroutine(CoroutineAttackRemain());
        }
    }
    public void EndBasicAttack()
    {
        // Switches off only the attack object recorded by the last BasicAttack call.
        if (monsterattack[n_PastAttackPattern].attackprocess[n_PastProcess].Go_Attacker)
        {
            monsterattack[n_PastAttackPattern].attackprocess[n_PastProcess].Go_Attacker.SetActive(false);
        }
    }
    public void EndAllAttack()      //모든 공격을 다 끔
    {
        // Switches off every attack object in the last fired pattern, including ones that were
        // never turned on.
        for (int i = 0; i < monsterattack[n_PastAttackPattern].attackprocess.Length; i++)
        {
            if (monsterattack[n_PastAttackPattern].attackprocess[i].Go_Attacker)
            {
                monsterattack[n_PastAttackPattern].attackprocess[i].Go_Attacker.SetActive(false);
            }
        }
    }
    public IEnumerator CoroutineAttackRemain()
    {
        float timer = 0;
        // Counts up to the recorded process's f_AttackTime. Each frame it adds deltaTime times
        // stoptime times timeScale, so a stoptime of 0 holds the attack on indefinitely.
        while (CustomMath.AisBiggerThanB(monsterattack[n_PastAttackPattern].attackprocess[n_PastProcess].f_AttackTime, timer))
        {
            timer += Time.deltaTime * monster._Mover.stoptime * Time.timeScale;
            yield return null;
        }
        EndBasicAttack();
    }

    //-------------------------------------------소 모듈 전진 파트
    public IEnumerator CoroutineProcessMove()
    {
        float timer = 0;
        // The limit is read from Currentprocess() on every frame. If the pattern advances
        // mid-move, the new process's f_ProcessMove_Time becomes the limit.
        while (CustomMath.AisBiggerThanB(Currentprocess().f_ProcessMove_Time, timer))
        {
            timer += Time.deltaTime * monster._Mover.stoptime * Time.timeScale;
            yield return null;
        }
        StopProcessMove();
    }
    /// <summary>
    /// Marks the move as begun and starts its duration timer. Velocity is not applied here:
    /// ProcessMove applies it from the current process's speed.
    /// </summary>
    public void StartProcessMove()
    {
        b_ProcessMove_Start = true;
        // Written through the array because Currentprocess() returns a copy. This flag is what
        // keeps PatternAction from calling here again for the same process.
        monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].b_AfterProcessMove = true;
        if (_CoroutineProcessMove != null)
        {
            StopCoroutine(_CoroutineProcessMove);
        }
        _CoroutineProcessMove = StartCoroutine(CoroutineProcessMove());
    }
    /// <summary>
    /// The x speed is mirrored to match the facing direction. Grounded monsters get an extra 1
    /// pulled off y, so a speed of (5, 0) facing left becomes a velocity of (-5, -1).
    /// </summary>
    public void ProcessMove()       //공격모션 진행시 전진
    {
        v_ProcessMovePower = Currentprocess().v_ProcessMove_Speed;
        if (monster._Mover.b_isFacingRight)
        {
            if (monster._Mover.b_isFlying == true)
            {
                monster._Mover.VelocityChange(v_ProcessMovePower.x, v_ProcessMovePower.y);
            }
            else
            {
                monster._Mover.VelocityChange(v_ProcessMovePower.x, v_ProcessMovePower.y - 1);
            }
        }
        else
        {
            if (monster._Mover.b_isFlying == true)
            {
                monster._Mover.VelocityChange(v_ProcessMovePower.x * -1, v_ProcessMovePower.y);
            }
            else
            {
                monster._Mover.VelocityChange(v_ProcessMovePower.x * -1, v_ProcessMovePower.y - 1);
            }
        }
        // Tells PatternAction a move is under way, so it will not start another.
        b_isProcessMoving = true;
    }
    public void StopProcessMove()
    {
        b_isProcessMoving = false;
        // Stops the monster dead and clears the move marker on every process of every pattern, so
        // any later process can start its move again.
        monster._Mover.VelocityChange(Vector2.zero);
        b_ProcessMove_Start = false;

        for (int m = 0; m < monsterattack.Length; m++)
        {
            for (int i = 0; i < monsterattack[m].attackprocess.Length; i++)
            {
                monsterattack[m].attackprocess[i].b_AfterProcessMove = false;
            }
        }
    }
    public void BlockProcessMove()
    {
        // Only sets the flag. Nothing in this class reads it.
        b_Blocked_ProcessMove = true;
    }
    public void UnBlockProcessMove()
    {
        b_Blocked_ProcessMove = false;
    }

    //-------------------------------------------소 모듈 텔레포트 파트
    public void Teleport()   //텔레포트
    {
        // 1 when facing right and -1 when facing left. It mirrors horizontal offsets toward the
        // facing side.
        int tmp_LRType = 0;
        if(monster._Mover.b_isFacingRight)
        {
            tmp_LRType = 1;
        }
        else
        {
            tmp_LRType = -1;
        }

        Vector2 v_TeleportPos;      //플레이어테이블 텔포 

        // A ground teleport keeps this monster's own height plus the y offset. Otherwise the y
        // offset is measured from the player's height. For example, with the player at (10, 2), an
        // offset of (3, 1), facing left and the monster at y 0, a ground teleport gives (7, 1).
        if(Currentprocess().b_UseGroundTeleport)
        {
            v_TeleportPos = new Vector2(PlayerBase.Instance.transform.position.x + Currentprocess().v_TeleportToPlayerOffset.x * tmp_LRType, transform.position.y + Currentprocess().v_TeleportToPlayerOffset.y);
        }
        else
        {
            v_TeleportPos = new Vector2(PlayerBase.Instance.transform.position.x + Currentprocess().v_TeleportToPlayerOffset.x * tmp_LRType, PlayerBase.Instance.transform.position.y + Currentprocess().v_TeleportToPlayerOffset.y);
        }


        if (Currentprocess().b_TeleportToPlayer)
        {
            if (Currentprocess().b_TeleportToPlayersBack)
            {
                // Moves the checker object's localPosition to the spot behind the player, using
                // the negated player n_LRType, then reads its WallChecker. If that spot is flagged
                // as a wall, the monster goes onto the player's own position instead.
                Currentprocess().Tr_ToPlayerTeleportPos.transform.localPosition = new Vector2((PlayerBase.Instance.transform.position.x + Currentprocess().v_TeleportToPlayerOffset.x * PlayerBase.Instance._Mover.n_LRType * -1), v_TeleportPos.y);

                if (!Currentprocess().Tr_ToPlayerTeleportPos.GetComponent<WallChecker>().b_isOnWall)
                {
                    gameObject.transform.position = new Vector2((PlayerBase.Instance.transform.position.x + Currentprocess().v_TeleportToPlayerOffset.x * PlayerBase.Instance._Mover.n_LRType * -1), v_TeleportPos.y);
                }
                else
                {
                    gameObject.transform.position = PlayerBase.Instance.transform.position;
                }
            }
            else
            {
                gameObject.transform.position = v_TeleportPos;
            }
                  
        }
        else if (Currentprocess().b_UseStaticPosition)
        {
            // Random.Range with integers excludes its upper bound, so every index of the array can
            // be chosen. The array must not be empty.
            int Num = Random.Range(0, Currentprocess().Tr_StaticTeleportPos.Length);
            if (!Currentprocess().Tr_StaticTeleportPos[Num].GetComponent<WallChecker>().b_isOnWall)     //해당하는 자리에 벽이 있으면 다시 텔포
            {
                gameObject.transform.position = Currentprocess().Tr_StaticTeleportPos[Num].transform.position;
            }
            else
            {
                // If the random spot is walled but at least one spot is free, Teleport calls
                // itself to draw again until it picks a free spot. If every spot is walled, the
                // monster stays where it is.
                for (int i = 0; i < Currentprocess().Tr_StaticTeleportPos.Length; i++)
                {
                    if (!Currentprocess().Tr_StaticTeleportPos[i].GetComponent<WallChecker>().b_isOnWall)
                    {
                        Teleport();     //재 텔포
                        break;
                    }
                }
            }
            
        }
        else if (Currentprocess().b_UseScenePosition)
        {
            // The scene names are resolved once and cached through the array. Every name must
            // match an active object, or the .transform read fails.
            if (Currentprocess().Tr_SceneTeleportPos == null || Currentprocess().Tr_SceneTeleportPos.Length < 1)       //다수의 텔포 포지션이 비어있으면 실행
            {
                monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].Tr_SceneTeleportPos = new Transform[Currentprocess().str_OuterTeleportPos.Length];

                for (int i = 0; i < Currentprocess().str_OuterTeleportPos.Length; i++)
                {
                    monsterattack[n_CurrentAttackPattern].attackprocess[monsterattack[n_CurrentAttackPattern].n_CurrentProcess].Tr_SceneTeleportPos[i] = GameObject.Find(Currentprocess().str_OuterTeleportPos[i]).transform;
                }
            }

            if (Currentprocess().b_UseTeleportToFarthest)
            {
                // Picks the spot farthest from the player. If every spot is at distance 0, index 0
                // is used.
                float Num = 0f;
                float TempDistance = 0;
                int Index = 0;
                for (int i = 0; i < Currentprocess().Tr_SceneTeleportPos.Length; i++)
                {
                    TempDistance = Vector2.Distance(Currentprocess().Tr_SceneTeleportPos[i].position, PlayerBase.Instance.transform.position);

                    if (TempDistance > Num)
                    {
                        Num = TempDistance;
                        Index = i;
                    }
                }
                gameObject.transform.position = Currentprocess().Tr_SceneTeleportPos[Index].transform.position;
            }
            else
            {
                int Num = Random.Range(0, Currentprocess().Tr_SceneTeleportPos.Length);
                gameObject.transform.position = Currentprocess().Tr_SceneTeleportPos[Num].transform.position;
            }
        }
        else
        {
            // With no target rule set, the monster moves by v_TeleportLength relative to itself,
            // with x mirrored by facing. Z is forced to 0.
            transform.position = new Vector3(transform.position.x + Currentprocess().v_TeleportLength.x * tmp_LRType, transform.position.y + Currentprocess().v_TeleportLength.y, 0);
        }
    }
    #endregion

    #region 모듈 부 레벨 보조 테이블
    //--------------------------------- 소모듈 보조 처리---------------------------------
    // ------------------------------1) 카메라 쉐이크
    public void CamShake()      //공격처리에 사용한다.
    {
        //카메라 쉐이크
        if (Currentprocess().b_UseCameraShake)
        {
            // The shake runs only when the process enables it and a preset is assigned. The false
            // argument is passed to CameraEffectManager.BaseShakeEffect as given.
            if (Currentprocess().ShakeData != null)
            {
                CameraEffectManager.BaseShakeEffect(Currentprocess().ShakeData, false);
            }
        }
    }
    #endregion
}

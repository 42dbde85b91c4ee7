/*
 * Spawns pooled bullets, summoned monsters or effects from a shooter that sits under a monster,
 * under a parent bullet, or under neither. Each enable runs PoolOperation, which resets the prefab
 * index, can turn the shooter toward a target with LookToTarget, and then calls PoolBullet once
 * per branch, with branches numbered from 1. PoolBullet takes an object from one of two poolers
 * and places it at the shooter, along a span, or at the player. It then rotates the object by the
 * shooter's angle plus a per-branch spread and activates it. Facing is kept in n_isFacingRight as
 * +1 or -1, and that sign mirrors both offsets and angles.
 */
using UnityEngine;

//타워, 드론 등의 공격방식

public class BulletShooter : MonoBehaviour
{
    #region Structs, Enums
    [System.Serializable]
    public struct DepartByAngle
    {
        /// <summary>
        /// Bullets per volley. PoolBullet spreads them from 0 up to f_Angle. With 3 branches,
        /// f_Angle 60 and no jitter, the bullets get 0, 30 and 60 degrees.
        /// </summary>
        public int n_Branch;
        public float f_Angle;
        /// <summary>
        /// Each bullet draws its own jitter from the range [-f_RandomAngle, f_RandomAngle]. For
        /// middle branches the jitter is added before scaling, so it shrinks along with the angle.
        /// </summary>
        public float f_RandomAngle;
    }

    [System.Serializable]
    public struct DepartByArea
    {
        public Transform tr_StartPos;
        public Transform tr_EndPos;
        /// <summary>
        /// Spawn points along the StartPos–EndPos span, with both ends included. A value of 3 over
        /// a 10-unit span gives offsets 0, 5 and 10.
        /// </summary>
        public int n_AreaSeparation;
        /// <summary>
        /// When set, the span is ignored and every bullet of the volley is placed at the player's
        /// x, or at the ground under the player if b_UsePlayersGround is also set.
        /// </summary>
        public bool b_UsePlayerPos;
        /// <summary>
        /// Start overwrites this with the player's transform, so an inspector value does not last.
        /// </summary>
        public Transform tr_PlayerPos;
        public bool b_UsePlayersGround;
        [Tooltip("Platform, Platform_PlayerPass로 설정 해주세요")] public LayerMask groundlayer;
        [Tooltip("아래로 탐색할 거리. 충분히 크게(20정도 하고) 짧을 경우 안나오는거처럼 보이게 화면밖 안보이는곳에 보낼거임. 의도하려면 상관없음")] public float f_DetectLength;
    }

    public enum ShooterType
    {
        byAngle = 0, byArea
    }

    public enum TargetType
    {
        NoTarget = 0, ShootToTarget, ShootToPlayer
    }
    #endregion

    /// <summary>
    /// Chooses whether Start looks up a parent BulletBase or a parent MonsterBase as the owner.
    /// That owner then decides facing in LookToTarget and in PoolBullet.
    /// </summary>
    public bool b_isBulletsChild;
    /// <summary>
    /// When set and b_isAfterMonsterConnected is not set, enabling fires nothing and the volley has
    /// to be started from outside.
    /// </summary>
    public bool b_isOuterContollThis;       //외부에서 조작할건지
    public bool b_isAfterMonsterConnected;  //딜레이가 있어서 이 코드 실행 전에 부켜지는 경우
    public MonsterBase monster;
    public BulletBase motherbullet;
    public bool b_isAim;
    /// <summary>
    /// Pooled bullets get MotherMonster set to this shooter's monster, and the monster's summon
    /// totem or summon module has its count increased by one per bullet.
    /// </summary>
    public bool b_isSummonBullet;
    /// <summary>
    /// Together with b_isSummonBullet, this forces the spawned object's rotation to 0 in
    /// CheckRotaeMinMax.
    /// </summary>
    public bool b_isContainMonster;
    /// <summary>
    /// Ignores the monster's facing: offsets are not mirrored and angles always take the
    /// facing-right formula.
    /// </summary>
    public bool b_BlockFlipByMonster;
    public bool b_isEventMonster;
    string summonedtagname = "SummonedMonster", eventtagname = "EventMonster";
    public GameObject[] BulletPrefab;
    /// <summary>
    /// A multiplier of +1 or -1 taken from the monster's mover. It stays at 0 until something sets
    /// it.
    /// </summary>
    public int n_isFacingRight;
    public int n_BulletNo;
    /// <summary>
    /// Added to every spawned object's final angle.
    /// </summary>
    public float f_OriginalRot_Z;
    [Range(0f, 360f)] public float f_MinRoatationZ;
    /// <summary>
    /// The clamp range f_MinRoatationZ..f_MaxRoatationZ is only applied while this is set.
    /// </summary>
    public bool b_UseMinMax;
    [Range(0f, 360f)] public float f_MaxRoatationZ = 180;

    [Tooltip("각도/위치 기반 발사")]
    public ShooterType e_ShooterType;

    [Tooltip("발사하는 방향")]
    public TargetType e_TargetType;
    [Tooltip("타겟을 향해 발사할때 사용 (여러개 넣으면 랜덤)")]
    public Transform[] Tr_Target;

    public DepartByAngle AngleData;
    public DepartByArea AreaData;

    /// <summary>
    /// Per-bullet scratch values written at the start of PoolBullet and read later in the same
    /// call. f_tmpbyArea is zeroed in angle mode, so the spawn lands exactly on the shooter.
    /// </summary>
    float f_tmpbyAngle;
    float f_tmpbyArea;
    float f_tmpbyAreaY;

    public bool b_UseGroundCheck;
    public GroundChecker groundchecker;

    /// <summary>
    /// The object most recently taken from a pooler. CheckRotaeMinMax rotates this object, so it
    /// must be assigned before that call.
    /// </summary>
    public GameObject Obj;

    #region 시작&실행부
    private void Start()
    {
        // A bullet-child shooter resolves its parent bullet, and any other shooter resolves its
        // parent monster. Inspector-assigned owners are kept.
        if (b_isBulletsChild)
        {
            if (motherbullet == null)
            {
                motherbullet = this.GetComponentInParent<BulletBase>();
            }
        }
        else if (monster == null)
        {
            monster = this.GetComponentInParent<MonsterBase>();
        }

        AreaData.tr_PlayerPos = Singleton<PlayerBase>.Instance.transform;
    }

    /// <summary>
    /// Refreshes facing every frame while a monster owner exists, so n_isFacingRight follows the
    /// monster between volleys.
    /// </summary>
    private void Update()
    {
        if (b_isBulletsChild)
        {
            if (motherbullet != null)
            {
            }
        }
        else if (monster != null)
        {
            if ((monster._Mover).b_isFacingRight)
            {
                n_isFacingRight = 1;
            }
            else
            {
                n_isFacingRight = -1;
            }
        }
    }

    /// <summary>
    /// With outer control off, every enable fires a volley. With it on, a volley fires only when
    /// b_isAfterMonsterConnected is also set.
    /// </summary>
    public void OnEnable()
    {
        if (b_isOuterContollThis)
        {
            if (b_isAfterMonsterConnected)
            {
                PoolOperation();
            }
        }
        else
        {
            PoolOperation();
        }
    }

    private void PoolOperation()
    {
        //몬스터에 커넥트 된 후 몬스터가 마주보고 있는쪽을 봐야함
        if (monster != null)
        {
            if ((monster._Mover).b_isFacingRight)
            {
                n_isFacingRight = 1;
            }
            else
            {
                n_isFacingRight = -1;
            }
        }

        // Every volley started here uses prefab 0, whatever SetBulletNo chose earlier.
        SetBulletNo(0);

        switch (e_TargetType)
        {
            case TargetType.NoTarget:
                break;
            case TargetType.ShootToTarget:
                // Random.Range with ints excludes its upper bound, so any of the Length targets
                // can be chosen. With a single slot, an empty slot falls back to the player.
                if (Tr_Target.Length > 1)
                {
                    int index = UnityEngine.Random.Range(0, Tr_Target.Length);
                    LookToTarget(Tr_Target[index].position);
                }
                else
                {
                    if (Tr_Target[0] != null)
                    {
                        LookToTarget(Tr_Target[0].position);
                    }
                    else
                    {
                        LookToTarget(Singleton<PlayerBase>.Instance.transform.position);
                    }
                }
                break;
            case TargetType.ShootToPlayer:
                LookToTarget(Singleton<PlayerBase>.Instance.transform.position);
                break;
        }

        // With b_isAim set, the shooter only turns toward its target and spawns nothing.
        if (b_isAim == false)
        {
            switch (e_ShooterType)
            {
                case ShooterType.byAngle:
                    // Branches run from 1 to n_Branch inclusive. PoolBullet relies on 1 and
                    // n_Branch marking the two ends of the spread.
                    for (int i = 1; i < AngleData.n_Branch + 1; i++)
                    {
                        //각도로
                        PoolBullet(i);
                    }
                    break;
                case ShooterType.byArea:
                    for (int i = 1; i < AreaData.n_AreaSeparation + 1; i++)
                    {
                        //위치로
                        PoolBullet(i);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Points the shooter's z rotation at _Target. When the owner faces left, 180 degrees is added,
    /// so a sprite that is mirrored by its parent still aims correctly.
    /// </summary>
    public void LookToTarget(Vector3 _Target)
    {
        Vector3 diff = this.transform.position;
        Vector3 tt = _Target;
        // cX holds the vertical difference and cY the horizontal one, matching Atan2(y, x). A
        // target one unit right and one unit up gives 45 degrees.
        float cX = tt.y - diff.y;
        float cY = tt.x - diff.x;

        float rotateZ = 0;

        // ArcTan를 통해 각도를 구하기 그것을 radian으로 나타냄.
        // 1 radian = 180 / 파이
        // radian * Mathf.Rad2Deg =
        // radian * 180 / 파이
        rotateZ = Mathf.Atan2(cX, cY) * Mathf.Rad2Deg;

        // Without a monster or a parent bullet, the rotation is left unchanged.
        if (monster != null)
        {
            if ((monster._Mover).b_isFacingRight)
            {
                this.transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotateZ);
            }
            else
            {
                this.transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotateZ + 180);
            }
        }
        else if (motherbullet != null)
        {
            if (motherbullet.b_isGoRight)
            {
                this.transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotateZ);
            }
            else
            {
                this.transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotateZ + 180);
            }
        }
    }

    public void OnDisable()
    {
        // Resets the prefab index so a later enable starts from prefab 0.
        n_BulletNo = 0;
    }

    public void PoolBullet(int _Branch)
    {
            // Nothing is spawned while the game is stopped or before FadeCanvas reports
            // b_StartOperation.
            if (!Singleton<StopManager>.Instance.b_Stoped)
            {
                if (Singleton<FadeCanvas>.Instance.b_StartOperation)
                {
                    if (BulletPrefab[n_BulletNo].GetComponent<BulletBase>() != null)
                    {
                        if (b_isSummonBullet)
                        {
                            Obj = ObjectPooler_Monster.current.GetObject(BulletPrefab[n_BulletNo]);
                            (Obj.GetComponent<BulletBase>()).MotherMonster = monster;
                            (Obj.GetComponentInChildren<BulletBase>()).MotherMonster = monster;
                            if (monster != null)
                            {
                                // The totem component takes precedence. If the monster has neither
                                // component, no count is increased.
                                if (monster.GetComponent<Monster_SummonTotem>())
                                {
                                    monster.GetComponent<Monster_SummonTotem>().AddMyMonster(1);
                                }
                                else if (monster.GetComponent<MonsterModule_Summon>())
                                {
                                    monster.GetComponent<MonsterModule_Summon>().AddMyMonster(1);
                                }
                            }
                        }
                        else
                        {
                            Obj = ObjectPooler_Monster.current.GetObject(BulletPrefab[n_BulletNo]);
                        }
                    }
                    else if (BulletPrefab[n_BulletNo].GetComponent<MonsterBase>() != null)
                    {
                        Obj = ObjectPooler_Scene.current.GetObject(BulletPrefab[n_BulletNo]);
                        if (b_isEventMonster)
                        {
                            Obj.tag = eventtagname;
                        }
                        else
                        {
                            Obj.tag = summonedtagname;
                        }
                        
                        // Requires a BulletBase on this object or a parent. The summoner recorded
                        // is that bullet's MotherMonster, not this shooter's monster.
                        Obj.GetComponent<MonsterBase>().WhoSummonedMe = this.GetComponentInParent<BulletBase>().MotherMonster;
                    }
                    else
                    {
                        Debug.LogError("오브젝트 풀러 확인");
                    }


                    if (e_ShooterType == ShooterType.byAngle)
                    {
                        float tmpRand = 0;
                        tmpRand = UnityEngine.Random.RandomRange(-AngleData.f_RandomAngle, AngleData.f_RandomAngle);

                        // Branch 1 gets only the jitter and the last branch gets the full angle
                        // plus jitter, so the division by n_Branch - 1 runs only for middle
                        // branches. This means a single branch never divides by zero.
                        if (_Branch == 1)
                        {
                            f_tmpbyAngle = tmpRand;
                        }
                        else if (_Branch == AngleData.n_Branch)
                        {
                            f_tmpbyAngle = AngleData.f_Angle + tmpRand;
                        }
                        else
                        {
                            f_tmpbyAngle = (AngleData.f_Angle + tmpRand) * (_Branch - 1) / (AngleData.n_Branch - 1);
                        }

                        f_tmpbyArea = 0;
                    }
                    else if (e_ShooterType == ShooterType.byArea)
                    {
                        f_tmpbyAngle = 0;

                        if (AreaData.b_UsePlayerPos)
                        {
                            if (AreaData.b_UsePlayersGround)
                            {
                                // Casts straight down from the player through groundlayer for up
                                // to f_DetectLength units and stores the hit point as the spawn
                                // position.
                                RaycastHit2D hit = Physics2D.Raycast(AreaData.tr_PlayerPos.position, -Vector2.up, AreaData.f_DetectLength, AreaData.groundlayer);
                                if (hit)
                                {
                                    f_tmpbyArea = hit.point.x;
                                    f_tmpbyAreaY = hit.point.y;
                                }
                                else
                                {
                                    // On a miss, both coordinates are set to the same large value,
                                    // and the object is placed there.
                                    f_tmpbyArea = 100000000;
                                    f_tmpbyAreaY = 100000000;
                                }
                            }
                            else
                            {
                                if (AreaData.tr_PlayerPos == null)
                                {
                                    AreaData.tr_PlayerPos = Singleton<PlayerBase>.Instance.transform;
                                }

                                f_tmpbyArea = AreaData.tr_PlayerPos.position.x;
                                f_tmpbyAreaY = AreaData.tr_PlayerPos.position.y;
                            }
                        }
                        else
                        {
                            //이건 Area기준 위치로만 만들어야 하니 이것만 적용시키고 주변 불변
                            if(AreaData.tr_StartPos.position.x > AreaData.tr_EndPos.position.x)
                            {
                                if (_Branch == 1)
                                {
                                    f_tmpbyArea = 0;
                                }
                                else if (_Branch == AreaData.n_AreaSeparation)
                                {
                                    f_tmpbyArea = Mathf.Abs(AreaData.tr_StartPos.position.x - AreaData.tr_EndPos.position.x);
                                }
                                else
                                {
                                    // Middle points are linear: with a span of 10 and 5
                                    // separations, branch 3 gets 10*2/4 = 5.
                                    f_tmpbyArea = Mathf.Abs((AreaData.tr_StartPos.position.x - AreaData.tr_EndPos.position.x) * (_Branch - 1) / (AreaData.n_AreaSeparation - 1));
                                }
                            }
                            else
                            {
                                if (_Branch == 1)
                                {
                                    f_tmpbyArea = 0;
                                }
                                else if (_Branch == AreaData.n_AreaSeparation)
                                {
                                    f_tmpbyArea = Mathf.Abs(AreaData.tr_EndPos.position.x - AreaData.tr_StartPos.position.x);
                                }
                                else
                                {
                                    f_tmpbyArea = Mathf.Abs((AreaData.tr_EndPos.position.x - AreaData.tr_StartPos.position.x) * (_Branch - 1) / (AreaData.n_AreaSeparation - 1));
                                }
                            }
                            
                        }
                    }

                    if (e_ShooterType == ShooterType.byArea)
                    {
                        if (AreaData.b_UsePlayerPos)
                        {
                            if (AreaData.b_UsePlayersGround)
                            {
                                Obj.transform.position = new Vector3(f_tmpbyArea, f_tmpbyAreaY);
                            }
                            else
                            {
                                // When the player's ground is not used, the spawn takes the
                                // player's x and this shooter's own y.
                                Obj.transform.position = new Vector3(f_tmpbyArea, gameObject.transform.position.y);
                            }
                        }
                        else
                        {
                            if (b_BlockFlipByMonster)
                            {
                                Obj.transform.position = new Vector3(AreaData.tr_StartPos.position.x + f_tmpbyArea, AreaData.tr_StartPos.position.y);
                            }
                            else
                            {
                                Obj.transform.position = new Vector3(AreaData.tr_StartPos.position.x + f_tmpbyArea * n_isFacingRight, AreaData.tr_StartPos.position.y);
                            }
                        }
                    }
                    else
                    {
                        Obj.transform.position = new Vector3(gameObject.transform.position.x + f_tmpbyArea * n_isFacingRight, gameObject.transform.position.y);
                    }

                    if (b_isBulletsChild)
                    {
                        if (motherbullet != null)
                        {
                            if (motherbullet.b_ShootToBack)
                            {
                                // For a parent bullet shooting backward, the computed angle is
                                // discarded. A fixed 0 or 180 is passed instead, depending on the
                                // sign of the parent's local rotation y component.
                                if (motherbullet.transform.localRotation.y < 0)
                                {
                                    float f_FinalAngle = ((transform.rotation.eulerAngles.z - f_tmpbyAngle) * -1) + f_OriginalRot_Z;
                                    CheckRotaeMinMax(0, true);
                                }
                                else
                                {
                                    float f_FinalAngle = (transform.rotation.eulerAngles.z + f_tmpbyAngle) + f_OriginalRot_Z;
                                    CheckRotaeMinMax(180, true);
                                }
                            }
                            else if (motherbullet.b_isGoRight)
                            {
                                float f_FinalAngle = (transform.rotation.eulerAngles.z + f_tmpbyAngle) + f_OriginalRot_Z;
                                CheckRotaeMinMax(f_FinalAngle, true);
                            }
                            else
                            {
                                // For a left-facing owner, the angle is negated about the spread,
                                // (z - spread) * -1. It is then applied with a 180-degree y flip
                                // in CheckRotaeMinMax. With z 30 and spread 10, the result is -20.
                                float f_FinalAngle = ((transform.rotation.eulerAngles.z - f_tmpbyAngle) * -1) + f_OriginalRot_Z;
                                CheckRotaeMinMax(f_FinalAngle, false);
                            }
                        }

                    }
                    else if (monster != null)
                    {
                        if (b_BlockFlipByMonster)
                        {
                            float f_FinalAngle = (transform.rotation.eulerAngles.z + f_tmpbyAngle) + f_OriginalRot_Z;
                            CheckRotaeMinMax(f_FinalAngle, true);
                        }
                        else
                        {
                            if ((monster._Mover).b_isFacingRight)
                            {
                                float f_FinalAngle = (transform.rotation.eulerAngles.z + f_tmpbyAngle) + f_OriginalRot_Z;
                                CheckRotaeMinMax(f_FinalAngle, true);
                            }
                            else
                            {
                                float f_FinalAngle = ((transform.rotation.eulerAngles.z - f_tmpbyAngle) * -1) + f_OriginalRot_Z;
                                CheckRotaeMinMax(f_FinalAngle, false);
                            }
                        }
                    }
                    else    //(이펙트 등)
                    {
                        // With no owner, as for effects, the facing-right formula is always used.
                        float f_FinalAngle = (transform.rotation.eulerAngles.z + f_tmpbyAngle) + f_OriginalRot_Z;
                        CheckRotaeMinMax(f_FinalAngle, true);
                    }

                    // With a ground checker present, the object is shown only while that checker
                    // reports ground. Without one, no SetActive call is made here.
                    if (b_UseGroundCheck)
                    {
                        if (groundchecker != null)
                        {
                            if (groundchecker.b_isOnGround)
                            {
                                Obj.SetActive(true);
                            }
                            else
                            {
                                Obj.SetActive(false);
                            }
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        Obj.SetActive(true);
                    }
                }
            }

    }

    /// <summary>
    /// Clamps f_FinalAngle to the min/max range, then applies it with Transform.Rotate. Rotate adds
    /// to the object's current rotation instead of replacing it.
    /// </summary>
    private void CheckRotaeMinMax(float f_FinalAngle, bool _isRight)
    {
        if (b_UseMinMax)
        {
            if(_isRight)
            {
                if (f_FinalAngle < f_MinRoatationZ)
                {
                    f_FinalAngle = f_MinRoatationZ;
                }
                else if (f_FinalAngle > f_MaxRoatationZ)
                {
                    f_FinalAngle = f_MaxRoatationZ;
                }
            }
            else
            {
                // Left-facing angles are usually negative, so 360 is added before comparing: -30
                // is tested as 330. If clamped, the bare min or max is assigned, without
                // subtracting 360.
                if (360 + f_FinalAngle < f_MinRoatationZ)
                {
                    f_FinalAngle = f_MinRoatationZ;
                }
                else if (360 + f_FinalAngle > f_MaxRoatationZ)
                {
                    f_FinalAngle = f_MaxRoatationZ;
                }
            }   
        }

        // Summon bullets that carry a monster spawn unrotated, apart from the y flip for
        // left-facing owners.
        if (b_isSummonBullet && b_isContainMonster)
        {
            f_FinalAngle = 0;
        }
        
        if (_isRight)
        {
            Obj.transform.Rotate(new Vector3(0, 0, f_FinalAngle));
        }
        else
        {
            Obj.transform.Rotate(new Vector3(0, 180, f_FinalAngle));
        }
    }

    /// <summary>
    /// An index at or past BulletPrefab.Length falls back to prefab 0 and logs an error.
    /// </summary>
    public void SetBulletNo(int _BulletNo)
    {
        if (_BulletNo < BulletPrefab.Length)
        {
            n_BulletNo = _BulletNo;
        }
        else
        {
            n_BulletNo = 0;
            Debug.LogError("없는 번호를 호출함");
        }
    }

    public void SetActiveFalseSelf()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Schedules the parameterless overload by name, so the object is disabled after f_Time seconds
    /// unless this component stops running first.
    /// </summary>
    public void SetActiveFalseSelf(float f_Time)
    {
        Invoke("SetActiveFalseSelf", f_Time);
    }

    #endregion
}

/*
 * Drives a pooled player attack hitbox: while active it scans a box for colliders on the
 * attackable layers and applies damage, hit effects, camera shake and player knockback flags.
 * AfterDamagedCol keeps each collider to one handling per activation. OnEnable resets that list
 * and the other per-use state, then starts a lifetime coroutine that returns the object to
 * ObjectPooler_Player. Melee hitboxes can follow the player's attack anchor and scan every frame.
 * Bullets scan only until their first hit or a platform, then return to the pool at once.
 * StopManager registration lets StopObject and Resume freeze and restart the animator and the
 * lifetime timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackHitBox : MonoBehaviour, StopInterface
{
    public Animator _Animator;
    private bool isStopUI = false;

    /// <summary>
    /// Layer_AttackAble filters the scan box, so only colliders on these layers are ever
    /// considered.
    /// </summary>
    [Header("공격 자체의 정보")]
    public LayerMask Layer_AttackAble;
    /// <summary>
    /// Seconds the hitbox stays out before returning to the pool; the timer only advances while
    /// stoptime is 1.
    /// </summary>
    public float f_LifeTime;
    public int n_Damage;
    public int n_BossMPRestore;
    public int n_WeaponNo;
    public bool b_isJumpAttack;
    public bool b_isFollowPlayer;
    public bool b_isSuperJumpAttack;
    /// <summary>
    /// Bullets scan around their own position and only until they first connect; otherwise the
    /// hitbox is melee and scans DamageArea every frame.
    /// </summary>
    public bool b_isBullet;
    public bool b_isSKill;
    /// <summary>
    /// Origin passed to Damaged for knockback; Start falls back to this object's own transform when
    /// it is left empty.
    /// </summary>
    public Transform Tr_KnockBackCenterTransform;
    public float f_KnockBackPowerX;
    public float f_KnockBackPowerY;
    public float f_KnockBackTime;

    /// <summary>
    /// b_CanReflectBullet lets this hitbox reflect objects on the Attack layer that carry a
    /// BulletBase with b_CanReflect.
    /// </summary>
    [Header("반사 기능")]
    public bool b_CanReflectBullet;
    public SFX_Manager.SFXData sfxdata_Reflect;

    /// <summary>
    /// b_beforeAttack is true while a bullet can still hit. Damaging a monster, damaged area or
    /// Object_Base sets it false, after which the bullet is pooled.
    /// </summary>
    [Header("화살 전용")]
    public bool b_beforeAttack;
    /// <summary>
    /// When set, an NPC_Runner on the monster-hit layer is collected, but only if the same object
    /// has no MonsterBase or MonsterDamagedArea.
    /// </summary>
    [Header("낫 스킬 전용")]
    public bool b_isCollectRunner;

    [Header("몬스터 HP 띄우기")]
    public bool b_UseShowMonsterHP;

    /// <summary>
    /// Attachedcol holds the colliders from the latest scan; b_AfterDamaged is rebuilt to the same
    /// length each scan to mark entries already handled.
    /// </summary>
    [Header("공격 히트박스 관련")]
    public Collider2D[] Attachedcol;
    /// <summary>
    /// Every collider handled since the last OnEnable; any collider listed here is skipped by later
    /// scans.
    /// </summary>
    public List<Collider2D> AfterDamagedCol;
    public bool[] b_AfterDamaged;
    public Vector2 v_AttackPoint;

    [Header("공격 받은 대상 관련")]
    public Vector2 v_DamagedObjPos;


    /// <summary>
    /// The kind of this attack when it hits an Object_Base, compared with the object's
    /// e_ObjectAttackableType to choose the normal or blocked effect.
    /// </summary>
    [Header("특정 오브젝트 부수기용")]
    public AttackSpeacialObj e_attackspeacialobj;

    [Header("카메라 Shake")]
    public float f_ShakeTime;
    public float f_ShakePowerX;
    public float f_ShakePowerY;
    public int n_ShakeCount;

    /// <summary>
    /// DamageArea's position and X/Y local scale give the centre and size of the scan box, which is
    /// always axis-aligned.
    /// </summary>
    [Header("공격판정")]
    public Transform DamageArea;
    public Vector2 PositionOffSet;

    /// <summary>
    /// Component lookups reused per collider; each is cleared before GetComponent, so no value from
    /// the previous collider is carried over.
    /// </summary>
    MonsterBase tmpMonsterBase;
    MonsterDamagedArea tmpMonsterDamagedArea;
    NPC_Runner tmpRunner;
    Object_Base tmpObjectBase;
    BulletBase tmpBulletBase;

    /// <summary>
    /// Handle of the running lifetime coroutine, kept so OnEnable and OnDisable can stop it.
    /// </summary>
    public Coroutine _DestroyCoroutine;
    Vector2 oldVelocity;
    float oldGravityScale;


    #region 게임 정지
    /// <summary>
    /// Multiplier on the lifetime timer: 1 normally, 0 between StopObject and Resume.
    /// </summary>
    int stoptime = 1;
    #endregion

    private void Awake()
    {
        // Registering in Awake puts the hitbox on StopManager's list before Start runs.
        SetStopInterFace();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Without a set knockback centre, knockback comes from the hitbox's own position.
        if(Tr_KnockBackCenterTransform == null)
        {
            Tr_KnockBackCenterTransform = this.transform;
        }
        // Attack is also the layer that reflecting hitboxes search for bullets.
        LayerController.ChangeLayer(this.gameObject, "Attack");
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the player's anchors each frame but keeps its last position while the player is
        // rolling.
        if (b_isFollowPlayer)
        {
            if (!Singleton<PlayerBase>.Instance._Mover.b_isRolling)
            {
                if (b_isSuperJumpAttack)
                {
                    // Super jump attacks sit on the super dash anchor, raised by half the hitbox's
                    // Y scale, so a scale of 4 lifts the hitbox by 2.
                    this.transform.position = Vector2.right * (Singleton<PlayerBase>.Instance._Attacker.Tr_SuperDashPos.position.x)
                        + Vector2.up * (Singleton<PlayerBase>.Instance._Attacker.Tr_SuperDashPos.position.y + transform.localScale.y / 2f);
                }
                else
                {
                    // Uses the normal attack anchor plus half of PositionOffSet, with the X half
                    // multiplied by n_LRType; an offset of (2, 1) with n_LRType -1 adds (-1, 0.5).
                    this.transform.position = Vector2.right * (Singleton<PlayerBase>.Instance._Attacker.Tr_AttackPos.position.x + PositionOffSet.x * 0.5f * Singleton<PlayerBase>.Instance._Mover.n_LRType)
                    + Vector2.up * (Singleton<PlayerBase>.Instance._Attacker.Tr_AttackPos.position.y + PositionOffSet.y * 0.5f);
                }
            }
        }
            

        // Bullets stop scanning once a hit clears b_beforeAttack. Melee hitboxes scan every frame
        // and rely on AfterDamagedCol to avoid repeat hits.
        if(b_isBullet)
        {
            if(b_beforeAttack)
            {
                FindHitObject();
            }
        }
        else
        {
            FindHitObject();
        }
        
    }

    public IEnumerator CoroutineDestroy()
    {
        float timer = 0f;
        // Counts up until the AisBiggerThanB check of f_LifeTime against timer fails, then returns
        // the hitbox to the pool.
        while (f_LifeTime.AisBiggerThanB(timer))
        {
            // stoptime is 0 while stopped, so a paused hitbox does not use up its lifetime.
            timer += Time.deltaTime * stoptime * Time.timeScale;
            yield return null;
        }

        DestroyThis();
    }

    private void OnEnable()
    {
        // Pooled objects keep their fields between uses, so each activation clears scan results
        // and lookups and makes bullets able to hit again.
        Attachedcol = null;
        AfterDamagedCol = null;
        b_AfterDamaged = null;
        tmpMonsterBase = null;
        tmpMonsterDamagedArea = null;
        tmpRunner = null;
        tmpObjectBase = null;
        tmpBulletBase = null;
        b_beforeAttack = true;
        if (gameObject.activeSelf)
        {
            // Stops any coroutine left from earlier so only one lifetime timer runs.
            if (_DestroyCoroutine != null)
            {
                StopCoroutine(_DestroyCoroutine);
            }
            _DestroyCoroutine = StartCoroutine(CoroutineDestroy());
        }
        // A fresh list lets targets hit during the previous use of this pooled object be hit
        // again.
        AfterDamagedCol = new List<Collider2D>();
    }

    private void OnDisable()
    {
        b_beforeAttack = false;
        if (_DestroyCoroutine != null)
        {
            StopCoroutine(_DestroyCoroutine);
        }
    }

    public void DestroyThis()
    {
        // Returns the object to the player's pool instead of destroying it, so reuse depends on
        // OnEnable resetting its state.
        ObjectPooler_Player.current.PoolObject(this.gameObject);
    }

    public void FindHitObject()
    {
        if (b_isBullet)
        {
            // Bullets centre the box on their own position and melee attacks on DamageArea; both
            // take width and height from DamageArea's scale.
            Attachedcol = Physics2D.OverlapBoxAll(gameObject.transform.position, new Vector2(DamageArea.localScale.x, DamageArea.localScale.y), 0, Layer_AttackAble);
        }
        else
        {
            Attachedcol = Physics2D.OverlapBoxAll(DamageArea.position, new Vector2(DamageArea.localScale.x, DamageArea.localScale.y), 0, Layer_AttackAble);
        }

        // OverlapBoxAll returns an empty array when nothing overlaps, so an empty frame does no
        // further work.
        if (Attachedcol.Length > 0)
        {
            FindAttachedCol();
        }
    }

    void FindAttachedCol()
    {
        // One flag per collider of this scan, all false until matched against AfterDamagedCol
        // below.
        b_AfterDamaged = new bool[Attachedcol.Length];

        for (int i = 0; i < Attachedcol.Length; i++)
        {
            if (AfterDamagedCol != null)
            {
                for (int j = 0; j < AfterDamagedCol.Count; j++)
                {
                    if (Attachedcol[i] == AfterDamagedCol[j])
                    {
                        b_AfterDamaged[i] = true;
                    }
                }
            }

            if(b_AfterDamaged[i] == false)
            {
                // On the monster-hit layer, a MonsterBase is damaged directly, or else a
                // MonsterDamagedArea forwards to its MyMonsterBase, or else an NPC_Runner may be
                // collected. An Object_Base on the same collider is handled afterwards in every
                // case.
                if (LayerController.IsSameLayer(Attachedcol[i].gameObject, "ObjMon_Hit"))
                {
                    tmpMonsterBase = null;
                    tmpMonsterBase = Attachedcol[i].gameObject.GetComponent<MonsterBase>();

                    tmpMonsterDamagedArea = null;
                    tmpMonsterDamagedArea = Attachedcol[i].gameObject.GetComponent<MonsterDamagedArea>();

                    tmpRunner = null;
                    tmpRunner = Attachedcol[i].gameObject.GetComponent<NPC_Runner>();

                    if (tmpMonsterBase != null)
                    {
                        b_beforeAttack = false;
                        
                        // The effect point lies 90% toward the hitbox and 10% toward the monster;
                        // with the hitbox at x 10 and the monster at x 0, that gives 9.
                        Vector2 tmpHitPos = new Vector2(transform.position.x * 0.9f + tmpMonsterBase.transform.position.x * 0.1f, transform.position.y * 0.9f + tmpMonsterBase.transform.position.y * 0.1f);

                        // On each axis, when the AisBiggerThanB test of the mixed point's distance
                        // against the hitbox's distance passes, a 20/80 mix is used instead; for
                        // the same numbers that gives 2.
                        if (Mathf.Abs(tmpHitPos.x - tmpMonsterBase.transform.position.x).AisBiggerThanB(Mathf.Abs(transform.position.x - tmpMonsterBase.transform.position.x)))
                        {
                            tmpHitPos = new Vector2(transform.position.x * 0.2f + tmpMonsterBase.transform.position.x * 0.8f, tmpHitPos.y);
                        }
                        if (Mathf.Abs(tmpHitPos.y - tmpMonsterBase.transform.position.y).AisBiggerThanB(Mathf.Abs(transform.position.y - tmpMonsterBase.transform.position.y)))
                        {
                            tmpHitPos = new Vector2(tmpHitPos.x, transform.position.y * 0.2f + tmpMonsterBase.transform.position.y * 0.8f);
                        }

                        // Bullets use the Damaged overload without knockback values, while the
                        // melee branch passes knockback power X, Y and time.
                        if(b_isBullet)
                        {
                            if(b_isSKill)
                            {
                                // For skill attacks, SkillDamaged is called before Damaged.
                                tmpMonsterBase.SkillDamaged();
                            }
                            tmpMonsterBase.Damaged(Tr_KnockBackCenterTransform.position, n_Damage, false);
                            // These flags are read after Damaged, so they reflect the state it
                            // leaves: no effect for an evading or dead monster, and the defend
                            // effect for a defending one.
                            if (!tmpMonsterBase.b_isInvincible_Evade && !tmpMonsterBase.b_isDead)
                            {
                                if (tmpMonsterBase.b_isInvincible_Defend)
                                {
                                    CameraEffectManager.OnEnemyHit_Defend(tmpHitPos, n_Damage);
                                }
                                else
                                {
                                    CameraEffectManager.OnEnemyHit(tmpHitPos, n_Damage);
                                }
                            }
                               
                        }
                        else
                        {
                            if (b_isSKill)
                            {
                                tmpMonsterBase.SkillDamaged();
                            }
                            tmpMonsterBase.Damaged(Tr_KnockBackCenterTransform.position, n_Damage, f_KnockBackPowerX, f_KnockBackPowerY, f_KnockBackTime);
                            if (!tmpMonsterBase.b_isInvincible_Evade && !tmpMonsterBase.b_isDead)
                            {
                                if (tmpMonsterBase.b_isInvincible_Defend)
                                {
                                    CameraEffectManager.OnEnemyHit_Defend(tmpHitPos, n_Damage);
                                }
                                else
                                {
                                    CameraEffectManager.OnEnemyHit(tmpHitPos, n_Damage);
                                }
                            }
                            // Melee hits also shake the camera with the first ProCamera2DShake
                            // preset and signal the player's knockback.
                            Singleton<CameraShakeManager>.Instance.OnShake(Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.ShakePresets[0]);

                            // Tells the player's attacker which knockback to start: the
                            // jump-attack one or the ground one.
                            if(b_isJumpAttack)
                            {
                                Singleton<PlayerBase>.Instance._Attacker.b_KnockBack_JumpAttack_Start = true;
                            }
                            else
                            {
                                Singleton<PlayerBase>.Instance._Attacker.b_KnockBack_Attack_Start = true;
                            }

                            // The hit object counts as right only when strictly right of the
                            // player; an equal X counts as left.
                            if (Singleton<PlayerBase>.Instance.transform.position.x < Attachedcol[i].transform.position.x)
                            {
                                Singleton<PlayerBase>.Instance._Attacker.b_KnockBack_Attack_HitObjisRight = true;
                            }
                            else
                            {
                                Singleton<PlayerBase>.Instance._Attacker.b_KnockBack_Attack_HitObjisRight = false;
                            }
                        }
                    }
                    else if(tmpMonsterDamagedArea != null)
                    {
                        // Same handling as the MonsterBase branch, but routed through the area's
                        // MyMonsterBase.
                        b_beforeAttack = false;
                        Vector2 tmpHitPos = new Vector2(transform.position.x * 0.9f + tmpMonsterDamagedArea.transform.position.x * 0.1f, transform.position.y * 0.9f + tmpMonsterDamagedArea.transform.position.y * 0.1f);

                        // This distance test compares the same two distances in the reverse order
                        // from the MonsterBase and Object_Base branches.
                        if (Mathf.Abs(transform.position.x - tmpMonsterDamagedArea.transform.position.x).AisBiggerThanB(Mathf.Abs(tmpHitPos.x - tmpMonsterDamagedArea.transform.position.x)))
                        {
                            tmpHitPos = new Vector2(transform.position.x * 0.2f + tmpMonsterDamagedArea.transform.position.x * 0.8f, tmpHitPos.y);
                        }
                        if (Mathf.Abs(transform.position.y - tmpMonsterDamagedArea.transform.position.y).AisBiggerThanB(Mathf.Abs(tmpHitPos.y - tmpMonsterDamagedArea.transform.position.y)))
                        {
                            tmpHitPos = new Vector2(tmpHitPos.x, transform.position.y * 0.2f + tmpMonsterDamagedArea.transform.position.y * 0.8f);
                        }

                        if (b_isBullet)
                        {
                            if (b_isSKill)
                            {
                                tmpMonsterDamagedArea.MyMonsterBase.SkillDamaged();
                            }
                            tmpMonsterDamagedArea.MyMonsterBase.Damaged(Tr_KnockBackCenterTransform.position, n_Damage, false);
                            if (!tmpMonsterDamagedArea.MyMonsterBase.b_isInvincible_Evade && !tmpMonsterDamagedArea.MyMonsterBase.b_isDead)
                            {
                                if (tmpMonsterDamagedArea.MyMonsterBase.b_isInvincible_Defend)
                                {
                                    CameraEffectManager.OnEnemyHit_Defend(tmpHitPos, n_Damage);
                                }
                                else
                                {
                                    CameraEffectManager.OnEnemyHit(tmpHitPos, n_Damage);
                                }
                            }
                                
                        }
                        else
                        {
                            if (b_isSKill)
                            {
                                tmpMonsterDamagedArea.MyMonsterBase.SkillDamaged();
                            }
                            tmpMonsterDamagedArea.MyMonsterBase.Damaged(Tr_KnockBackCenterTransform.position, n_Damage, f_KnockBackPowerX, f_KnockBackPowerY, f_KnockBackTime);
                            if (!tmpMonsterDamagedArea.MyMonsterBase.b_isInvincible_Evade && !tmpMonsterDamagedArea.MyMonsterBase.b_isDead)
                            {
                                if (tmpMonsterDamagedArea.MyMonsterBase.b_isInvincible_Defend)
                                {
                                    CameraEffectManager.OnEnemyHit_Defend(tmpHitPos, n_Damage);
                                }
                                else
                                {
                                    CameraEffectManager.OnEnemyHit(tmpHitPos, n_Damage);
                                }
                            }
                            Singleton<CameraShakeManager>.Instance.OnShake(Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.ShakePresets[0]);

                            if (b_isJumpAttack)
                            {
                                Singleton<PlayerBase>.Instance._Attacker.b_KnockBack_JumpAttack_Start = true;
                            }
                            else
                            {
                                Singleton<PlayerBase>.Instance._Attacker.b_KnockBack_Attack_Start = true;
                            }

                            if (Singleton<PlayerBase>.Instance.transform.position.x < Attachedcol[i].transform.position.x)
                            {
                                Singleton<PlayerBase>.Instance._Attacker.b_KnockBack_Attack_HitObjisRight = true;
                            }
                            else
                            {
                                Singleton<PlayerBase>.Instance._Attacker.b_KnockBack_Attack_HitObjisRight = false;
                            }
                        }
                    }
                    else if(tmpRunner != null && b_isCollectRunner)
                    {
                        // Collecting a runner leaves b_beforeAttack unchanged, so it never uses up
                        // a bullet.
                        tmpRunner.RunnerCollected();
                    }

                    tmpObjectBase = null;
                    tmpObjectBase = Attachedcol[i].gameObject.GetComponent<Object_Base>();

                    // Breakable objects are checked on every monster-layer collider, including
                    // ones that already carry a monster component.
                    if (tmpObjectBase != null)
                    {
                        b_beforeAttack = false;

                        Vector2 tmpHitPos = new Vector2(transform.position.x * 0.9f + tmpObjectBase.transform.position.x * 0.1f, transform.position.y * 0.9f + tmpObjectBase.transform.position.y * 0.1f);

                        if (Mathf.Abs(tmpHitPos.x - tmpObjectBase.transform.position.x).AisBiggerThanB(Mathf.Abs(transform.position.x - tmpObjectBase.transform.position.x)))
                        {
                            tmpHitPos = new Vector2(transform.position.x * 0.2f + tmpObjectBase.transform.position.x * 0.8f, tmpHitPos.y);
                        }
                        if (Mathf.Abs(tmpHitPos.y - tmpObjectBase.transform.position.y).AisBiggerThanB(Mathf.Abs(transform.position.y - tmpObjectBase.transform.position.y)))
                        {
                            tmpHitPos = new Vector2(tmpHitPos.x, transform.position.y * 0.2f + tmpObjectBase.transform.position.y * 0.8f);
                        }

                        //우리는 승리할 것이다!
                        if(Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[(int)HandleData.e_PlayerAbility.e_AideUnlock].b_Enabled && e_attackspeacialobj == AttackSpeacialObj.e_AideFormNeed && n_WeaponNo == 7)
                        {
                            // With the AideUnlock ability enabled, an e_AideFormNeed attack from
                            // weapon number 7 passes the WE_CANWIN skill number in place of the
                            // weapon number.
                            tmpObjectBase.Damaged(n_Damage, e_attackspeacialobj, (int)AbilityData.AI_SkillNo.WE_CANWIN);
                            // A hit effect shows only while the object is breakable, has HP left
                            // and is not Destroyed, all read after Damaged.
                            if (tmpObjectBase.b_isBreakAble && tmpObjectBase.n_CurrentHPCount > 0 && tmpObjectBase.e_state !=Object_Base.ObjectState.Destroyed)
                            {
                                CameraEffectManager.HitObject(tmpObjectBase.obj_Type, tmpHitPos);
                            }
                        }
                        else
                        {
                            tmpObjectBase.Damaged(n_Damage, e_attackspeacialobj, n_WeaponNo);
                            if (tmpObjectBase.b_isBreakAble && tmpObjectBase.n_CurrentHPCount > 0 && tmpObjectBase.e_state != Object_Base.ObjectState.Destroyed)
                            {
                                // Objects that demand a specific attack type get the normal hit
                                // only from a matching attack; a mismatch shows the defend effect
                                // with 0 damage at the object's centre.
                                if (tmpObjectBase.e_ObjectAttackableType != AttackSpeacialObj.e_AnyAttack)
                                {
                                    if (tmpObjectBase.e_ObjectAttackableType == e_attackspeacialobj)
                                    {
                                        CameraEffectManager.HitObject(tmpObjectBase.obj_Type, tmpHitPos);
                                    }
                                    else
                                    {
                                        CameraEffectManager.OnEnemyHit_Defend(tmpObjectBase.transform.position, 0);
                                    }
                                }
                                else
                                {
                                    CameraEffectManager.HitObject(tmpObjectBase.obj_Type, tmpHitPos);
                                }
                            }
                        }

                        // The camera shakes only if the object still has HP after the hit.
                        if (tmpObjectBase.n_CurrentHPCount > 0)
                        {
                            Singleton<CameraShakeManager>.Instance.OnShake(Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.ShakePresets[0]);
                        }
                    }

                    // A bullet that damaged anything is pooled at once; the return also skips the
                    // remaining colliders and the AddRange below.
                    if (b_isBullet && !b_beforeAttack)
                    {
                        BulletDestroy();
                        return;
                    }
                    
                }
                else if(LayerController.IsSameLayer(Attachedcol[i].gameObject,"Platform") && b_isBullet)
                {
                    // Bullets are also consumed by platform colliders, whether or not anything was
                    // damaged.
                    BulletDestroy();
                    return;
                }
                else if(LayerController.IsSameLayer(Attachedcol[i].gameObject,"Attack") && b_CanReflectBullet)
                {
                    // Only an attack whose BulletBase allows it is reflected, and AfterDamagedCol
                    // stops this hitbox from reflecting the same bullet twice in one activation.
                    tmpBulletBase = null;
                    tmpBulletBase = Attachedcol[i].gameObject.GetComponent<BulletBase>();

                    if(tmpBulletBase != null && tmpBulletBase.b_CanReflect)
                    {
                        // The reflect sound plays only when FadeCanvas reports b_StartOperation
                        // and an FMOD event path is set; the reflection happens either way.
                        if(Singleton<FadeCanvas>.Instance.b_StartOperation)
                        {
                            if(sfxdata_Reflect.str_FmodSFX_Loc != null && sfxdata_Reflect.str_FmodSFX_Loc != string.Empty)
                            {
                                FMODUnity.RuntimeManager.PlayOneShot(sfxdata_Reflect.str_FmodSFX_Loc, gameObject.transform.position);
                            }
                        }
                        
                        tmpBulletBase.ReflectThisBullet();
                    }
                }
            }
        }

        

        // Every scanned collider is recorded, including ones that matched no case, so none is
        // handled again until the next OnEnable.
        AfterDamagedCol.AddRange(Attachedcol);
    }

    public void BulletDestroy()
    {
        b_beforeAttack = true;
        DestroyThis();
    }

    /// <summary>
    /// Overrides damage and knockback X/Y but not f_KnockBackTime; OnEnable does not reset these,
    /// so they persist into later uses.
    /// </summary>
    public void Modified_Dmg_KnockBackPower(int _dmg, float _kbPowerX,float _kbPowerY)
    {
        n_Damage = _dmg;
        f_KnockBackPowerX = _kbPowerX;
        f_KnockBackPowerY = _kbPowerY;
    }


    public void OnDrawGizmos()
    {
        // Draws the melee box; bullets scan at their own position, which can differ from this
        // drawing.
        Gizmos.DrawWireCube(DamageArea.position, new Vector2(DamageArea.localScale.x, DamageArea.localScale.y));
    }

    public void SetStopInterFace()
    {
        Singleton<StopManager>.Instance.AddStopInterface(this);
    }

    public void StopObject()
    {
        isStopUI = true;
        // Freezing the animator and zeroing stoptime pauses both the animation and the lifetime
        // countdown.
        _Animator.speed = 0f;

        #region 게임 정지
        stoptime = 0;
        
        #endregion
    }

    public void Resume()
    {
        isStopUI = false;
        // Speed is set to 1 rather than restored to any earlier value.
        _Animator.speed = 1f;

        #region 게임 정지
        stoptime = 1;
        
        #endregion
    }

    /// <summary>
    /// Attack kinds matched against an object's e_ObjectAttackableType; an object set to
    /// e_AnyAttack shows the normal hit effect for every attack.
    /// </summary>
    [System.Serializable]
    public enum AttackSpeacialObj
    {
        e_AnyAttack,
        e_SpeciallWeaponNeed,
        e_SpecialSkillNeed,
        e_AideFormNeed
    }
}

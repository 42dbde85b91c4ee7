/*
 * Deals contact damage from an attack hitbox to the player, and to monsters when a BulletBase on
 * the same object allows it. Trigger callbacks only record that the player's hit layer is inside.
 * Update then applies the damage, the optional camera shake and the AttackOnHitFunc hook, and
 * starts a cooldown that blocks further hits until it runs out. The object registers with
 * StopManager in Awake, so StopObject and Resume can freeze and restart that cooldown through
 * stoptime.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class MonsterAttackBase : MonoBehaviour, StopInterface
{
    public bool b_IsPlayerIn;

    public int n_Damage;
    public bool b_CanAttackMonster;
    private bool isStopUI;

    /// <summary>
    /// Multiplier on the cooldown timer's step: 1 normally and 0 while stopped, so the timer stands
    /// still during a stop.
    /// </summary>
    private int stoptime = 1;


    [Header("넉백")]
    public Transform Tr_KnockBackCenterTransform;
    public bool b_UseKnockBackPower;
    public bool b_UseKnockBackToMonster;
    public float f_KnockBackPowerX;
    public float f_KnockBackPowerY;
    public float f_KnockBackTime;

    /// <summary>
    /// True when a hit may land. Each hit clears it, and Update sets it back once the timer reaches
    /// f_KnockBackPlayerCoolTime.
    /// </summary>
    public bool b_KnockBackPlayerCoolTimeOn;
    public float f_KnockBackPlayerCoolTime;
    float f_KnockBackPlayerCoolTimer;

    [Header("카메라 shake")]
    public ProCamera2DShake procamshake;
    public bool b_UseCamShake;
    public bool b_UseCustomCamShake;

    [Header("전용 Shake")]
    public ShakePreset shakedata;

    [Header("타격 성공시 함수")]
    public AttackOnHitFunc onhitfuc;
    public bool b_UseOnHitFunc;
    private void Awake()
    {
        SetStopInterFace();
    }
    public void SetStopInterFace()
    {
        Singleton<StopManager>.Instance.AddStopInterface(this);
    }

    public void StopObject() // 정지
    {
        isStopUI = true;
        stoptime = 0;
    }
    public void Resume() // 재개
    {
        isStopUI = false;
        stoptime = 1;
    }
    void Start()
    {
        // A cooldown of exactly zero is replaced by 0.1 seconds, so consecutive hits are always
        // spaced apart.
        if (f_KnockBackPlayerCoolTime == 0)
        {
            f_KnockBackPlayerCoolTime = 0.1f;
        }
        if (Tr_KnockBackCenterTransform == null)
        {
            Tr_KnockBackCenterTransform = transform;
        }
        if (procamshake == null)
        {
            procamshake = ProCamera2DShake.Instance;
        }
        // Starts ready, so the first contact hits at once.
        b_KnockBackPlayerCoolTimeOn = true;
        LayerController.ChangeLayer(this.gameObject, "Attack");
    }
    void Update()
    {
        if (!b_KnockBackPlayerCoolTimeOn)
        {
            if (f_KnockBackPlayerCoolTime > f_KnockBackPlayerCoolTimer)
            {
                // Time.deltaTime is itself scaled by Time.timeScale, so the timer advances by the
                // square of the time scale. At 0.5, a 0.1 s cooldown lasts about 0.4 real seconds,
                // and with stoptime 0 it does not advance.
                f_KnockBackPlayerCoolTimer += Time.deltaTime * stoptime * Time.timeScale;
            }
            else
            {
                b_KnockBackPlayerCoolTimeOn = true;
            }
        }
        // b_IsPlayerIn is cleared after the hit, so the next hit needs a fresh OnTriggerStay2D
        // call after the cooldown ends.
        if (b_IsPlayerIn && b_KnockBackPlayerCoolTimeOn)
        {
            if (b_UseKnockBackPower)
            {
                // With knockback on, the X and Y power and the knockback time are passed.
                // Otherwise only the source position and the damage are passed.
                Singleton<PlayerBase>.Instance._Status.Damaged(Tr_KnockBackCenterTransform.position, n_Damage, f_KnockBackPowerX, f_KnockBackPowerY, f_KnockBackTime, 0);
            }
            else
            {
                Singleton<PlayerBase>.Instance._Status.Damaged(Tr_KnockBackCenterTransform.position, n_Damage, 0);
            }
            b_IsPlayerIn = false;
            if(b_UseCamShake)
            {
                CamShake();
            }
            if(b_UseOnHitFunc && onhitfuc != null)
            {
                onhitfuc.OnHitFunc();
            }
            // Restarts the cooldown that the block above counts down.
            f_KnockBackPlayerCoolTimer = 0;
            b_KnockBackPlayerCoolTimeOn = false;
        }
    }

    public void CamShake()
    {
        // Every path without a custom ShakePreset uses preset index 1, so procamshake must hold at
        // least two presets.
        if (b_UseCustomCamShake)
        {
            if (shakedata != null)
            {
                CameraEffectManager.BaseShakeEffect(shakedata, false);
            }
            else
            {
                CameraEffectManager.BaseShakeEffect(procamshake.ShakePresets[1], false);
            }
        }
        else
        {
            CameraEffectManager.BaseShakeEffect(procamshake.ShakePresets[1], false);
        }
    }

    /// <summary>
    /// Stay is used rather than Enter, so a player who remains inside is hit again each time the
    /// cooldown ends.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (LayerController.IsSameLayer(collision.gameObject, "Player_Hit"))
        {
            b_IsPlayerIn = true;
        }
        // Only BulletBase's b_CanAttackMonster is read here. Monster hits share the player
        // cooldown flag, so hitting a monster also delays the next player hit.
        if (LayerController.IsSameLayer(collision.gameObject, "ObjMon_Hit") && GetComponent<BulletBase>() != null
            && GetComponent<BulletBase>().b_CanAttackMonster && b_KnockBackPlayerCoolTimeOn)
        {
            if (b_UseKnockBackPower && b_UseKnockBackToMonster)
            {
                // The collider may be the monster itself or a MonsterDamagedArea that forwards to
                // its MyMonsterBase. Other objects on that layer take no damage but still start
                // the cooldown below.
                if (collision.gameObject.GetComponent<MonsterBase>())
                {
                    collision.gameObject.GetComponent<MonsterBase>().Damaged(Tr_KnockBackCenterTransform.position, n_Damage, f_KnockBackPowerX, f_KnockBackPowerY, f_KnockBackTime);
                }
                else if (collision.gameObject.GetComponent<MonsterDamagedArea>())
                {
                    collision.gameObject.GetComponent<MonsterDamagedArea>().MyMonsterBase.Damaged(Tr_KnockBackCenterTransform.position, n_Damage, f_KnockBackPowerX, f_KnockBackPowerY, f_KnockBackTime);
                }
            }
            else
            {
                if (collision.gameObject.GetComponent<MonsterBase>())
                {
                    collision.gameObject.GetComponent<MonsterBase>().Damaged(Tr_KnockBackCenterTransform.position, n_Damage, false);
                }
                else if (collision.gameObject.GetComponent<MonsterDamagedArea>())
                {
                    collision.gameObject.GetComponent<MonsterDamagedArea>().MyMonsterBase.Damaged(Tr_KnockBackCenterTransform.position, n_Damage, false);
                }
            }
            f_KnockBackPlayerCoolTimer = 0;
            b_KnockBackPlayerCoolTimeOn = false;
        }
    }
    /// <summary>
    /// Leaving clears the pending hit, so Update does not damage a player who stepped out during
    /// the cooldown.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (LayerController.IsSameLayer(collision.gameObject, "Player_Hit"))
        {
            b_IsPlayerIn = false;
        }
    }
}

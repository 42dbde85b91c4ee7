/*
 * Tracks the player's status and damage handling, storing HP, bonus HP, MP, coins, points,
 * potions, abilities, weapons and passive flags in StaticDataManager's shared playerstatusdata.
 * Set methods write a value and then call the matching Get method, which only asks StatusUI to
 * redraw from that shared data. Add and Reduce methods clamp the value and then go through Set.
 * Damage arrives through the Damaged overloads, which shrink the amount by passives, take HP with
 * bonus HP absorbing hits first, and start a knockback coroutine plus an evade window that moves
 * the damaged collider to another layer. At zero HP a fade-out calls PlayerDead, which resets the
 * player, reloads save slot 0 and loads the saved scene. CheckSpecific copies passive flags into
 * this component's fields and has to run again after any data load, because the damage, MP and
 * potion code reads those fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Almost all persistent numbers live in
/// Singleton&lt;StaticDataManager&gt;.Instance.playerstatusdata, not in these fields. Movement,
/// attack and effects are reached through Singleton&lt;PlayerBase&gt; and its _Mover, _Attacker and
/// _Effector, so this component assumes both singletons exist whenever any of its methods run.
/// </summary>
public class PlayerStatus : MonoBehaviour
{
    [Header("무기 타입")]
    public e_WeaponType weapontype;
    /// <summary>
    /// While true, SetWeaponEquiped, WeaponChangeL and WeaponChangeR all return without changing
    /// anything.
    /// </summary>
    public bool b_BlockedChangeWeapon = false;
    /// <summary>
    /// Holds the last equipped weapon other than Aide. SetWeaponEquiped mirrors it to
    /// StaticDataManager.ChangeLastWeapon, and CheckWeapon reads it back from LastWeaponType.
    /// </summary>
    public e_WeaponType lastweapontype;
    /// <summary>
    /// Holds an index cast to and from e_WeaponType. WeaponChangeL and WeaponChangeR cycle it
    /// through 0 to n_WeaponCount - 1 only.
    /// </summary>
    public int n_CurrentWeapon;
    /// <summary>
    /// CheckWeapon computes this as the number of enabled weapon slots, minus one when ability slot
    /// 13 is enabled. For example, slots 0, 1, 2 and 7 enabled with ability 13 on gives 4 - 1 = 3.
    /// </summary>
    public int n_WeaponCount;

    [Header("아이템")]
    public e_ItemType itemtype;
    /// <summary>
    /// Sets the base HP restored by one potion. ReduceCurrentPotion adds 5 per ItemSellerData
    /// potion level, so a base of 3 at level 2 restores 13.
    /// </summary>
    public int n_PotionRestoreAmount;

    [Header("비전투 상태")]
    public bool b_AideOn;
    public GameObject AideSprite;
    public bool b_isStatusUIOn = false;

    /// <summary>
    /// EvadeAlphaTwinkle uses this as the faded half of the blink, toggling renderers between it
    /// and opaque white.
    /// </summary>
    protected Color alphaWhite = new Color(1, 1, 1, 0.2f);

    [Header("전투 상태")]

    [Header("회피, 무적")]
    public bool b_isOnEvade = false;
    public bool b_isTwinkle = false;
    /// <summary>
    /// Sets the base length of the evade window started by KnockBack_Damaged. When
    /// b_SpeImmotalTimeUp is on, f_SpeEvadeAdditionalTimer is added, for example 1.0 + 0.5 * 1 =
    /// 1.5 seconds.
    /// </summary>
    public float f_EvadeTime;
    float f_EvadeTimer;
    public float f_SpeEvadeAdditionalTimer;
    /// <summary>
    /// Sets the seconds between blink toggles in EvadeAlphaTwinkle. evade_Alpha_Timer counts toward
    /// it and is reset to 0 on each toggle.
    /// </summary>
    public float f_Evade_AlphaTime;
    protected float evade_Alpha_Timer;

    [Header("피격 데미지")]
    public bool b_BlockedDamaged;
    /// <summary>
    /// SetDamagedPoint subtracts this for attack type 0, and n_SpeObjDamageDown for attack type 1,
    /// but only while the matching passive flag is on.
    /// </summary>
    public int n_SpeMonDamageDown; 
    public int n_SpeObjDamageDown;

    /// <summary>
    /// With UseForce, knockback pushes the Rigidbody2D and sets b_KnockBackDamaged_AddForce for the
    /// force phase. With UseItween, the transform is tweened to an offset position instead.
    /// </summary>
    public enum E_KnockBackType { UseForce, UseItween }
    public E_KnockBackType e_KnockBackType;
    /// <summary>
    /// Set to +1 when the player stands right of the hit source and -1 otherwise, including equal
    /// x. It multiplies every horizontal knockback, so the push points away from the source.
    /// </summary>
    public int n_DamagedDirectionSetter;
    public bool b_KnockBackDamaged_AddForce = false;
    /// <summary>
    /// The six-argument Damaged fills these fields. CoroutineKnockback_Damaged reads
    /// f_RequestedKnockBackTime to decide how long to hold, and StopKnockBack_Damage zeroes all of
    /// them.
    /// </summary>
    public bool b_isRequestedKnockBack = false;
    public float f_RequestedKnockBackPower_X;
    public float f_RequestedKnockBackPower_Y;
    public float f_RequestedKnockBackTime;
    /// <summary>
    /// Makes ReduceCurrentHP start the death sequence only once. While it is true,
    /// ChangeDamagedLayerToPlayerHit does nothing, so the player stays on the evade layer until
    /// PlayerInitAtDead clears it.
    /// </summary>
    public bool b_isDead = false;

    [Header("MP 회복")]
    public float f_CurMPAddDelay;
    /// <summary>
    /// Despite its prefix this is a float: the seconds between Counttime ticks, and the divisor
    /// CurMPToPreMP tests whole seconds against. With 1.5, only whole seconds divisible by 1.5
    /// pass, namely 3 and 6.
    /// </summary>
    public float n_CurMPAddSpeed;
    /// <summary>
    /// Sets the MP added per refill tick. Ticks go through AddCurrentMP with type 0, so they stop
    /// at n_PreMP.
    /// </summary>
    public int n_CurMPAddAmount;
    /// <summary>
    /// Copied from ability slot 12 by CheckAbility. UseItem does not check it.
    /// </summary>
    public bool b_CanUseItem = false;

    /// <summary>
    /// SetCoinMagnet activates or deactivates this object's GameObject from passive slot 0.
    /// </summary>
    public CoinCollecter Coin_CoinMagnet;

    // 특성 ------------------------------------------------

    public bool b_SpeAdditionalCoin;
    /// <summary>
    /// Each b_Spe flag here is overwritten by CheckSpecific from b_SpecificEnabled. Each paired n_
    /// amount is set in the Inspector and only counts while its flag is on, because it is
    /// multiplied by the flag as 0 or 1, for example 5 * 1 = 5 extra MP.
    /// </summary>
    public bool b_SpeAdditionalObjMP;
    public int n_SpeAdditionalObjMP;
    public bool b_SpeAdditionalMonMp;
    public int n_SpeAdditionalMonMP;
    public bool b_SpeAdditionalDamagedMP;
    public int n_SpeAdditionalDamagedMP;

    public bool b_SpeAdditionalPotion;
    public int n_SpeAdditionalPotion;
    public bool b_SpeShowBossHP;
    public int n_SpeAdditionalGourd;

    public bool b_SpeDashAttack;
    public bool b_SpeShrink;
    public bool b_SpeDownChargeAttack;
    public bool b_SpePoisonWaterSwim;

    // limitation unlock
    public bool b_SpeShortenChargeAttack;
    public bool b_SpeFasterDashSpeed;
    public bool b_SpeDashEvade;
    public bool b_SpeShortenRollingCooltime;
    public bool b_SpeDashAfterDoubleJump;
    public bool b_SpeAdditionalPotion2;
    public int n_SpeAdditionalPotion2;
    public bool b_SpeRage;
    public bool b_SpeAttackSpeedUp;

    public bool b_SpeBasicAttDmgUp;
    /// <summary>
    /// When on, KnockBack_Damaged lengthens the evade window by f_SpeEvadeAdditionalTimer.
    /// </summary>
    public bool b_SpeImmotalTimeUp;
    // RainyForest

    public bool b_SpeMonDamageDown;
    /// <summary>
    /// When on, attack type 1 damage is reduced by n_SpeObjDamageDown in SetDamagedPoint.
    /// </summary>
    public bool b_SpeObsDamageDown;
    public bool b_SpeSkillAttDmgUp;

    public void Awake()
    {
        // StatusUI is drawn from the stored data before weapons and passives are applied.
        // GetBonusHP is not among these calls, unlike in GetAll.
        GetMaxHP();
        GetCurrentHP();
        GetMaxMP();
        GetCurrentMP();
        GetCurrentCoin();
        GetMaxPotion();
        GetCurrentPotion();
        GetCurrentSpecificPoint();
        GetAccumulatedSpecificPoint();
        CheckWeapon();
        // Slot 0 is named and forced on before its value is copied to PlayerBase, so input is
        // enabled whatever the stored data held.
        Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[0].str_Name = "입력받기";
        Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[0].b_Enabled = true;
        Singleton<PlayerBase>.Instance.b_CanGetInput = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[0].b_Enabled;
        // These two calls put the damaged collider and the three body colliders on their normal
        // layers. ChangeDamagedLayerToPlayerHit only does this while b_isDead is false.
        ChangeDamagedLayerToPlayerHit();
        ChangeMainLayerToPlayerPhysics();
        // CheckSpecific runs after CheckWeapon has counted weapons. When the shrink passive then
        // enables weapon 7, n_WeaponCount does not include it until CheckWeapon runs again.
        CheckSpecific();
    }


    public void GetAll()
    {
        // Redraws every status block, including bonus HP, and then calls StatusUI.InitAll. The
        // specific-point getters called here have empty bodies.
        GetMaxHP();
        GetCurrentHP();
        GetBonusHP();
        GetMaxMP();
        GetCurrentMP();
        GetCurrentSpecificPoint();
        GetCurrentCoin();
        GetMaxPotion();
        GetCurrentPotion();
        Singleton<StatusUI>.Instance.InitAll();
    }

    public void SetStatusUI(bool _Enable)
    {
        // The flag is recorded, and then the HUD is shown or hidden to match.
        b_isStatusUIOn = _Enable;

        if(_Enable)
        {
            Singleton<StatusUI>.Instance.InitAll();

            // Important item slot 1 decides whether the MP gauge is shown. Without it, only the
            // other blocks turn on.
            if(Singleton<StaticDataManager>.Instance.playerstatusdata.
                Item_Importantdata[1].b_ItemEnabled == true)
            {
                Singleton<StatusUI>.Instance.OnAll();
            }
            else
            {
                Singleton<StatusUI>.Instance.OnExceptMP();
            }

            // Ability slot 12, which CheckAbility also copies to b_CanUseItem, additionally turns
            // on the HUD part driven by HUDOn.
            if(Singleton<StaticDataManager>.Instance.playerstatusdata.
                b_AbilityEnabled[12].b_Enabled == true)
            {
                Singleton<StatusUI>.Instance.HUDOn();
            }
        }
        else
        {
            Singleton<StatusUI>.Instance.OffAll();
        }
    }

    #region PlayerHP
    public void GetMaxHP()
    {
        // Returns nothing. It only makes StatusUI re-read HP from the shared data, as GetCurrentHP
        // does too.
        Singleton<StatusUI>.Instance.InitHP();
    }

    public void GetCurrentHP()
    {
        Singleton<StatusUI>.Instance.InitHP();
    }


    public void SetCurrentHP(int _CurrentHPToChange)
    {
        // No clamping happens here. AddCurrentHP and ReduceCurrentHP keep the value within 0 and
        // n_MaxHP before calling this.
        Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentHP = _CurrentHPToChange;

        GetCurrentHP();
    }

    public void AddCurrentHP(int _AddAmount)
    {
        // Healing past the cap lands exactly on n_MaxHP. For example, current 8 plus 5 with max 10
        // gives 10, while 8 plus 1 gives 9.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentHP + _AddAmount >=
            Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxHP)
        {
            SetCurrentHP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxHP);
            GetCurrentHP();
        }
        else
        {
            SetCurrentHP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentHP + _AddAmount);
            GetCurrentHP();
        }
    }

    public void ReduceCurrentHP(int _ReduceAmount)
    {
        // Edit mode and the Immotal switch both return before bonus HP or HP is touched, so no
        // damage of any size applies.
        if(Singleton<StaticDataManager>.Instance.EDITMODE == true)
        {
            return;
        }

        if(Singleton<StaticDataManager>.Instance.Immotal)
        {
            return;
        }
        else
        {
            // Any positive bonus HP absorbs the whole hit, taking only 1 bonus point whatever
            // _ReduceAmount is. For example, bonus 2 and a 5-damage hit leave bonus 1 and HP
            // unchanged.
            if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_BonusHP > 0)
            {
                ReduceBonusHP(1);
                return;
            }
            else if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentHP - _ReduceAmount <= 0)
            {
                // HP that would reach zero or below is set to exactly 0. For example, 3 HP and 5
                // damage give 0, not -2.
                SetCurrentHP(0);
                GetCurrentHP();
                // This guard keeps the fade and its PlayerDead callback from being started again
                // by further hits during the fade-out.
                if(b_isDead == false)
                {
                    b_isDead = true;
                    Singleton<PlayerBase>.Instance._Effector.PlayAnimation();
                    Singleton<FadeCanvas>.Instance.ChangeFadeSpeed(1f);
                    Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(PlayerDead);        //페이드아웃 이후에 죽는걸로
                    // The sprite order is raised to 51 for the death fade. PlayerInitAtDead
                    // returns it to 5.
                    Singleton<PlayerBase>.Instance._Effector.SetSpriteOrder(51);
                }
            }
            else
            {
                SetCurrentHP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentHP - _ReduceAmount);
                GetCurrentHP();
            }
        }
    }

    public void GetBonusHP()
    {
        // Redraws bonus HP from the shared data and returns nothing.
        Singleton<StatusUI>.Instance.InitBounusHP();
    }

    public void SetBonusHP(int _BonusHPToChange)
    {
        // The value is written without clamping. ReduceBonusHP clamps at 0, but AddBonusHP has no
        // upper limit.
        Singleton<StaticDataManager>.Instance.playerstatusdata.n_BonusHP = _BonusHPToChange;

        GetBonusHP();
    }

    public void AddBonusHP(int _AddAmount)
    {
        // No cap applies, so bonus HP grows by the full amount each call.
        SetBonusHP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_BonusHP + _AddAmount);
        GetBonusHP();
    }

    public void ReduceBonusHP(int _ReduceAmount)
    {
        // A reduction that would go below zero sets bonus HP to 0, for example 1 - 3 gives 0.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_BonusHP - _ReduceAmount < 0)
        {
            SetBonusHP(0);
            GetBonusHP();
        }
        else
        {
            SetBonusHP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_BonusHP - _ReduceAmount);
            GetBonusHP();
        }
    }

    #endregion
    #region PlayerMP
    public void GetMaxMP()
    {
        // Shares StatusUI.InitMP with GetCurrentMP, and both redraw from the shared data.
        Singleton<StatusUI>.Instance.InitMP();
    }

    public void GetCurrentMP()
    {
        Singleton<StatusUI>.Instance.InitMP();
    }


    public void SetCurrentMP(int _CurrentMPToChange)
    {
        // Written without clamping. AddCurrentMP and ReduceCurrentMP keep the value between 0 and
        // n_MaxMP.
        Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentMP = _CurrentMPToChange;

        GetCurrentMP();
    }

    //_type이 0이면 order에 의한 hp회복, 1이면 게임내에서의 hp회복
    public void AddCurrentMP(int _AddAmount, int _type)
    {
        // There are three cases. Reaching n_MaxMP clamps to n_MaxMP. With type 0, when
        // AisBiggerThanB(n_PreMP, n_CurrentMP) holds and the add would reach n_PreMP, MP stops at
        // n_PreMP. Otherwise the amount is added. For example, with max 10, pre 7, current 5 and
        // add 3, type 0 gives 7 and type 1 gives 8.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentMP + _AddAmount >=
            Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxMP)
        {
            SetCurrentMP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxMP);
            GetCurrentMP();
        }
        else if (_type == 0 && 
            CustomMath.AisBiggerThanB(
                Singleton<StaticDataManager>.Instance.playerstatusdata.n_PreMP, 
                Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentMP) &&
            Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentMP + _AddAmount >=
            Singleton<StaticDataManager>.Instance.playerstatusdata.n_PreMP)
        {
            SetCurrentMP(
                Singleton<StaticDataManager>.Instance.playerstatusdata.n_PreMP);
            GetCurrentMP();
        }
        else
        {
            SetCurrentMP(
                Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentMP + _AddAmount);
            GetCurrentMP();
        }
    }

    //특성에 의해 추가된 MP회복량 적용
    public void AddCurMPbyObject(int _AddAmount)
    {
        // Convert.ToInt32 turns the flag into 1 or 0, so with the flag on, n 2 and add 3, MP rises
        // by 5. Type 1 skips the n_PreMP stop.
        AddCurrentMP(_AddAmount + Convert.ToInt32(b_SpeAdditionalObjMP) * n_SpeAdditionalObjMP, 1);
    }

    //특성에 의해 추가된 MP회복량 적용 후 반환 (리턴값으로 파티클 수 결정)
    public int AddCurMPbyMonster(int _AddAmount)
    {
        // MP is not changed here; only the total is returned to the caller. For example, 2 + 1 * 3
        // = 5 with the flag on, or 2 with it off.
        return _AddAmount + Convert.ToInt32(b_SpeAdditionalMonMp) * n_SpeAdditionalMonMP;
    }

    public void AddCurMPbyDamaged()
    {
        // The count is n_SpeAdditionalDamagedMP with the passive on and 0 otherwise. Damaged only
        // calls this while the passive is on, and MP is not added directly here.
        int Num = Convert.ToInt32(b_SpeAdditionalDamagedMP) * n_SpeAdditionalDamagedMP;
        Singleton<ParticleManager>.Instance.OnDirtManaParticle(this.transform.position, Num);
    }

    public void ReduceCurrentMP(int _ReduceAmount)
    {
        // When the cost exceeds current MP, MP drops to 0 and ReducePreMp is not called. The full
        // reduction and the ReducePreMp call only happen when enough MP is available.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentMP - _ReduceAmount < 0)
        {
            SetCurrentMP(0);
            GetCurrentMP();
        }
        else
        {
            SetCurrentMP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentMP - _ReduceAmount);
            GetCurrentMP();
            //전투 끝나고 CurrentMP로 회복해야하니까 pre기는 빼지 않는 것으로
            Singleton<StaticDataManager>.Instance.ReducePreMp(_ReduceAmount);
        }
    }

    //preMp까지 다참
    public Coroutine _CurMPToPreMP;

    /// <summary>
    /// Two refill paths run together. The chain of Counttime coroutines started here ticks every
    /// n_CurMPAddSpeed seconds. This loop also adds a tick on each whole second of its own timer
    /// that divides evenly by n_CurMPAddSpeed. Both keep going while AisBiggerThanB(n_PreMP - 1,
    /// n_CurrentMP) holds.
    /// </summary>
    public IEnumerator CurMPToPreMP()
    {
        yield return new WaitForSeconds(f_CurMPAddDelay);
        StartCoroutine("Counttime", n_CurMPAddSpeed);

        float timer = 0;

        int n_Past = 0;
        while (CustomMath.AisBiggerThanB(
            Singleton<StaticDataManager>.Instance.playerstatusdata.n_PreMP - 1,
            Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentMP))
        {
            timer += Time.deltaTime * Time.timeScale;
            // n_Past holds the last whole second that already paid out. Several frames share the
            // same (int)timer, so without it one second would add MP on every frame. With speed 2,
            // ticks land at 2, 4 and 6 seconds.
            if ((int)timer > 0 && n_Past != (int)timer &&
                (int)timer % n_CurMPAddSpeed == 0)
            {
                n_Past = (int)timer;
                AddCurrentMP(n_CurMPAddAmount, 0);
            }

            yield return null;
        }

        // Only clears the stored handle. Coroutines already started by name end through
        // Counttime's own check.
        StopCurMPToPreMP();
    }

    public void AddCurMP_ByClearMana()
    {
        // One dirt mana is converted into one MP. Type 1 ignores the n_PreMP stop.
        Singleton<StaticDataManager>.Instance.ReduceDirtMana(1);
        AddCurrentMP(1, 1);
    }

    /// <summary>
    /// Each run adds one tick if MP is still below n_PreMP - 1, waits delaytime, and starts a fresh
    /// Counttime. The fresh one re-reads n_CurMPAddSpeed, so changing that field takes effect on
    /// the next link. Starting by string name lets StopCoroutine("Counttime") halt the chain.
    /// </summary>
    IEnumerator Counttime(float delaytime)
    {
        if (CustomMath.AisBiggerThanB(
            Singleton<StaticDataManager>.Instance.playerstatusdata.n_PreMP - 1,
            Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentMP))
        {
            AddCurrentMP(n_CurMPAddAmount, 0);
            yield return new WaitForSeconds(delaytime);
            StartCoroutine("Counttime", n_CurMPAddSpeed);
        }
        else
        {
            StopCurMPToPreMP();
            yield break;
        }
    }

    public void StopCurMPToPreMP()
    {
        // StopCoroutine is not called. The field is only set to null, which is what other code
        // sees as "no refill running".
        _CurMPToPreMP = null;
    }
    #endregion

    #region PlayerBag
    public void GetCurrentCoin()
    {
        // Redraws the coin display from the shared data.
        Singleton<StatusUI>.Instance.InitCoin();
    }

    public void SetCurrentCoin(int _CurrentCoinToChange)
    {
        // Written without clamping. Only ReduceCurrentCoin guards the lower bound.
        Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentCoin = _CurrentCoinToChange;

        GetCurrentCoin();
    }

    public void AddCurrentCoin(int _AddAmount)
    {
        // No upper limit applies. The pickup sound from str_SFX_Status[0] plays on every call,
        // even when _AddAmount is zero.
        SetCurrentCoin(Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentCoin + _AddAmount);

        Singleton<PlayerBase>.Instance._Effector.PlayAudio(
            Singleton<PlayerBase>.Instance._Effector.str_SFX_Status[0].str_FmodSFX_Loc);
        GetCurrentCoin();
    }

    public void ReduceCurrentCoin(int _ReduceAmount)
    {
        // Logs the requested amount at error level on every call.
        Debug.LogError(_ReduceAmount);
        // A cost larger than the purse sets coins to 0, for example 3 - 5 gives 0.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentCoin - _ReduceAmount < 0)
        {
            SetCurrentCoin(0);
            GetCurrentCoin();
        }
        else
        {
            SetCurrentCoin(Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentCoin - _ReduceAmount);
            GetCurrentCoin();
        }

    }

    #endregion

    #region PlayerFugitive
    /// <summary>
    /// Has an empty body, so changing the fugitive count redraws nothing.
    /// </summary>
    public void GetAccumulatedFugitive()
    {
    }

    public void SetAccumulatedFugitive(int _tochange)
    {
        // Stores the value in the shared data with no clamping.
        Singleton<StaticDataManager>.Instance.playerstatusdata.n_AccumulatedFugitive = _tochange;

        GetAccumulatedFugitive();
    }
    #endregion

    #region PlayerSpecificPoint

    // 플레이어 특성 포인트 Get
    public void GetAccumulatedSpecificPoint()
    {
    }

    // 플레이어 누적룬 획득량 Set
    public void SetAccumulatedSpecificPoint(int _AccumulatedSpecificPointToChange)
    {

        // The passed value is not written to any field here; only the empty getter runs.
        GetAccumulatedSpecificPoint();
    }

    // 플레이어 보유 룬 Get
    public void GetCurrentSpecificPoint()
    {
    }

    // 플레이어 보유 룬 Set
    public void SetCurrentSpecificPoint(int _CurrentSpecificPointToChange)
    {
        // Stores the value unclamped. The comment-marked check below calls an empty method, so no
        // UI refresh follows.
        Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentSpecificPoint = _CurrentSpecificPointToChange;

        // 플레이어 보유 룬 변경 체크
        GetCurrentSpecificPoint();
    }

    // 플레이어 보유 룬 Add
    public void AddCurrentSpecificPoint(int _AddAmount)
    {
        // Reaching the cap sets n_MaxSpecificPoint, and the accumulated setter is not called in
        // that case. For example, max 10, current 8 and add 3 give 10.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentSpecificPoint + _AddAmount >=
            Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxSpecificPoint)
        {
            SetCurrentSpecificPoint(Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxSpecificPoint);
        }
        else
        {
            SetCurrentSpecificPoint(Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentSpecificPoint + _AddAmount);
            // Called with the new current balance, not the added amount, and only in the uncapped
            // case.
            SetAccumulatedSpecificPoint(Singleton<StaticDataManager>.Instance.
                playerstatusdata.n_CurrentSpecificPoint);
        }
    }

    // 플레이어 보유 룬 Reduce
    public void ReduceCurrentSpecificPoint(int _ReduceAmount)
    {
        // Spending more than the balance sets it to 0, for example 2 - 5 gives 0.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentSpecificPoint - _ReduceAmount < 0)
        {
            SetCurrentSpecificPoint(0);
        }
        else
        {
            SetCurrentSpecificPoint(Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentSpecificPoint - _ReduceAmount);

        }
    }
    #endregion

    #region PlayerItemPotion
    public void GetMaxPotion()
    {
        // Item_Importantdata[0] holds the potion counters. Both potion getters call InitPotion to
        // redraw them.
        Singleton<StatusUI>.Instance.InitPotion();
    }

    public void SetMaxPotion(int _MaxPotionToChange)
    {
        // Writes the max with no change to the current count, so lowering the max can leave
        // current above it.
        Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_MaxItem = _MaxPotionToChange;

        GetMaxPotion();
    }

    public void AddMaxtPotion(int _AddAmount)
    {
        // The max rises first, so the following AddCurrentPotion caps against the new max. For
        // example, max 3 and current 1 plus 1 give max 4 and current 2.
        SetMaxPotion(Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_MaxItem + _AddAmount);
        AddCurrentPotion(_AddAmount);
        GetMaxPotion();
    }

    public void GetCurrentPotion()
    {
        Singleton<StatusUI>.Instance.InitPotion();
    }

    public void SetCurrentPotion(int _CurrentPotionToChange)
    {
        Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_CurrentItem = _CurrentPotionToChange;

        GetCurrentPotion();
    }

    public void AddCurrentPotion(int _AddAmount)
    {
        // Clamps to the max, for example 2 + 5 with max 4 gives 4.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_CurrentItem + _AddAmount >=
            Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_MaxItem)
        {
            SetCurrentPotion(Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_MaxItem);
            GetCurrentPotion();
        }
        else
        {
            SetCurrentPotion(Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_CurrentItem + _AddAmount);
            GetCurrentPotion();
        }
    }

    public void ReduceCurrentPotion(int _ReduceAmount)
    {
        // With too few potions the count is set to 0 and nothing is healed.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_CurrentItem - _ReduceAmount < 0)
        {
            SetCurrentPotion(0);
            GetCurrentPotion();
        }
        else
        {

            // At full HP the potion is not spent and no cooldown starts, so the press has no
            // effect.
            if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentHP >= 
                Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxHP)
            {
                return;
            }
            SetCurrentPotion(Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_CurrentItem - _ReduceAmount);


            int PotionRestoreAmountOption = 0;
            //포션 특성 하나당 포션 회복량 추가됨

            PotionRestoreAmountOption = Singleton<ItemSellerData>.Instance.GetPotionLevel() * 5;///// 여기 특성 효과 들어가는곳
            // Heals the base amount plus 5 per potion level. AddCurrentHP caps the result at
            // n_MaxHP.
            AddCurrentHP(n_PotionRestoreAmount + PotionRestoreAmountOption);
            Singleton<PlayerBase>.Instance._Effector.potionParticle.OnParticle();
            Singleton<PlayerBase>.Instance._Effector.PlayAudio(
                Singleton<PlayerBase>.Instance._Effector.str_SFX_Status[1].str_FmodSFX_Loc);
            GetCurrentPotion();
            // Starts the 0.5 second lockout that UseItem checks, so one held press cannot drink
            // several potions.
            BlockUseItem();
        }
    }

    /// <summary>
    /// Cooldown flag read by UseItem. BlockUseItem sets it and UnBlockUseItem clears it through
    /// Invoke.
    /// </summary>
    bool b_BlokedUseItem = false;

    public void BlockUseItem()
    {
        b_BlokedUseItem = true;
        // Cancelling the pending Invoke first restarts the 0.5 second window on each use instead
        // of letting an older timer end it early.
        CancelInvoke("UnBlockUseItem");
        Invoke("UnBlockUseItem", 0.5f);
    }

    public void UnBlockUseItem()
    {
        b_BlokedUseItem = false;
    }

    public void UseItem()
    {
        // b_CanUseItem is not consulted here; only the short cooldown is.
        if (b_BlokedUseItem)
        {
            return;
        }

        // Only HPPotion does anything. MPPotion and AntiDot fall through with no effect.
        switch (itemtype)
        {
            case e_ItemType.HPPotion:
                ReduceCurrentPotion(1);
                break;
            case e_ItemType.MPPotion:
                break;
            case e_ItemType.AntiDot:
                break;
        }
    }
    #endregion

    // ------------------------------------ 플레이어 데이터 변경 함수


    public void PlayerDead()
    {
        // Runs as the fade-out callback set in ReduceCurrentHP. Damage is blocked and the damaged
        // collider moved to the evade layer before the reload, so nothing can hit the player in
        // between.
        Singleton<FadeCanvas>.Instance.StopFadeOut();
        Singleton<PlayerBase>.Instance.BlockInPut();          // 플레이어 입력받기 막음
        Singleton<PlayerBase>.Instance.PlayingOff();
        BlockDamaged();
        ChangeDamagedLayerToPlayerEvade();
        Singleton<StatusUI>.Instance.HUDOff();
        // LoadLastSaved calls PlayerInitAtDead before reloading, so input and damage are turned
        // back on before the scene load starts.
        LoadLastSaved();
    }

    public void PlayerInitAtDead()
    {

        // Any carried object is dropped and the mover's state reset before the scene change.
        Singleton<PlayerBase>.Instance._Mover.StopCarryObject();
        Singleton<PlayerBase>.Instance._Mover.InitMover_State();
        Singleton<PlayerBase>.Instance._Mover.b_isIdle = true;
        Singleton<PlayerBase>.Instance.InitPlayerBeforeMoveScene();
        Singleton<PlayerBase>.Instance._Effector.SetSpriteOrder(5);
        // Must be cleared before ChangeDamagedLayerToPlayerHit below, which does nothing while
        // b_isDead is true and would leave the player on the evade layer.
        b_isDead = false;
        Singleton<PlayerBase>.Instance.UnBlockInput();        // 씬로드 이후, 플레이어 입력 다시 가능하게끔
        Singleton<PlayerBase>.Instance.PlayingOn();
        UnBlockDamaged();     // 떨어지면서
        ChangeDamagedLayerToPlayerHit();
        // The wall mask, light mask and umbrella mask are switched off so none of them carries
        // over into the reloaded scene.
        Singleton<PlayerBase>.Instance.OnOffWallMask(false, true, 0f);
        Singleton<PlayerBase>.Instance._Effector.OffPlayerLightMask();
        Singleton<PlayerBase>.Instance._Effector.OnOffUmbrellaMask(false);
    }

    void LoadLastSaved()
    {
        // The reset runs before LoadData(0) overwrites playerstatusdata.
        PlayerInitAtDead();
        Singleton<StaticDataManager>.Instance.LoadData(0);
        // Passive fields here are copies, so they are refreshed from the freshly loaded data. This
        // can change max potions and abilities.
        CheckSpecific();
        Singleton<PlayerBase>.Instance._Mover.BlockChangeEff();
        // The saved n_CurrentPlayerType is cast to PlayerMover.PlayerType. BlockChangeEff runs
        // first, and the change is made without sound.
        Singleton<PlayerBase>.Instance._Mover.ChangePlayerTypeToWithOutSound((PlayerMover.PlayerType)
        Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentPlayerType);
        // The scene name comes from save slot 0's maindata entry.
        SceneLoader.loadScene(Singleton<StaticDataManager>.Instance.maindata[0].str_SavedScene);
    }

    public void SetAideOnHead(bool _bEnable)
    {
        b_AideOn = _bEnable;
        // Writes ability slot 19 in the shared data but does not run CheckAbility, so other
        // ability copies stay as they were.
        Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[19].b_Enabled = _bEnable;
        Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[19].b_Enabled = _bEnable;
        if (b_AideOn)
        {
            AideSprite.SetActive(true);
        }
        else
        {
            AideSprite.SetActive(false);
        }
    }

    public void SetWeaponEquiped(e_WeaponType _WeapontypeToChange)
    {
        // A blocked change returns silently. A weapon whose slot is disabled is also ignored
        // below, leaving weapontype unchanged.
        if (b_BlockedChangeWeapon == true)
        {
            return;
        }
        // The enum value indexes b_WeaponEnabled directly, so every e_WeaponType passed in needs a
        // slot in that array.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_WeaponEnabled[(int)_WeapontypeToChange].b_Enabled)
        {
            weapontype = _WeapontypeToChange;
            Singleton<PlayerBase>.Instance._Attacker.InitbyWeaponData();
            //현재 들고있는 무기 상태로 저장
            Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentWeapon = (int)weapontype;
            n_CurrentWeapon = (int)weapontype;
            // Aide never becomes lastweapontype, so the last real weapon is remembered across an
            // Aide switch.
            if (_WeapontypeToChange != e_WeaponType.Aide)
            {
                lastweapontype = _WeapontypeToChange;
                Singleton<StaticDataManager>.Instance.ChangeLastWeapon(_WeapontypeToChange);
            }
            Singleton<StatusUI>.Instance.InitWeapon();
        }
    }

    //-1 값 넣어서 0보다 작으면 무기 n-1로
    public void WeaponChangeL()//이러니 저러니 해도 L은 -1임
    {
        if(b_BlockedChangeWeapon ==true)
        {
            return;
        }
        // n_CurrentWeapon moves even when SetWeaponEquiped then rejects the disabled index. The
        // next successful equip overwrites it, and an enabled weapon at an index of n_WeaponCount
        // or higher is never reached by cycling.
        n_CurrentWeapon = CustomMath.CircularSub(0, n_WeaponCount - 1, 1, n_CurrentWeapon);
        SetWeaponEquiped((e_WeaponType)n_CurrentWeapon);
    }

    public void WeaponChangeR()
    {
        if (b_BlockedChangeWeapon == true)
        {
            return;
        }

        // Same cycle as WeaponChangeL in the other direction, with a range of 0 to n_WeaponCount -
        // 1 from CheckWeapon.
        n_CurrentWeapon =
            CustomMath.CircularAdd(0, n_WeaponCount - 1, 1, n_CurrentWeapon);
        SetWeaponEquiped((e_WeaponType)n_CurrentWeapon);
    }

    public void BlockChangeWeapon()
    {
        b_BlockedChangeWeapon = true;
    }

    public void UnBlockChangeWeapon()
    {
        b_BlockedChangeWeapon = false;
    }


    /// <summary>
    /// Lets OnEvade stop a running window before starting a new one.
    /// </summary>
    public Coroutine _CoroutineEvade;

    /// <summary>
    /// The parameter hides the f_EvadeTime field, so the duration passed by OnEvade is the one
    /// counted.
    /// </summary>
    public IEnumerator CoroutineEvade(float f_EvadeTime)
    {
        float timer = 0;

        while(CustomMath.AisBiggerThanB(f_EvadeTime , timer))
        {
            // The timer is scaled by the mover's stoptime and by timeScale, so a stoptime of 0
            // freezes the countdown.
            timer += Time.deltaTime * Singleton<PlayerBase>.Instance._Mover.stoptime * Time.timeScale;
            yield return null;
        }
       
        OffEvade();
    }

    /// <summary>
    /// The newest call wins. For example, if a 2 second window has run 0.5 seconds and a 1 second
    /// call arrives, evade ends 1 second later instead of 1.5.
    /// </summary>
    public void OnEvade(float _time, bool _isTwinkle)
    {
        b_isOnEvade = true;
        b_isTwinkle = _isTwinkle;

        ChangeDamagedLayerToPlayerEvade();

        if (_CoroutineEvade != null)
        {
            StopCoroutine(_CoroutineEvade);
        }
        _CoroutineEvade = StartCoroutine(CoroutineEvade(_time));
    }

    public void OffEvade()
    {
        b_isOnEvade = false;
        b_isTwinkle = false;

        // The damaged collider returns to Player_Hit, unless the player is dead.
        ChangeDamagedLayerToPlayerHit();
    }

    public void ChangeDamagedLayerToPlayerEvade()
    {
        // Only the damaged collider moves. The body colliders keep their physics layer, so the
        // player still collides with the level while evading.
        LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.DamagedCollider.gameObject, "Player_Evade");
    }

    public void ChangeDamagedLayerToPlayerHit()
    {
        // Also resets the three body colliders to Player_Physics, undoing
        // ChangeMainLayerToPlayerPhysicsEvade or PassPlatform. Skipped entirely while b_isDead is
        // true.
        if(b_isDead == false)
        {
            LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.DamagedCollider.gameObject, "Player_Hit");
            LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.MainCollider_Box.gameObject, "Player_Physics");
            LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.BotCollider_Box.gameObject, "Player_Physics");
            LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.MainCollider_Cap.gameObject, "Player_Physics");

        }
    }

    //선물 주우면서 무적 갖는 이유로 쓰임
    public void ChangeMainLayerToPlayerPhysicsEvade()
    {
        // The damaged collider is left as is. OffEvade, or any later
        // ChangeDamagedLayerToPlayerHit, returns these three colliders to Player_Physics.
        LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.MainCollider_Box.gameObject, "Player_Physics_Evade");
        LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.BotCollider_Box.gameObject, "Player_Physics_Evade");
        LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.MainCollider_Cap.gameObject, "Player_Physics_Evade");
    }

    public void ChangeMainLayerToPlayerPhysics()
    {
        // Unlike ChangeDamagedLayerToPlayerHit, this ignores b_isDead and leaves the damaged
        // collider untouched.
        LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.MainCollider_Box.gameObject, "Player_Physics");
        LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.BotCollider_Box.gameObject, "Player_Physics");
        LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.MainCollider_Cap.gameObject, "Player_Physics");
    }

    public void ChangeMainLayerToPlayerToPassPlatform()
    {
        // Moves the same three body colliders to a separate layer. Another layer call is needed to
        // bring them back.
        LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.MainCollider_Box.gameObject, "Player_Physics_PassPlatform");
        LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.BotCollider_Box.gameObject, "Player_Physics_PassPlatform");
        LayerController.ChangeLayer(Singleton<PlayerBase>.Instance._Mover.MainCollider_Cap.gameObject, "Player_Physics_PassPlatform");
    }

    public void EvadeAlphaTwinkle()
    {
        // Uses Time.deltaTime, so the blink follows timeScale. With f_Evade_AlphaTime 0.1, each
        // renderer toggles roughly every 0.1 seconds.
        evade_Alpha_Timer += Time.deltaTime;

        if(CustomMath.AisBiggerThanB(evade_Alpha_Timer , f_Evade_AlphaTime))
        {
            for (int i = 0; i < Singleton<PlayerBase>.Instance._Renderer.Length; i++)
            {
                evade_Alpha_Timer = 0;
                // Each renderer flips on its own alpha: anything not fully opaque becomes opaque
                // white and anything opaque becomes alphaWhite. Any previous tint is replaced with
                // white.
                if (Singleton<PlayerBase>.Instance._Renderer[i].material.color.a != 1)
                {
                    Singleton<PlayerBase>.Instance._Renderer[i].material.color = Color.white;
                }
                else
                {
                    Singleton<PlayerBase>.Instance._Renderer[i].material.color = alphaWhite;
                }
            }
        }
    }

    public void BlockDamaged()
    {
        b_BlockedDamaged = true;
    }

    public void UnBlockDamaged()
    {
        b_BlockedDamaged = false;
    }

    /// <summary>
    /// Scratch value reset on each SetDamagedPoint call and returned from it.
    /// </summary>
    int tmpDamage = 0;

    public int SetDamagedPoint(int _Damage, int _AttackType)
    {
        tmpDamage = 0;
        // Attack type 0 uses the monster reduction, type 1 the object reduction, and any other
        // type takes the damage unchanged.
        if (_AttackType == 0)
        {
            tmpDamage = _Damage - CustomMath.BoolToInt(b_SpeMonDamageDown) * n_SpeMonDamageDown;
        }
        else if (_AttackType == 1)
        {
            tmpDamage = _Damage - CustomMath.BoolToInt(b_SpeObsDamageDown) * n_SpeObjDamageDown;
        }
        else
        {
            tmpDamage = _Damage;
        }

        // Damage never drops below 1. For example, 2 damage with a reduction of 3 gives -1, which
        // becomes 1.
        if (tmpDamage <= 0)
        {
            tmpDamage = 1;
        }

        return tmpDamage;
    }

    public void Damaged(int n_Damage, int n_AttackType)
    {
        // This overload starts no knockback and no evade window, so each call while unblocked
        // takes HP.
        if (b_BlockedDamaged == false)
        {
            ReduceCurrentHP(SetDamagedPoint(n_Damage, n_AttackType));

            if (b_SpeAdditionalDamagedMP)
            {
                AddCurMPbyDamaged();
            }
            // Plays a single hit blink, and then the hit sound for the current player type from
            // Effdata_Special[2].
            Singleton<PlayerBase>.Instance._Effector.TwinkleOnce();

            Singleton<PlayerBase>.Instance._Effector.PlayAudio(
                Singleton<PlayerBase>.Instance._Effector.Effdata_Special[2].sfxdata[
                    (int)Singleton<PlayerBase>.Instance._Mover.playertype].str_FmodSFX_Loc);
        }
    }

    public void Damaged(Vector2 Target, int n_Damage, int n_AttackType)
    {
        if (b_BlockedDamaged == false)
        {
            // The source's y is replaced with the player's, so only its horizontal side matters.
            // Knockback runs before HP is reduced, so input and movement are already blocked if
            // this hit kills.
            KnockBack_Damaged(new Vector2(Target.x, transform.position.y), n_Damage,
                Singleton<PlayerBase>.Instance._Mover.f_KnockBack_Damaged_Power_X,
                Singleton<PlayerBase>.Instance._Mover.f_KnockBack_Damaged_Power_Y,
                Singleton<PlayerBase>.Instance._Mover.f_KnockBack_Damaged_ForceTime);

            ReduceCurrentHP(SetDamagedPoint(n_Damage, n_AttackType));
            if (b_SpeAdditionalDamagedMP)
            {
                AddCurMPbyDamaged();
            }

            // With UseItween, KnockBack_Damaged did not push, so the tween starts here. UseForce
            // was already pushed inside KnockBack_Damaged.
            if (e_KnockBackType == E_KnockBackType.UseItween)
            {
                KnockBackDamaged_AddForce();
            }

            // A hit ends umbrella gliding. When the player type is Lilly_Umbrella, the umbrella
            // rain also ends.
            if (Singleton<PlayerBase>.Instance._Mover.b_isUmbrellaGliding)
            {
                Singleton<PlayerBase>.Instance._Attacker.EndUmbrella_Glide();
            }
            if (Singleton<PlayerBase>.Instance._Mover.playertype ==
                PlayerMover.PlayerType.Lilly_Umbrella)
            {
                Singleton<PlayerBase>.Instance._Attacker.EndUmbrella_Rain();
            }

            Singleton<PlayerBase>.Instance._Effector.PlayAudio(
                Singleton<PlayerBase>.Instance._Effector.Effdata_Special[2].sfxdata[
                    (int)Singleton<PlayerBase>.Instance._Mover.playertype].str_FmodSFX_Loc);
        }


    }

    public void Damaged(Vector2 Target, int n_Damage, float x, float y, float f_KnockBackTime, int n_AttackType)
    {
        if (b_BlockedDamaged == false)
        {
            // KnockBack_Damaged does not read x, y or the time, so under UseForce its push uses
            // the mover's default powers. These values feed the tween below and the coroutine's
            // hold time.
            KnockBack_Damaged(new Vector2(Target.x, transform.position.y), n_Damage, x, y, f_KnockBackTime);

            ReduceCurrentHP(SetDamagedPoint(n_Damage, n_AttackType));
            if (b_SpeAdditionalDamagedMP)
            {
                AddCurMPbyDamaged();
            }

            // Stored after the coroutine has started. The coroutine reads f_RequestedKnockBackTime
            // only once its first loop has yielded, so these values are in place by then.
            b_isRequestedKnockBack = true;
            f_RequestedKnockBackPower_X = x;
            f_RequestedKnockBackPower_Y = y;
            f_RequestedKnockBackTime = f_KnockBackTime;

            if (e_KnockBackType == E_KnockBackType.UseItween)
            {
                KnockBackDamaged_AddForce(x, y, f_KnockBackTime);
            }

            if (Singleton<PlayerBase>.Instance._Mover.b_isUmbrellaGliding)
            {
                Singleton<PlayerBase>.Instance._Attacker.EndUmbrella_Glide();
            }
            if (Singleton<PlayerBase>.Instance._Mover.playertype ==
                PlayerMover.PlayerType.Lilly_Umbrella)
            {
                Singleton<PlayerBase>.Instance._Attacker.EndUmbrella_Rain();
            }

            Singleton<PlayerBase>.Instance._Effector.PlayAudio(
                Singleton<PlayerBase>.Instance._Effector.Effdata_Special[2].sfxdata[
                    (int)Singleton<PlayerBase>.Instance._Mover.playertype].str_FmodSFX_Loc);
        }
    }

    /// <summary>
    /// Lets KnockBack_Damaged restart the hold when a new hit lands mid-knockback.
    /// </summary>
    public Coroutine _Coroutineknockback_Damaged;

    public IEnumerator CoroutineKnockback_Damaged()
    {
        float timer = 0;
      
        // The first phase lasts the mover's f_KnockBack_Damaged_ForceTime, scaled by stoptime and
        // timeScale like the evade timer.
        while (CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance._Mover.f_KnockBack_Damaged_ForceTime, timer))
        {
            timer += Time.deltaTime * Singleton<PlayerBase>.Instance._Mover.stoptime * Time.timeScale;
            yield return null;
        }

        // int.Equals here resolves to object.Equals on two boxed enum values, so it is true
        // exactly when the type is UseForce.
        if (int.Equals(e_KnockBackType, E_KnockBackType.UseForce))
        {
            b_KnockBackDamaged_AddForce = false;
        }

        // With no requested time, the second wait is ForceTime - ForceTime = 0, so it ends at
        // once. Otherwise the extra wait is the requested time minus ForceTime; for example, 0.8 -
        // 0.3 = 0.5 for 0.8 seconds in total.
        if (f_RequestedKnockBackTime <= 0)
        {
            timer = 0;
            while (CustomMath.AisBiggerThanB(Singleton<PlayerBase>.Instance._Mover.f_KnockBack_Damaged_ForceTime - 
                Singleton<PlayerBase>.Instance._Mover.f_KnockBack_Damaged_ForceTime, timer))
            {
                timer += Time.deltaTime * Singleton<PlayerBase>.Instance._Mover.stoptime * Time.timeScale;
                yield return null;
            }
        }
        else
        {
            timer = 0;
            while (CustomMath.AisBiggerThanB(f_RequestedKnockBackTime - 
                Singleton<PlayerBase>.Instance._Mover.f_KnockBack_Damaged_ForceTime, timer))
            {
                timer += Time.deltaTime * Singleton<PlayerBase>.Instance._Mover.stoptime * Time.timeScale;
                yield return null;
            }
        }
        
        StopKnockBack_Damage();

    }

    public void KnockBack_Damaged(Vector2 _DamagedVector, int _Damage, float x, float y, float f_KnockBackTime)
    {
        // Input, all attacks, reserved dash, jump and roll, and movement are cleared and blocked.
        // StopKnockBack_Damage only reverses SetCanInput and the mover's BlockAll, so the
        // attacker's Block calls are not undone in this class.
        Singleton<PlayerBase>.Instance.SetCanInput(false);
        Singleton<PlayerBase>.Instance._Attacker.BlockLandAttack();
        Singleton<PlayerBase>.Instance._Attacker.StopLandAttack();
        Singleton<PlayerBase>.Instance._Attacker.BlockJumpAttack();
        Singleton<PlayerBase>.Instance._Attacker.StopJumpAttack();
        Singleton<PlayerBase>.Instance._Attacker.BlockActiveSkill();
        Singleton<PlayerBase>.Instance._Attacker.StopActiveSkill();
        Singleton<PlayerBase>.Instance._Attacker.BlockChargeAttacking();
        Singleton<PlayerBase>.Instance._Attacker.StopChargeAttacking();
        Singleton<PlayerBase>.Instance._Attacker.StopCoroutine_ChargeAttack();
        Singleton<PlayerBase>.Instance._Mover.InitDashReservedTime();
        Singleton<PlayerBase>.Instance._Mover.InitJumpReserveTimer();
        Singleton<PlayerBase>.Instance._Mover.InitRollingReservedTime();
        Singleton<PlayerBase>.Instance._Mover.StopAll();
        Singleton<PlayerBase>.Instance._Mover.BlockAll();
        Singleton<PlayerBase>.Instance._Mover.b_isJumpHighest = false;
        // Every knockback also grants invulnerability. For example, f_EvadeTime 1.0 with 0.5 extra
        // gives 1.5 seconds when the passive is on.
        OnEvade(f_EvadeTime + f_SpeEvadeAdditionalTimer * CustomMath.BoolToInt(b_SpeImmotalTimeUp), true);

        n_DamagedDirectionSetter = transform.position.x > _DamagedVector.x ? 1 : -1;
        // Only UseForce pushes here. The UseItween callers start their tween after this method
        // returns.
        if (int.Equals(e_KnockBackType, E_KnockBackType.UseForce))
        {
            b_KnockBackDamaged_AddForce = true;
            KnockBackDamaged_AddForce();
        }

        Singleton<PlayerBase>.Instance._Mover.b_isKnockBacking_Damaged = true;
        Singleton<PlayerBase>.Instance._Effector.PlayAnimation();
        // A hit during an earlier knockback restarts the timing from zero instead of running two
        // coroutines.
        if (_Coroutineknockback_Damaged != null)
        {
            StopCoroutine(_Coroutineknockback_Damaged);
        }
        _Coroutineknockback_Damaged = StartCoroutine(CoroutineKnockback_Damaged());
    }

    public void StopKnockBack_Damage()
    {
        // Restores input and movement, clears the force flag and the requested values, and replays
        // the animation so the effector can leave the knockback pose.
        Singleton<PlayerBase>.Instance.SetCanInput(true);
        Singleton<PlayerBase>.Instance._Mover.UnBlockAll();
        if (int.Equals(e_KnockBackType, E_KnockBackType.UseForce))
        {
            b_KnockBackDamaged_AddForce = false;
        }
        b_isRequestedKnockBack = false;
        f_RequestedKnockBackPower_X = 0;
        f_RequestedKnockBackPower_Y = 0;
        f_RequestedKnockBackTime = 0;
        Singleton<PlayerBase>.Instance._Mover.b_isKnockBacking_Damaged = false;
        Singleton<PlayerBase>.Instance._Effector.PlayAnimation();
    }

    public Vector2 DamagedPosition;

    public void KnockBackDamaged_AddForce()
    {
        // Velocity is zeroed first so the push starts from rest rather than adding to a fall or
        // dash.
        Singleton<PlayerBase>.Instance.VelocityChange(Vector2.zero);

        // Upward knockback clears the landed flag and marks falling, so the mover does not treat
        // the player as grounded on the next check.
        if(Singleton<PlayerBase>.Instance._Mover.f_KnockBack_Damaged_Power_Y>0)
        {
            Singleton<PlayerBase>.Instance._Mover.b_isLanded = false;                     // 바닥 판정 끄자   
            Singleton<PlayerBase>.Instance._Mover.b_isFalling = true;
        }

        if (int.Equals(e_KnockBackType, E_KnockBackType.UseForce))
        {
            // ForceMode2D.Force applied once changes velocity by force times the fixed timestep
            // divided by mass. For example, 500 with a 0.02 step and mass 1 gives 10 units per
            // second.
            Singleton<PlayerBase>.Instance._Mover._Rigidbody.AddForce(new Vector2(
                Singleton<PlayerBase>.Instance._Mover.f_KnockBack_Damaged_Power_X * n_DamagedDirectionSetter, 0), ForceMode2D.Force);
            Singleton<PlayerBase>.Instance._Mover._Rigidbody.AddForce(new Vector2(
                0, Singleton<PlayerBase>.Instance._Mover.f_KnockBack_Damaged_Power_Y), ForceMode2D.Force);
        }
        else if (e_KnockBackType == E_KnockBackType.UseItween)
        {
            // Tweens the transform to an offset from the current position over ForceTime. The x
            // offset is scaled by n_DamagedDirectionSetter, and the y offset is the vertical
            // power.
            iTween.MoveTo(gameObject,
                new Vector3(transform.position.x + Singleton<PlayerBase>.Instance._Mover.f_KnockBack_Damaged_Power_X
                * n_DamagedDirectionSetter,
                transform.position.y + Singleton<PlayerBase>.Instance._Mover.f_KnockBack_Damaged_Power_Y),
                Singleton<PlayerBase>.Instance._Mover.f_KnockBack_Damaged_ForceTime);
        }
        if (Singleton<PlayerBase>.Instance._Mover.b_isCarryingObject)
        {
            Singleton<PlayerBase>.Instance._Mover.StopCarryObject();
        }
        // The fall start height is reset to the current foot height, so fall-distance checks count
        // from the hit point.
        Singleton<PlayerBase>.Instance._Mover.f_FallStartPos = Singleton<PlayerBase>.Instance._Mover.FootPos.transform.position.y;
        CameraEffectManager.OnHitPlayer(transform.position);
    }

    public void KnockBackDamaged_AddForce(float x, float y, float time)
    {
        Singleton<PlayerBase>.Instance.VelocityChange(Vector2.zero);

        if(y >0)
        {
            Singleton<PlayerBase>.Instance._Mover.b_isLanded = false;                     // 바닥 판정 끄자   
            Singleton<PlayerBase>.Instance._Mover.b_isFalling = true;
        }

        // A zero or negative time becomes 0.1 seconds before it reaches the tween.
        if(time <= 0)
        {
            time = 0.1f;
        }

        if (int.Equals(e_KnockBackType, E_KnockBackType.UseForce))
        {
            // Same push as the parameterless version, but with the caller's x and y in place of
            // the mover's defaults.
            Singleton<PlayerBase>.Instance._Mover._Rigidbody.AddForce(new Vector2(x * n_DamagedDirectionSetter, 0), ForceMode2D.Force);
            Singleton<PlayerBase>.Instance._Mover._Rigidbody.AddForce(new Vector2(0, y), ForceMode2D.Force);
        }
        else if (e_KnockBackType == E_KnockBackType.UseItween)
        {
            iTween.MoveTo(gameObject,
                new Vector3(transform.position.x + x * n_DamagedDirectionSetter,
                transform.position.y + y),
                time);
        }
        if (Singleton<PlayerBase>.Instance._Mover.b_isCarryingObject)
        {
            Singleton<PlayerBase>.Instance._Mover.StopCarryObject();
        }
        Singleton<PlayerBase>.Instance._Mover.f_FallStartPos = Singleton<PlayerBase>.Instance._Mover.FootPos.transform.position.y;
        CameraEffectManager.OnHitPlayer(transform.position);
    }

    public void SetAbilityTrue(int n_AbilityNo)
    {
        SetAbility(n_AbilityNo, true);
    }

    public void SetAbilityFalse(int n_AbilityNo)
    {
        SetAbility(n_AbilityNo, false);
    }

    public void SetAbility(int n_AbilityNo, bool b_Enabled)
    {
        // Writes the shared slot and forwards it to SetPlayerDataAbility. CheckAbility then
        // recopies every slot onto PlayerBase, mover and attacker.
        Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[n_AbilityNo].b_Enabled = b_Enabled;

        if (Singleton<StaticDataManager>.Instance)
        {
            Singleton<StaticDataManager>.Instance.SetPlayerDataAbility(n_AbilityNo, b_Enabled);
        }
        CheckAbility();
        // Movement blocks are lifted after every ability change, including disabling.
        Singleton<PlayerBase>.Instance._Mover.UnBlockAll();
    }


    public void CheckAbility()//각 플레이어마다 move and attack script에 어빌리티별 데이터 set하는 거임
    {
        //[0] not use
        Singleton<PlayerBase>.Instance.b_CanGetInput = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[0].b_Enabled = true;
        // The chained assignment above sets slot 0 to true and then b_CanGetInput to true, so
        // every CheckAbility call re-enables input. Slots 1 to 18 map one to one onto the mover
        // and attacker flags below.
        Singleton<PlayerBase>.Instance._Mover.b_CanMove = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[1].b_Enabled;
        Singleton<PlayerBase>.Instance._Mover.b_CanHighLanding = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[2].b_Enabled;
        Singleton<PlayerBase>.Instance._Mover.b_CanJump = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[3].b_Enabled;
        Singleton<PlayerBase>.Instance._Mover.b_CanDownJump = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[4].b_Enabled;
        Singleton<PlayerBase>.Instance._Attacker.b_CanLandAttack = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[5].b_Enabled;
        Singleton<PlayerBase>.Instance._Attacker.b_CanJumpAttack = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[6].b_Enabled;
        Singleton<PlayerBase>.Instance._Attacker.b_CanActiveSkill = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[7].b_Enabled;
        Singleton<PlayerBase>.Instance._Mover.b_CanRolling = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[8].b_Enabled;
        Singleton<PlayerBase>.Instance._Mover.b_CanDash = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[9].b_Enabled;
        Singleton<PlayerBase>.Instance._Mover.b_CanWallHold= Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[10].b_Enabled;
        Singleton<PlayerBase>.Instance._Mover.b_CanDoubleJump = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[11].b_Enabled;
        // Slot 12 is the item-use switch that SetStatusUI also reads for HUDOn.
        b_CanUseItem = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[12].b_Enabled;
        Singleton<PlayerBase>.Instance._Mover.b_CanChangePlayer = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[13].b_Enabled;
        Singleton<PlayerBase>.Instance._Mover.b_CanWaterMove = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[14].b_Enabled;
        Singleton<PlayerBase>.Instance._Mover.b_CanCarryObject = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[15].b_Enabled;
        Singleton<PlayerBase>.Instance._Mover.b_CanSuperJump = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[16].b_Enabled;
        Singleton<PlayerBase>.Instance._Mover.b_CanWallSuperDash = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[17].b_Enabled;
        Singleton<PlayerBase>.Instance._Attacker.b_CanBreakWall = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[18].b_Enabled;
        // Slot 19 drives both b_AideOn and AideSprite, so a reset hides the sprite.
        b_AideOn = Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[19].b_Enabled;
        if (b_AideOn)
        {
            AideSprite.SetActive(true);
        } else
        {
            AideSprite.SetActive(false);
        }
    }

    public void ResetAbility()
    {
        // Every slot is cleared, but CheckAbility then sets slot 0 back to true, so input stays
        // enabled.
        for (int i = 0; i < Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled.Length ; i++)
        {
            Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[i].b_Enabled = false;
        }
        CheckAbility();
    }

    // -------- 무기 부분

    public void SetWeaponTrue(int n_WeaponNo)
    {
        SetWeaponEnable(n_WeaponNo, true);
    }

    public void SetWeaponEnable(int n_WeaponNo, bool b_Enabled)
    {
        // Only writes the shared slot. n_WeaponCount stays the same until CheckWeapon runs.
        Singleton<StaticDataManager>.Instance.playerstatusdata.b_WeaponEnabled[n_WeaponNo].b_Enabled = b_Enabled;
    }

    public void CheckWeapon()//각 무기마다 attack script에 무기별 데이터 set하는 거임
    {
        // Slot 0 is forced on, so one weapon is always enabled for equipping and counting.
        Singleton<StaticDataManager>.Instance.playerstatusdata.b_WeaponEnabled[0].b_Enabled = true;
        n_CurrentWeapon = Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentWeapon;
        lastweapontype = Singleton<StaticDataManager>.Instance.LastWeaponType;
        // The stored weapon is equipped through the normal path, which ignores it if changes are
        // blocked or its slot is disabled.
        SetWeaponEquiped((e_WeaponType)n_CurrentWeapon);
        n_WeaponCount = 0;
        for (int i = 0; i < Singleton<StaticDataManager>.Instance.playerstatusdata.b_WeaponEnabled.Length; i++)
        {

            if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_WeaponEnabled[i].b_Enabled)
            {
                n_WeaponCount++;
            }
        }
        //  0: hand, max -> if (b_CannonLilly) -1 to count
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[13].b_Enabled)
        {
            // For example, slots 0, 1 and 7 enabled with ability 13 on give 3 - 1 = 2, so cycling
            // covers indices 0 and 1.
            n_WeaponCount--;
        }
    }
    public void ResetWeapon()
    {
        for (int i = 0; i < Singleton<StaticDataManager>.Instance.playerstatusdata.b_WeaponEnabled.Length; i++)
        {
            // After the wipe, CheckWeapon re-enables slot 0, leaving a count of 1, or 0 when
            // ability 13 is on.
            Singleton<StaticDataManager>.Instance.playerstatusdata.b_WeaponEnabled[i].b_Enabled = false;
        }

        CheckWeapon();
    }

    // -----------특성 부분

    // 특성창 -> 특성 획득
    public void PassiveSKillUI_GetSpecific(int _SpecificNo, int _SpecificPointAmount)
    {
        // Points are taken first, clamped at 0 by ReduceCurrentSpecificPoint, and then the passive
        // is enabled and saved.
        ReduceCurrentSpecificPoint(_SpecificPointAmount);
        SetSpecificTrue(_SpecificNo);
    }

    void SetSpecificTrue(int n_SpecificNo)
    {
        // SetSpecific already forwards to SetPlayerDataSpecific. Save_SavePassive is what persists
        // the change.
        SetSpecific(n_SpecificNo, true);
        Singleton<StaticDataManager>.Instance.SetPlayerDataSpecific(n_SpecificNo, true);
        Singleton<StaticDataManager>.Instance.Save_SavePassive();
    }

    void SetSpecificFalse(int n_SpecificNo)
    {
        SetSpecific(n_SpecificNo, false);
        Singleton<StaticDataManager>.Instance.SetPlayerDataSpecific(n_SpecificNo, false);
        Singleton<StaticDataManager>.Instance.Save_SavePassive();
    }

    public void SetSpecific(int n_SpecificNo, bool b_Enabled)
    {
        Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[n_SpecificNo].b_Enabled = b_Enabled;


        if (Singleton<StaticDataManager>.Instance)
        {
            Singleton<StaticDataManager>.Instance.SetPlayerDataSpecific(n_SpecificNo, b_Enabled);

            // Each call that enables passive 5, 13 or 16 adds one max potion and one current
            // potion, even if the passive was already on.
            if (n_SpecificNo == 5 && b_Enabled || n_SpecificNo == 13 && b_Enabled || n_SpecificNo == 16 && b_Enabled)
            {
                AddMaxtPotion(1);
            }
        }

        // CheckSpecific then recomputes the max potions. For example, with max 3 and current 3,
        // enabling 5 with n_SpeAdditionalPotion 1 makes AddMaxtPotion give 4 and 4, and the
        // formula also gives 3 + 1 = 4.
        CheckSpecific();
    }

    public void CheckSpecific()
    {

        // Passive slot 0 is applied straight to the coin magnet object, without storing a flag in
        // this component.
        SetCoinMagnet(Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[0].b_Enabled);

        b_SpeAdditionalCoin = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[1].b_Enabled;
        b_SpeAdditionalObjMP = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[2].b_Enabled;
        b_SpeAdditionalMonMp = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[3].b_Enabled;
        b_SpeAdditionalDamagedMP = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[4].b_Enabled;

        b_SpeAdditionalPotion = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[5].b_Enabled;
        b_SpeShowBossHP = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[6].b_Enabled;
        b_SpeDashAttack = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[7].b_Enabled;
        b_SpeShrink = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[8].b_Enabled;
        b_SpeDownChargeAttack = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[9].b_Enabled;
        b_SpePoisonWaterSwim = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[10].b_Enabled;

        //limitation 해금하기!
        b_SpeShortenChargeAttack = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[11].b_Enabled;
        b_SpeFasterDashSpeed = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[12].b_Enabled;
        b_SpeDashEvade = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[13].b_Enabled;
        b_SpeShortenRollingCooltime = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[14].b_Enabled;
        b_SpeDashAfterDoubleJump = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[15].b_Enabled;
        b_SpeAdditionalPotion2 = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[16].b_Enabled;
        b_SpeRage = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[17].b_Enabled;
        b_SpeAttackSpeedUp = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[18].b_Enabled;

        b_SpeBasicAttDmgUp = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[19].b_Enabled;
        b_SpeImmotalTimeUp = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[20].b_Enabled;
        b_SpeMonDamageDown = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[21].b_Enabled;
        b_SpeObsDamageDown = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[22].b_Enabled;
        b_SpeSkillAttDmgUp = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[23].b_Enabled;

        // The shrink passive enables abilities 13, 14 and 15. Each SetAbilityTrue reruns
        // CheckAbility and UnBlockAll. Weapon 7 is only marked enabled in data.
        if(b_SpeShrink)
        {
            SetAbilityTrue(13);
            SetAbilityTrue(14);
            SetAbilityTrue(15);
            SetWeaponTrue(7);
        }

        // Max potions are rebuilt from a base of 3. For example, 3 + 1 * 1 + 1 * 2 = 6 with both
        // potion passives on. The current count is not reduced here.
        SetMaxPotion(3 + Convert.ToInt32(b_SpeAdditionalPotion) * n_SpeAdditionalPotion + Convert.ToInt32(b_SpeAdditionalPotion2) * n_SpeAdditionalPotion2);
        // The mover reloads its player data after the passive flags change, so movement values
        // follow the new passives.
        Singleton<PlayerBase>.Instance._Mover.InitMover_PlayerData();
    }

    public void SetCoinMagnet(bool _TF)
    {
        // SetActive is only called when the requested state differs from the object's own active
        // state.
        if (_TF != Coin_CoinMagnet.gameObject.activeSelf)
        {
            Coin_CoinMagnet.gameObject.SetActive(_TF);
        }
    }

    /// <summary>
    /// Has an empty body, so calling it changes nothing.
    /// </summary>
    public void SetMapCompass(bool _TF)
    {

    }

}

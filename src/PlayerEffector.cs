/*
 * Drives the player's visual and audio feedback. It picks which Animator state to play from the
 * movement, attack and status flags on the PlayerBase singleton, and exposes methods that play
 * FMOD one-shots, particles and camera effects. Start fills each EffectData's animation-name table
 * once, and PlayAnimation then indexes those tables by the mover's playertype, so Start must run
 * before any animation is chosen. The material tint, a timed alpha twinkle and a coroutine that
 * grows or shrinks the back light are also driven from here. Each coroutine is guarded by a stored
 * Coroutine handle so only one of each runs at a time.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections;
using FMODUnity;
using Gcaseres.SpriteAlphaMask.Core.Components;

public class PlayerEffector : MonoBehaviour
{
    public Animator _Anim;
    /// <summary>
    /// Groups an animation-name table with sounds and objects for one effect. str_animName is
    /// indexed by the mover's playertype cast to int, and Start writes columns 0, 1 and 2, so every
    /// entry needs at least three slots or Start throws IndexOutOfRangeException.
    /// </summary>
    [System.Serializable]
    public struct EffectData
    {
        /// <summary>
        /// Start prefixes this base name with "Areum_" or "Aide_" to build the Animator state names
        /// that PlayAnimation passes to Play.
        /// </summary>
        public string EffectName;
        [Tooltip("Length 3이상")]
        public string[] str_animName;
        public SFX_Manager.SFXData[] sfxdata;
        public GameObject[] Obj_Effect;
    }
    /// <summary>
    /// Start overwrites this with the PlayerBase singleton, so any Inspector value is replaced.
    /// </summary>
    public PlayerBase player;
    public int n_EffectType = 0;
    //야매
    public GameObject HairSoul;
    /// <summary>
    /// PlayAnimation reads fixed indices up to 10 and Start writes indices 0, 1, 3 and 4 directly,
    /// so this array needs at least 11 entries.
    /// </summary>
    public EffectData[] Effdata_BasicMove;
    /// <summary>
    /// PlayAnimation reads fixed indices 0 through 20, so at least 21 entries are needed; index 8
    /// also supplies the charge-attack loop sound.
    /// </summary>
    public EffectData[] Effdata_AideOnly;
    /// <summary>
    /// Indices 0 to 3 are read: 0 and 1 as an intro/loop pair while b_isTributing, 2 for damage
    /// knockback and 3 on death.
    /// </summary>
    public EffectData[] Effdata_Special;
    /// <summary>
    /// While true, PlayAnimation skips its normal chain, though the death and forced-move states
    /// still play. Update clears the flag after the current state finishes one cycle.
    /// </summary>
    [Tooltip("다른곳에서 강제로 애니메이션 실행")]
    public bool b_isForcedAnimPlaying;

    //이동 관련
    [Header("이동 관련")]
    public GameObject Go_JumpEffect;
    public GameObject Go_LandEffect;
    public GameObject Go_RollingEffect;
    public GameObject Go_WallHoldEffect;
    public GameObject Go_WallJumpEffect;
    public GameObject Go_DoubleJumpEffect;
    /// <summary>
    /// Indexed by playertype, with one FMOD event path per player type; a null or empty entry makes
    /// PlayAudio do nothing.
    /// </summary>
    public string[] SFX_FootStepAudioLoc;
    public string[] SFX_WaterMoveAudioLoc;

    //전투 관련
    [Header("전투 관련")]
    public GameObject Go_DamagedEffect;

    //비전투 관련
    [Header("비전투 관련")]
    [Tooltip("0 : GetCoin / 1 : UsePotion / 3 : GetAbility")]
    public SFX_Manager.SFXData[] str_SFX_Status;
    public SFX_Manager.SFXData[] str_SFX_HighLanding;
    public GameObject ChangePlayerEff;
    //Sight 관련
    [Header("Sight 관련")]
    public GameObject BackLight;
    /// <summary>
    /// Target scale read by CoroutineChangeLightSize; ChangeLightSize sets it only when no change
    /// is running.
    /// </summary>
    public Vector2 v_ChangeTo;
    /// <summary>
    /// Default back-light scale used by SetLightSize_Original; its 4:3 ratio matches the 0.4:0.3
    /// growth ratio in CoroutineChangeLightSize.
    /// </summary>
    private Vector2 light_Original = new Vector2(4, 3);
    public float f_ChangeSpeed;

    //캐릭터 두꺽이 대화 애니메이션
    [Header("두꺽이 대화 애니메이션")]
    public Transform AideTalkPos;
    public Animator _AideAnimForTalk;
    public EffectData AideTalkEff;

    //깜빡임
    [Header("깜빡임")]
    public Color TwinkleColor;
    /// <summary>
    /// Duration that CoroutineTwinkleOnce counts in its scaled timer.
    /// </summary>
    public float f_TwinkleTime = 0;

    /// <summary>
    /// True only while CoroutineTwinkleOnce is running.
    /// </summary>
    public bool b_TwinkleOnce = false;


    /// <summary>
    /// Scratch copy of the back light's current scale, refreshed on every frame of
    /// CoroutineChangeLightSize.
    /// </summary>
    private Vector2 v_tmp = new Vector2();

    //LayerOrder
    [Header("LayerOrder")]
    public SpriteRenderer playerRend;
    public SpriteRenderer aideRend;
    public Transform[] particlePos;
    public Transform botPos;
    public GameObject jumpTrail;
    public AutoOnOff jumpTrailOnOff;

    public BoomAndTracking potionParticle;

    public SpriteRenderer sprr_MaskUmbrella;

    public AlphaMaskSprite umbrellaMask;
    public AlphaMaskSprite lampweaponMask;
    public AlphaMaskSprite wallMask;
    public WallMaskEffector wallMaskEffector;
    public AlphaMaskSprite lightMask;

    void Start()
    {
        // Must come before the loops and the final PlayAnimation call, which reads this player's
        // mover and status.
        player = Singleton<PlayerBase>.Instance;

        HairSoul.SetActive(false);

        // Column 0 gets the "Areum_" state, column 1 the "Aide_" state, and column 2 also defaults
        // to "Areum_". For example, EffectName "Jump" gives Areum_Jump, Aide_Jump and Areum_Jump.
        for (int i = 0; i < Effdata_BasicMove.Length; i++)
        {
            Effdata_BasicMove[i].str_animName[0] = "Areum_" + Effdata_BasicMove[i].EffectName;
            Effdata_BasicMove[i].str_animName[1] = "Aide_" + Effdata_BasicMove[i].EffectName;
            Effdata_BasicMove[i].str_animName[2] = "Areum_" + Effdata_BasicMove[i].EffectName;
        }
        // Overrides column 2 of four entries with umbrella states. PlayAnimation uses column 2 of
        // entries 3 and 4 while umbrella gliding, and playertype 2 selects these states too.
        Effdata_BasicMove[0].str_animName[2] = "UmbSkill_Idle";
        Effdata_BasicMove[1].str_animName[2] = "UmbSkill_Move";
        Effdata_BasicMove[3].str_animName[2] = "UmbSkill_Highest";
        Effdata_BasicMove[4].str_animName[2] = "UmbSkill_Fall";
        // Aide-only entries fill only column 1; columns 0 and 2 keep whatever the Inspector holds.
        for (int i = 0; i < Effdata_AideOnly.Length; i++)
        {
            Effdata_AideOnly[i].str_animName[1] = "Aide_" + Effdata_AideOnly[i].EffectName;
        }
        // Special entries fill columns 0 and 1; column 2 keeps its Inspector value.
        for (int i = 0; i < Effdata_Special.Length; i++)
        {
            Effdata_Special[i].str_animName[0] = "Areum_" + Effdata_Special[i].EffectName;
            Effdata_Special[i].str_animName[1] = "Aide_" + Effdata_Special[i].EffectName;
        }
        
        // Chooses the first state once the tables are built.
        PlayAnimation();
    }

    /// <summary>
    /// Enables all four alpha-mask components together.
    /// </summary>
    public void OnAlphaMaskSprites()
    {
        umbrellaMask.enabled = true;
        lampweaponMask.enabled = true;
        wallMask.enabled = true;
        lightMask.enabled = true;
    }

    void Update()
    {
        if (b_isForcedAnimPlaying)
        {
            // A normalizedTime above 1 means the current layer-0 state has played through once. A
            // forced animation therefore lasts one cycle before normal selection resumes, and a
            // looping forced state also ends after its first loop.
            if (_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
            {
                EndForcePlayerAnim();
            }
        }
    }

    public void EffectOn(int _EffectType)
    {

    }
    public void EffectOff()
    {

    }

    /// <summary>
    /// Writes the colour only to renderers whose material colour differs, so repeated calls with
    /// the same colour make no assignments.
    /// </summary>
    public void SetPlayerColor(Color _color)
    {
        for (int i = 0; i < player._Renderer.Length; i++)
        {
            if (player._Renderer[i].material.color != _color)
            {
                player._Renderer[i].material.color = _color;
            }
        }
    }
    /// <summary>
    /// Replaces only the alpha channel and keeps each renderer's own RGB. For example, a colour of
    /// (1,0,0,0.3) sets alpha 0.3 and leaves the tint as it was.
    /// </summary>
    public void SetPlayerAlpha(Color _colorAlpha)
    {
        for (int i = 0; i < player._Renderer.Length; i++)
        {
            if (player._Renderer[i].material.color.a != _colorAlpha.a)
            {
                player._Renderer[i].material.color = new Color(player._Renderer[i].material.color.r, player._Renderer[i].material.color.g, player._Renderer[i].material.color.b, _colorAlpha.a);
            }
        }
    }
    /// <summary>
    /// Resets every renderer to opaque white, undoing both SetPlayerColor and SetPlayerAlpha.
    /// </summary>
    public void SetPlayerWhite()
    {
        for (int i = 0; i < player._Renderer.Length; i++)
        {
            if (player._Renderer[i].material.color != new Color(1, 1, 1, 1))
            {
                player._Renderer[i].material.color = new Color(1, 1, 1, 1);
            }
        }
    }

    /// <summary>
    /// Non-null while a twinkle runs; TwinkleOnce uses it as the busy guard, and the coroutine
    /// clears it when it ends.
    /// </summary>
    public Coroutine _CoroutineTwinkleOnce;
    public void TwinkleOnce()
    {
        // A call made while a twinkle is running is ignored rather than restarting it.
        if (_CoroutineTwinkleOnce != null) return;

        b_TwinkleOnce = true;
        _CoroutineTwinkleOnce = StartCoroutine(CoroutineTwinkleOnce());
    }
    public IEnumerator CoroutineTwinkleOnce()
    {
        Color tmp = new Color(1, 1, 1, 1);
        // Applies the twinkle alpha at once and holds it until the timer passes f_TwinkleTime.
        SetPlayerAlpha(TwinkleColor);
        float timer = 0;

        while (CustomMath.AisBiggerThanB(f_TwinkleTime, timer))
        {
            // Time.deltaTime is already scaled by timeScale, so multiplying again makes the timer
            // run at timeScale squared. At timeScale 0.5 and stoptime 1, a 0.4 s twinkle lasts 1.6
            // s of real time, and stoptime 0 stops the timer entirely.
            timer += Time.deltaTime * player._Mover.stoptime * Time.timeScale;
            yield return null;

        }

        // Restores full alpha, not the alpha the renderers had before the twinkle.
        SetPlayerAlpha(tmp);
        _CoroutineTwinkleOnce = null;
        b_TwinkleOnce = false;
        yield break;
    }




    /**************************/
    /*애니메이션 & 이펙트 */
    /**************************/


    public void Shake_Attack()
    {

    }
    public void Shake_Damaged()
    {

    }

    /// <summary>
    /// Chooses one Animator state from the player's flags in strict priority. Death, forced move
    /// and the forced-animation stop come first, then damage, tribute, super jump, wall super dash,
    /// charge attacks, dash, roll, carrying, attacks, skill, high landing, water, idle, wall,
    /// falling and jumping, with idle as the fallback. State names come from column (int)playertype
    /// of an EffectData table, so reordering branches changes which animation wins when several
    /// flags are set.
    /// </summary>
    public void PlayAnimation()
    {
        if (player._Status.b_isDead)
        {
            // Death wins over everything, including an active forced animation.
            _Anim.Play(Effdata_Special[3].str_animName[(int)player._Mover.playertype]);
        }
        else if (player._Mover.b_ForcedMove)
        {
            // Forced movement plays the move state on the ground and the fall state in the air,
            // and also overrides a forced animation.
            if (player._Mover.b_isLanded)
            {
                _Anim.Play(Effdata_BasicMove[1].str_animName[(int)player._Mover.playertype]);
            }
            else
            {
                _Anim.Play(Effdata_BasicMove[4].str_animName[(int)player._Mover.playertype]);
            }
        }
        else
        {
            // A forced animation blocks only the branches below this point.
            if (b_isForcedAnimPlaying) return;

            if (player._Mover.b_isKnockBacking_Damaged)
            {
                _Anim.Play(Effdata_Special[2].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Mover.b_isTributing)
            {
                // Intro/loop pattern: the intro (entry 0 here) replays until it has run past 1.2
                // of its length. After that the loop (entry 1) takes over and keeps playing once
                // it is current. For example, the intro at normalizedTime 1.25 moves to the loop,
                // while the intro at 0.8 plays again.
                if ((_Anim.GetCurrentAnimatorStateInfo(0).IsName(Effdata_Special[0].str_animName[(int)player._Mover.playertype])
                    && _Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.2f)
                    || _Anim.GetCurrentAnimatorStateInfo(0).IsName(Effdata_Special[1].str_animName[(int)player._Mover.playertype]))
                {
                    _Anim.Play(Effdata_Special[1].str_animName[(int)player._Mover.playertype]);
                }
                else
                {
                    _Anim.Play(Effdata_Special[0].str_animName[(int)player._Mover.playertype]);
                }
            }
            else if (player._Mover.b_isSuperJumpCharging)
            {
                // Same intro/loop pattern while super-jump charging, with entry 15 as the intro
                // and entry 16 as the loop.
                if ((_Anim.GetCurrentAnimatorStateInfo(0).IsName(Effdata_AideOnly[15].str_animName[(int)player._Mover.playertype])
                    && _Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.2f)
                    || _Anim.GetCurrentAnimatorStateInfo(0).IsName(Effdata_AideOnly[16].str_animName[(int)player._Mover.playertype]))
                {
                    _Anim.Play(Effdata_AideOnly[16].str_animName[(int)player._Mover.playertype]);
                }
                else
                {
                    _Anim.Play(Effdata_AideOnly[15].str_animName[(int)player._Mover.playertype]);
                }
            }
            else if (player._Mover.b_isSuperJumping)
            {
                _Anim.Play(Effdata_AideOnly[17].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Mover.b_isWallSuperDashCharging)
            {
                // Same pattern for wall super dash charging, with entry 18 as the intro and entry
                // 19 as the loop.
                if ((_Anim.GetCurrentAnimatorStateInfo(0).IsName(Effdata_AideOnly[18].str_animName[(int)player._Mover.playertype])
                    && _Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.2f)
                    || _Anim.GetCurrentAnimatorStateInfo(0).IsName(Effdata_AideOnly[19].str_animName[(int)player._Mover.playertype]))
                {
                    _Anim.Play(Effdata_AideOnly[19].str_animName[(int)player._Mover.playertype]);
                }
                else
                {
                    _Anim.Play(Effdata_AideOnly[18].str_animName[(int)player._Mover.playertype]);
                }
            }
            else if (player._Mover.b_isWallSuperDashing)
            {
                _Anim.Play(Effdata_AideOnly[20].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Attacker.b_isChargeDownAttackEndDelay)
            {
                _Anim.Play(Effdata_AideOnly[14].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Attacker.b_isChargeAttackEndDelay)
            {
                _Anim.Play(Effdata_AideOnly[9].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Attacker.b_isChargeDownAttacking)
            {
                // Same pattern for the charged down attack, with entry 12 as the intro and entry
                // 13 as the loop.
                if ((_Anim.GetCurrentAnimatorStateInfo(0).IsName(Effdata_AideOnly[12].str_animName[(int)player._Mover.playertype])
                    && _Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.2f)
                    || _Anim.GetCurrentAnimatorStateInfo(0).IsName(Effdata_AideOnly[13].str_animName[(int)player._Mover.playertype]))
                {
                    _Anim.Play(Effdata_AideOnly[13].str_animName[(int)player._Mover.playertype]);
                }
                else
                {
                    _Anim.Play(Effdata_AideOnly[12].str_animName[(int)player._Mover.playertype]);
                }
            }
            else if (player._Attacker.b_isChargeAttacking)
            {
                // Same pattern for the charged attack, with entry 7 as the intro and entry 8 as
                // the loop.
                if ((_Anim.GetCurrentAnimatorStateInfo(0).IsName(Effdata_AideOnly[7].str_animName[(int)player._Mover.playertype])
                    && _Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.2f)
                    || _Anim.GetCurrentAnimatorStateInfo(0).IsName(Effdata_AideOnly[8].str_animName[(int)player._Mover.playertype]))
                {
                    _Anim.Play(Effdata_AideOnly[8].str_animName[(int)player._Mover.playertype]);
                }
                else
                {
                    _Anim.Play(Effdata_AideOnly[7].str_animName[(int)player._Mover.playertype]);
                }
            }
            else if (player._Attacker.b_isChargeAttackCharging)
            {
                // Picks one of four states from charge progress and movement: finished and moving
                // plays 11, finished and still plays 6, charging and moving plays 10, and charging
                // and still plays 5.
                if (player._Attacker.b_ChargeAttackChargeFinished)
                {
                    if (player._Mover.b_isMoving)
                    {
                        _Anim.Play(Effdata_AideOnly[11].str_animName[(int)player._Mover.playertype]);

                    }
                    else
                    {
                        _Anim.Play(Effdata_AideOnly[6].str_animName[(int)player._Mover.playertype]);
                    }

                }
                else
                {
                    if (player._Mover.b_isMoving)
                    {
                        _Anim.Play(Effdata_AideOnly[10].str_animName[(int)player._Mover.playertype]);
                    }
                    else
                    {
                        _Anim.Play(Effdata_AideOnly[5].str_animName[(int)player._Mover.playertype]);
                    }
                }
            }
            else if (player._Mover.b_isDashing)
            {
                _Anim.Play(Effdata_BasicMove[7].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Mover.b_isRolling)
            {
                _Anim.Play(Effdata_BasicMove[6].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Mover.b_isCarryingObject)
            {
                // Pulling is checked before pushing; if neither is set, entry 4 plays.
                if (player._Mover.b_isPulling)
                {
                    _Anim.Play(Effdata_AideOnly[3].str_animName[(int)player._Mover.playertype]);
                }
                else if (player._Mover.b_isPushing)
                {
                    _Anim.Play(Effdata_AideOnly[2].str_animName[(int)player._Mover.playertype]);
                }
                else
                {
                    _Anim.Play(Effdata_AideOnly[4].str_animName[(int)player._Mover.playertype]);
                }
            }
            else if (player._Attacker.b_isJumpAttacking)
            {
                // Once the attack state has run past 1.5 of its length, the Animator is switched
                // to idle and straight back to the weapon's jump-attack state within the same
                // call.
                if (_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.5f)
                {
                    _Anim.Play(Effdata_BasicMove[0].str_animName[(int)player._Mover.playertype]);
                    _Anim.Play(player._Attacker.WeaponData[player._Attacker.n_CurrentWeaponType].str_JumpAttackAnimName);
                }
                // InitbyWeaponData runs on every pass through this branch, before the weapon's
                // jump-attack state is played.
                player._Attacker.InitbyWeaponData();
                _Anim.Play(player._Attacker.WeaponData[player._Attacker.n_CurrentWeaponType].str_JumpAttackAnimName);
            }
            else if (player._Attacker.b_isLandAttacking)
            {
                if (_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.2f)
                {
                    _Anim.Play(Effdata_BasicMove[0].str_animName[(int)player._Mover.playertype]);
                    _Anim.Play(player._Attacker.WeaponData[player._Attacker.n_CurrentWeaponType].LandAttackData[player._Attacker.n_CurrentLandAttackForOperate].str_AttackAnimName);
                }
                player._Attacker.InitbyWeaponData();
                // The ground variant plays only when the land-attack entry asks for the animation
                // ground check and ground checker 4 reports ground; otherwise the normal attack
                // state plays.
                if (player._Attacker.WeaponData[player._Attacker.n_CurrentWeaponType].LandAttackData[player._Attacker.n_CurrentLandAttackForOperate].b_UseAnimGroundCheck && player._Mover._GroundChecker[4].b_isOnGround)
                {
                    _Anim.Play(player._Attacker.WeaponData[player._Attacker.n_CurrentWeaponType].LandAttackData[player._Attacker.n_CurrentLandAttackForOperate].str_GroundAttackAnimName);
                }
                else
                {
                    _Anim.Play(player._Attacker.WeaponData[player._Attacker.n_CurrentWeaponType].LandAttackData[player._Attacker.n_CurrentLandAttackForOperate].str_AttackAnimName);
                }
            }
            else if (player._Attacker.b_isActiveSkilling)
            {
                if (_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.2f)
                {
                    _Anim.Play(Effdata_BasicMove[0].str_animName[(int)player._Mover.playertype]);
                    _Anim.Play(player._Attacker.WeaponData[player._Attacker.n_CurrentWeaponType].str_ActiveSkillAnimName);
                }
                _Anim.Play(player._Attacker.WeaponData[player._Attacker.n_CurrentWeaponType].str_ActiveSkillAnimName);
            }
            else if (player._Mover.b_IsHighLanding)
            {
                _Anim.Play(Effdata_BasicMove[5].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Mover.b_isInPoisonWater)
            {
                _Anim.Play(Effdata_AideOnly[1].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Mover.b_isInWater)
            {
                _Anim.Play(Effdata_AideOnly[0].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Mover.b_isIdle)
            {
                _Anim.Play(Effdata_BasicMove[0].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Mover.b_isWallfalling)
            {
                _Anim.Play(Effdata_BasicMove[9].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Mover.b_isWallholding)
            {
                _Anim.Play(Effdata_BasicMove[8].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Mover.b_isJumpHighest && player._Mover.b_isFalling)
            {
                if (player._Mover.b_isUmbrellaGliding)
                {
                    _Anim.Play(Effdata_BasicMove[3].str_animName[2]);
                }
                else
                {
                    _Anim.Play(Effdata_BasicMove[3].str_animName[(int)player._Mover.playertype]);
                }
            }
            else if (player._Mover.b_isUmbrellaGliding)
            {
                _Anim.Play(Effdata_BasicMove[4].str_animName[2]);
            }
            else if (player._Mover.b_isFalling)
            {
                _Anim.Play(Effdata_BasicMove[4].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Mover.b_isDoubleJumping)
            {
                _Anim.Play(Effdata_BasicMove[10].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Mover.b_isJumping)
            {
                _Anim.Play(Effdata_BasicMove[2].str_animName[(int)player._Mover.playertype]);
            }
            else if (player._Mover.b_isMoving)
            {
                _Anim.Play(Effdata_BasicMove[1].str_animName[(int)player._Mover.playertype]);
            }
            else
            {
                _Anim.Play(Effdata_BasicMove[0].str_animName[(int)player._Mover.playertype]);
            }
        }

    }
    /// <summary>
    /// Plays an FMOD event path as a one-shot at this object's position. Nothing plays until
    /// FadeCanvas reports b_StartOperation, and a null or empty path is skipped without error.
    /// </summary>
    public void PlayAudio(string str_SFXtoPlayLoc)
    {
        if (!Singleton<FadeCanvas>.Instance.b_StartOperation || str_SFXtoPlayLoc == null || str_SFXtoPlayLoc == string.Empty) return;
        FMODUnity.RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, this.gameObject.transform.position);
    }

    /// <summary>
    /// Only sets the given object active; unlike PlayAudio, no FMOD call is made here.
    /// </summary>
    public void PlayAudio_NotOneShot(GameObject effector)
    {
        effector.SetActive(true);
    }

    public void StopAudio_NotOneShot(GameObject effector)
    {
        effector.SetActive(false);
    }

    /// <summary>
    /// Indexed by playertype, so SFX_FootStepAudioLoc needs an entry for every playertype value
    /// used.
    /// </summary>
    public void PlayAudioFootStep()
    {
        PlayAudio(SFX_FootStepAudioLoc[(int)player._Mover.playertype]);
    }
    public void PlayAudioWaterMoveSplash()
    {
        PlayAudio(SFX_WaterMoveAudioLoc[(int)player._Mover.playertype]);
    }
    public void PlayAudioChargeAttackLoop()
    {
        // Takes the sound from entry 8, the charged-attack loop state, at column playertype of its
        // sfxdata array.
        PlayAudio(Effdata_AideOnly[8].sfxdata[(int)player._Mover.playertype].str_FmodSFX_Loc);
    }

    /// <summary>
    /// The flag is set before PlayAnimation, so that call returns before the normal chain, and the
    /// named state is then played. When the player is dead or force-moved, PlayAnimation still
    /// issues its own Play before this one.
    /// </summary>
    public void ForcePlayerAnim(string str_AnimName)
    {
        b_isForcedAnimPlaying = true;
        PlayAnimation();
        _Anim.Play(str_AnimName);
    }

    /// <summary>
    /// Clears the flag and reselects a state at once. Update calls this when the forced state has
    /// finished one cycle.
    /// </summary>
    public void EndForcePlayerAnim()
    {
        b_isForcedAnimPlaying = false;
        PlayAnimation();
    }

    /// <summary>
    /// Restarts the change effect by cancelling any pending EndChangeEffect and toggling the object
    /// off and on, so it re-enables even if already active. A fresh 0.7 s timer then hides it, so
    /// two calls 0.5 s apart keep it visible until 0.7 s after the second.
    /// </summary>
    public void PlayChangeEffect()
    {
        Debug.Log("ChangePop");
        CancelInvoke("EndChangeEffect");
        ChangePlayerEff.SetActive(false);
        ChangePlayerEff.SetActive(true);

        CameraEffectManager.OnPlayerTransformation(this.transform.position);

        // Invoke finds the method by its string name, so renaming EndChangeEffect breaks this
        // without a compile error.
        Invoke("EndChangeEffect", 0.7f);
    }
    void EndChangeEffect()
    {
        ChangePlayerEff.SetActive(false);
    }

    public void SetHairSoul(bool _TF)
    {

    }

    /// <summary>
    /// Both directions start a fade-out and apply the mask change one second later. The opposite
    /// pending call is cancelled, so only the last request within that second takes effect.
    /// SetLightOn and SetLightOff are referenced by name.
    /// </summary>
    public void SetLight(bool _TF)
    {
        if (_TF)
        {
            Singleton<FadeCanvas>.Instance.PlayFadeOut();
            CancelInvoke("SetLightOff");
            Invoke("SetLightOn", 1);
        }
        else
        {
            Singleton<FadeCanvas>.Instance.PlayFadeOut();
            CancelInvoke("SetLightOn");
            Invoke("SetLightOff", 1);
        }
    }
    public void SetLightOn()
    {
        OnPlayerLightMask();
    }
    public void SetLightOff()
    {
        OffPlayerLightMask();
    }

    public void OnPlayerLightMask()
    {
        // A uniform scale of 3.05 shows the light mask, and OffPlayerLightMask hides it by scaling
        // to zero.
        lightMask.transform.localScale = Vector3.one * 3.05f;
    }

    public void OffPlayerLightMask()
    {
        lightMask.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Only the x component is compared, so a size with the same x but a different y is ignored.
    /// </summary>
    public void SetLightSize(Vector2 v_Size)
    {
        if (v_Size.x != BackLight.transform.localScale.x)
        {
            ChangeLightSize(v_Size);
        }
    }

    public void SetLightSize_Original()
    {
        if (light_Original.x != BackLight.transform.localScale.x)
        {
            ChangeLightSize(light_Original);
        }
    }

    public Coroutine _CoroutineChangeLightSize;
    /// <summary>
    /// A request made while a change is running is dropped, not queued, and v_ChangeTo keeps the
    /// earlier target.
    /// </summary>
    public void ChangeLightSize(Vector2 _size)
    {
        if (_CoroutineChangeLightSize != null) return;

        v_ChangeTo = _size;

        _CoroutineChangeLightSize = StartCoroutine(CoroutineChangeLightSize());
    }

    /// <summary>
    /// Direction is chosen once from x: the light grows if the target x is larger and shrinks
    /// otherwise. Each frame adds timer·0.4·f_ChangeSpeed to x and timer·0.3·f_ChangeSpeed to y,
    /// and since timer accumulates, every step is larger than the last. At 60 fps with speed 1, the
    /// first step adds about 0.0067 to x, and a step near timer 1 adds about 0.4.
    /// </summary>
    public IEnumerator CoroutineChangeLightSize()
    {
        float timer = 0;

        if (CustomMath.AisBiggerThanB(v_ChangeTo.x, BackLight.transform.localScale.x))
        {
            while (CustomMath.AisBiggerThanB(v_ChangeTo.x, BackLight.transform.localScale.x))
            {
                v_tmp = BackLight.transform.localScale;
                timer += Time.deltaTime * player._Mover.stoptime * Time.timeScale;
                BackLight.transform.localScale = (Vector2.right * timer * 0.4f * f_ChangeSpeed) + (Vector2.up * timer * 0.3f * f_ChangeSpeed) + v_tmp;
                yield return null;
            }

            // The loop stops on x alone, so the scale is snapped to the target when x or y has
            // overshot it.
            if (CustomMath.AisBiggerThanB(BackLight.transform.localScale.x, v_ChangeTo.x) || CustomMath.AisBiggerThanB(BackLight.transform.localScale.y, v_ChangeTo.y))
            {
                BackLight.transform.localScale = v_ChangeTo;
            }
        }
        else
        {
            // Shrinking mirrors the growing branch with the same accelerating step and the same
            // snap afterwards.
            while (CustomMath.AisBiggerThanB(BackLight.transform.localScale.x, v_ChangeTo.x))
            {
                v_tmp = BackLight.transform.localScale;
                timer += Time.deltaTime * player._Mover.stoptime * Time.timeScale;
                BackLight.transform.localScale = (Vector2.left * timer * 0.4f * f_ChangeSpeed) + (Vector2.down * timer * 0.3f * f_ChangeSpeed) + v_tmp;
                yield return null;
            }

            if (CustomMath.AisBiggerThanB(v_ChangeTo.x, BackLight.transform.localScale.x) || CustomMath.AisBiggerThanB(v_ChangeTo.y, BackLight.transform.localScale.y))
            {
                BackLight.transform.localScale = v_ChangeTo;
            }
        }
        // Clearing the handle lets the next ChangeLightSize start.
        _CoroutineChangeLightSize = null;
        yield break;
    }

    /// <summary>
    /// Optionally starts the manager's blackout, sets the wall mask's scale to zero, then asks the
    /// effector to scale it up toward _hideMaskMaxSize.
    /// </summary>
    public void OnWallMaskEffector(bool _isBlackOut, float _hideMaskMaxSize)
    {
        if (_isBlackOut)
        {
            Singleton<MaskingManager>.Instance.OnBlackOut();
        }
        wallMask.transform.localScale = Vector3.zero * 0.4f;
        wallMaskEffector.OnScaled_Big(_hideMaskMaxSize);
    }

    /// <summary>
    /// Shrinks the wall mask, then turns off the blackout whenever the MaskingManager Instance test
    /// passes.
    /// </summary>
    public void OffWallMaskEffector(bool _isBlackOut)
    {
        wallMaskEffector.OnScaled_Small();
        if (Singleton<MaskingManager>.Instance)
        {
            Singleton<MaskingManager>.Instance.OffBlackOut();
        }
    }

    /// <summary>
    /// Keeps the aide renderer one order above the player, so it draws in front within the same
    /// sorting layer.
    /// </summary>
    public void SetSpriteOrder(int _order)
    {
        playerRend.sortingOrder = _order;
        aideRend.sortingOrder = _order + 1;
    }

    public void OnOffUmbrellaMask(bool _isOn)
    {
        sprr_MaskUmbrella.enabled = _isOn;
    }

    /// <summary>
    /// The flag passed on is true when this object's x scale is negative, and _partPosIndex must be
    /// a valid particlePos index.
    /// </summary>
    public void Particle_AreumFootStep(int _partPosIndex)
    {
        Singleton<ParticleManager>.Instance.OnAruemFootStepParticle(particlePos[_partPosIndex].position, transform.localScale.x < 0);
    }

    /// <summary>
    /// Also activates the jump trail object and calls OnObject on its AutoOnOff.
    /// </summary>
    public void Particle_AreumJumpStart()
    {
        Singleton<ParticleManager>.Instance.OnAruemJumpStartParticle(botPos.position, transform.localScale.x < 0);
        jumpTrail.SetActive(true);
        jumpTrailOnOff.OnObject();
    }

    public void Particle_AreumJumpStart(int _partPosIndex)
    {
        
    }

    /// <summary>
    /// Acts only for index 9, emitting one wall-fall particle at every particle position; any other
    /// index does nothing.
    /// </summary>
    public void Particle_AreumWallFalling(int _partPosIndex)
    {
        if (_partPosIndex == 9)
        {
            for (int i = 0; i < particlePos.Length; i++)
            {
                Singleton<ParticleManager>.Instance.OnAruemWallFallParticle(particlePos[i].position);
            }
        }
    }

    public void Particle_AideFootStep(int _partPosIndex)
    {
        Singleton<ParticleManager>.Instance.OnAideFootStepParticle(particlePos[_partPosIndex].position, transform.localScale.x < 0);
    }

    /// <summary>
    /// Passes the flip flag inverted compared with the footstep methods; Particle_HighLanding does
    /// the same.
    /// </summary>
    public void Particle_AidePullObj(int _partPosIndex)
    {
        Singleton<ParticleManager>.Instance.OnAideFootStepParticle(particlePos[_partPosIndex].position, !(transform.localScale.x < 0));
    }

    public void Particle_HighLanding(int _partPosIndex)
    {
        Singleton<ParticleManager>.Instance.OnHighLandingParticle(particlePos[_partPosIndex].position, !(transform.localScale.x < 0));
    }

    public void OnSkillChargeEffect()
    {
        CameraEffectManager.OnSkillChargeEffect(this.transform.position);
    }

    public void OnSkillImpactEffect()
    {
        CameraEffectManager.OnSkillImpactEffect(this.transform.position);
    }
}

/*
 * Static entry points for game events; each plays a ParticleManager effect, a camera shake, or
 * both. Shakes pick ProCamera2DShake's preset at index 0 or 1, so that list needs at least two
 * entries. They go through BaseShakeEffect, which also vibrates the pad when asked. The instance
 * fields hold the top and bottom mask objects and two flags, and the static methods set them
 * through the singleton.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

// 타격, 파괴, 사망 등의 화면 효과 (파티클, 카메라 흔들림, 패드 진동, 시네마틱 위아래 가림막)
public class CameraEffectManager : Singleton<CameraEffectManager>
{
    public GameObject obj_TopMask;
    public GameObject obj_BotMask;
    public bool b_isTopBotMasking;
    public bool b_isBossDie;

    /// <summary>
    /// Indices into ProCamera2DShake.Instance.ShakePresets, not shake strengths.
    /// </summary>
    const int n_SmallShake = 0;
    const int n_BigShake = 1;

    public static void BaseShakeEffect(ShakePreset _preset, bool _useVibe)
    {
        Singleton<CameraShakeManager>.Instance.OnShake(_preset);
        if (_useVibe)
        {
            Singleton<KeyMappingManager>.Instance.VibeJoystick(0.5f, 0.5f, 0.2f);
        }
    }

    static void ShakeByPreset(int _presetNo, bool _useVibe)
    {
        BaseShakeEffect(ProCamera2DShake.Instance.ShakePresets[_presetNo], _useVibe);
    }

    public static void TopBotMaskingOn()
    {
        SetTopBotMasking(true);
    }

    public static void TopBotMaskingOff()
    {
        SetTopBotMasking(false);
    }

    static void SetTopBotMasking(bool _isOn)
    {
        CameraEffectManager manager = Singleton<CameraEffectManager>.Instance;
        // The flag and both masks always change together.
        manager.b_isTopBotMasking = _isOn;
        manager.obj_TopMask.SetActive(_isOn);
        manager.obj_BotMask.SetActive(_isOn);
    }

    public static void OnEnemyHit(Vector3 _pos, int _damage)
    {
        Singleton<ParticleManager>.Instance.OnEnemyDamageParticle(_pos, _damage);
    }

    public static void OnEnemyHit_Defend(Vector3 _pos, int _damage)
    {
        Singleton<ParticleManager>.Instance.OnEnemyDamageParticle_Defend(_pos, _damage);
    }

    public static void OnEnemyDie(Vector3 _pos)
    {
        Singleton<ParticleManager>.Instance.OnEnemyDieParticle(_pos);
        ShakeByPreset(n_SmallShake, false);
    }

    /// <summary>
    /// Only sets the flag and shakes big with vibration. The death particle comes later from
    /// OffBossDie at the position given there.
    /// </summary>
    public static void OnBossDie(Vector3 _pos)
    {
        Singleton<CameraEffectManager>.Instance.b_isBossDie = true;
        ShakeByPreset(n_BigShake, true);
    }

    public static void OffBossDie(Vector3 _pos)
    {
        Singleton<CameraEffectManager>.Instance.b_isBossDie = false;
        Singleton<ParticleManager>.Instance.OnEnemyDieParticle(_pos);
    }

    public static void OnHitPlayer(Vector3 _pos)
    {
        Singleton<ParticleManager>.Instance.OnPlayerDamagedParticle(_pos);
        ShakeByPreset(n_SmallShake, true);
    }

    public static void HitObject(Obj_Type _type, Vector3 _pos)
    {
        // Any value other than Restore gets the rock hit particle.
        if (_type == Obj_Type.Restore)
        {
            Singleton<ParticleManager>.Instance.OnCoinBoxHitParticle(_pos);
        }
        else
        {
            Singleton<ParticleManager>.Instance.OnCrushRockParticle(_pos);
        }
    }

    /// <summary>
    /// Plays the break particle and a small shake with vibration.
    /// </summary>
    public static void BrokeObject(Obj_Type _type, Vector3 _pos)
    {
        Singleton<ParticleManager>.Instance.OnCrushRockParticle_Break(_pos);
        ShakeByPreset(n_SmallShake, true);
    }

    public static void OnMoveObjectEffect(Vector3 _pos)
    {
        Singleton<ParticleManager>.Instance.OnMoveRockParticle(_pos);
    }

    public static void OnBlockWallMoveEffect(Vector3 _pos)
    {
        ShakeByPreset(n_SmallShake, false);
    }

    public static void OnBossBlockMove()
    {
        ShakeByPreset(n_BigShake, true);
    }

    public static void OnAbilityBallBroke(Vector3 _pos)
    {
        Singleton<ParticleManager>.Instance.OnBallBreakParticle(_pos);
        ShakeByPreset(n_SmallShake, true);
    }

    /// <summary>
    /// Uses the ability-ball particle like OnAbilityBallBroke, but shakes without vibration.
    /// </summary>
    public static void OnRunnerHit(Vector3 _pos)
    {
        Singleton<ParticleManager>.Instance.OnBallBreakParticle(_pos);
        ShakeByPreset(n_SmallShake, false);
    }

    public static void OnPlayerTransformation(Vector3 _pos)
    {
        ShakeByPreset(n_SmallShake, false);
    }

    public static void OnSkillChargeEffect(Vector3 _pos)
    {
        Singleton<ParticleManager>.Instance.OnSkillChargeParticle(_pos);
    }

    /// <summary>
    /// Plays the impact particle and a big shake with vibration, unlike the charge effect, which
    /// plays only a particle.
    /// </summary>
    public static void OnSkillImpactEffect(Vector3 _pos)
    {
        Singleton<ParticleManager>.Instance.OnSkillImpactParticle(_pos);
        ShakeByPreset(n_BigShake, true);
    }
}

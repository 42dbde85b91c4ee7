/*
 * Holds inspector-set values for one weapon's attacks in three groups: a land combo whose per-step
 * settings sit in LandAttackInfo entries, a jump attack, and an active skill. Each group carries
 * an animation name, damage with its add-ons, boss MP restore, mana cost, timings, forward
 * movement, knockback, a sound and a camera shake preset. The class only stores these values for
 * serialization and reads none of them itself.
 */
using Com.LuisPedroFonseca.ProCamera2D;

[System.Serializable]
public class WeaponData
{
    public int n_MaxComboCount;
    public float f_ComboAttackEndTime;
    /// <summary>
    /// Passing one of these values to ObjectPooler_Player.GetObject makes it an index into
    /// AttackPrefab and the pooled lists, so it must be below AttackPrefab's length.
    /// </summary>
    public AttackType[] LandAttack;
    public LandAttackInfo[] LandAttackData;

    public AttackType JumpAttack;
    public string str_JumpAttackAnimName;
    public int n_JumpAttackDamage;
    public int n_JumpSpecificAddDamage;
    public int n_JumpRageAddDamage;
    public int n_JumpBossMPRestore;
    public int n_JumpAttackRequireMana;
    public float f_JumpAttackCoolTime;
    public float f_JumpAttackReservedTime;
    public float f_JumpAttackCancelableTime;
    public float f_JumpAttackEndTime;
    public float f_JumpAttackMove_FrontTime;
    public float f_JumpAttackMove_FrontSpeed;
    public float f_JumpAttackMove_Front_DownSpeed;
    public float f_JumpMonsterKnockBackPowerX;
    public float f_JumpMonsterKnockBackPowerY;
    public float f_JumpPlayerKnockBackPowerX;
    public float f_JumpPlayerKnockBackTime;
    public SFX_Manager.SFXData sfx_JumpAttack;
    /// <summary>
    /// A ProCamera2D preset, the type that CameraShakeManager.OnShake and
    /// CameraEffectManager.BaseShakeEffect take.
    /// </summary>
    public ShakePreset shakedata_Jump;

    public AttackType ActiveSkill;
    public string str_ActiveSkillAnimName;
    public int n_ActiveSkillDamage;
    public int n_ActiveSpecificAddDamage;
    public int n_ActiveRageAddDamage;
    public int n_ActiveSkillBossMPRestore;
    public int n_RequireMana;
    public float f_ActiveSkillCoolTime;
    public float f_ActiveSkillReservedTime;
    public float f_ActiveSkillEndTime;
    public float f_ActiveSkillMove_FrontBeforeDelayTime;
    public float f_ActiveSkillMove_FrontTime;
    public float f_ActiveSkillMove_FrontSpeed;
    public float f_ActiveSkillMove_Front_DownSpeed;
    public float f_ActiveSkillMonsterKnockBackPowerX;
    public float f_ActiveSkillMonsterKnockBackPowerY;
    public SFX_Manager.SFXData sfx_ActiveSkill;
    public ShakePreset shakedata_Skill;

    /// <summary>
    /// Settings for one land combo step. They mirror the jump attack fields and add a ground-check
    /// flag with a second, ground attack animation name.
    /// </summary>
    [System.Serializable]
    public struct LandAttackInfo
    {
        public string str_AttackAnimName;
        public bool b_UseAnimGroundCheck;
        public string str_GroundAttackAnimName;
        public int n_ComboAttackDamage;
        public int n_SpecificAddDamage;
        public int n_RageAddDamage;
        public int n_BossMPRestore;
        public int n_LandAttackRequireMana;
        public float f_AttackEndTime;
        public float f_MoveFrontBeforeDelayTime;
        public float f_MoveFrontTime;
        public float f_MoveFrontSpeed;
        public float f_MoveFront_DownSpeed;
        public float f_MonsterKnockBackPowerX;
        public float f_MonsterKnockBackPowerY;
        public float f_PlayerKnockBackPowerX;
        public float f_PlayerKnockBackTime;
        public SFX_Manager.SFXData sfx_Attack;
        public ShakePreset ShakeData;
    }
}

/*
 * Drives the player's attacks through simulated keys on a fresh game and checks what they do to
 * hit boxes, targets, mana and the player's own motion. Each test grants only the abilities it
 * needs. It presses a key, then calls the attacker's attack method (BasicLandAttack,
 * BasicJumpAttack, BasicActiveSkill) itself, and steps the engine so the hit lands. Expected
 * damage, costs and knockback are read from the current weapon's WeaponData, so the tests follow
 * that data rather than fixed numbers.
 */
using UnityEngine;
using Xunit;

public class PlayerCombatTests : PlayerTest
{
    /// <summary>
    /// Returns the first active AttackHitBox in the scene, or null if there is none. The combo test
    /// relies on getting the same object back on the next swing.
    /// </summary>
    static AttackHitBox Swung()
    {
        foreach (AttackHitBox hit in Object.FindObjectsOfType<AttackHitBox>()) return hit;
        return null;
    }

    [Fact]
    public void XNextToACrateSwingsThePooledHitBoxAndRepeatedXCarriesTheCombo()
    {
        NewGameWith(LandAttack);
        // The crate sits 1.7 units to the player's right, within reach of the swing. Each landed
        // hit lowers its HP count by one, to 2 and then to 1 as asserted below.
        Object_Base crate = World.Crate("Crate", 1, Position + new Vector3(1.7f, 0.75f, 0f), 3);
        crate.gameObject.SetActive(true);
        EngineLoop.Step();
        // Sythe is the weapon in hand after NewGameWith here. Its LandAttackData lists the combo
        // steps whose animation names and damage are checked.
        WeaponData.LandAttackInfo[] combo = Attacker.WeaponData[(int)e_WeaponType.Sythe].LandAttackData;
        Tap(KeyCode.X);
        Assert.True(Attacker.b_isLandAttacking && Attacker.b_isComboAttacking);
        Assert.True(Playing(combo[0].str_AttackAnimName));
        // BasicLandAttack sets up the hit box for the current combo step. The Step after it lets
        // that hit reach the crate.
        Attacker.BasicLandAttack();
        AttackHitBox first = Swung();
        Assert.Equal(combo[0].n_ComboAttackDamage, first.n_Damage);
        EngineLoop.Step();
        Assert.Equal(2, crate.n_CurrentHPCount);

        Tap(KeyCode.X);
        // The second X only moves the combo to step 1 after some frames, so this waits up to 60
        // frames for n_CurrentLandAttackForOperate to become 1.
        Assert.True(RunUntil(() => Attacker.n_CurrentLandAttackForOperate == 1, 60));
        Assert.True(Playing(combo[1].str_AttackAnimName));
        Attacker.BasicLandAttack();
        // The same hit box object is reused for the next step, with its n_Damage rewritten from
        // combo[1].
        Assert.Same(first, Swung());
        Assert.Equal(combo[1].n_ComboAttackDamage, first.n_Damage);
        EngineLoop.Step();
        Assert.Equal(1, crate.n_CurrentHPCount);
        // Once the combo runs out without further input, the land attack counter is back at 0.
        Assert.True(RunUntil(() => !Attacker.b_isComboAttacking, 120));
        Assert.Equal(0, Attacker.n_LandAttackCounter);
    }

    [Fact]
    public void AStrikeOnAMonsterTakesItsDamageFromTheComboStepAndPushesThePlayerBack()
    {
        NewGameWith(LandAttack);
        MonsterBase slime = Monsters.Build("Slime", Position + new Vector3(1.5f, 0.5f, 0f), Monsters.Kind.Chaser);
        WeaponData.LandAttackInfo first = Attacker.WeaponData[(int)e_WeaponType.Sythe].LandAttackData[0];
        Tap(KeyCode.X);
        Attacker.BasicLandAttack();
        EngineLoop.Step();
        // The slime loses exactly the first combo step's n_ComboAttackDamage from its max HP.
        Assert.Equal(slime.n_MaxHP - first.n_ComboAttackDamage, slime.n_CurHP);
        Assert.True(RunUntil(() => Attacker.b_KnockBacked_Attack, 5));
        EngineLoop.Step();
        // The knockback is applied on the step after the flag is set, as a negative x velocity
        // equal to the step's f_PlayerKnockBackPowerX. This pushes the player away from the slime
        // on its right.
        Assert.Equal(-first.f_PlayerKnockBackPowerX, Mover._Velocity.x);
        Assert.True(RunUntil(() => !Attacker.b_KnockBacked_Attack, 30));
    }

    [Fact]
    public void XInTheAirJumpAttacksCUsesTheSkillAideChargesAHeldXAndAHeldCGlidesWithTheUmbrella()
    {
        NewGameWith(Jump, JumpAttack, ActiveSkill, ChangeForm, BreakWall);
        GainWeapons(e_WeaponType.Umbrella, e_WeaponType.Aide);
        WeaponData sythe = Attacker.WeaponData[(int)e_WeaponType.Sythe];
        Hold(KeyCode.Z);
        // Rising above 1.5 puts the player in the air, where X starts a jump attack instead of a
        // land attack.
        Assert.True(RunUntil(() => Position.y > 1.5f));
        Tap(KeyCode.X);
        Assert.True(Attacker.b_isJumpAttacking);
        Attacker.BasicJumpAttack();
        // The jump attack uses its own JumpAttackObj rather than the hit box that Swung finds, and
        // carries the weapon's n_JumpAttackDamage.
        AttackHitBox hit = Attacker.JumpAttackObj.GetComponent<AttackHitBox>();
        Assert.True(hit.gameObject.activeSelf && hit.b_isJumpAttack);
        Assert.Equal(sythe.n_JumpAttackDamage, hit.n_Damage);
        Release(KeyCode.Z);
        Assert.True(RunUntil(() => Mover.b_isLanded && !Attacker.b_isJumpAttacking));

        Tap(KeyCode.C);
        Assert.True(Attacker.b_isActiveSkilling);
        // The active skill takes the weapon's n_RequireMana from full MP as soon as C is pressed.
        Assert.Equal(Data.n_MaxMP - sythe.n_RequireMana, Data.n_CurrentMP);
        Attacker.BasicActiveSkill();
        Assert.Equal(sythe.n_ActiveSkillDamage, Swung().n_Damage);
        Assert.True(RunUntil(() => !Attacker.b_isActiveSkilling));

        Tap(KeyCode.F);
        // F switches to Aide. The 30 frames let the form change finish, since a second F right
        // after a change is ignored (see PlayerMoveTests).
        EngineLoop.Run(30);
        Hold(KeyCode.X);
        Assert.True(RunUntil(() => Attacker.b_ChargeAttackChargeFinished, 120));
        Assert.True(Attacker.b_isChargeAttackCharging);
        Release(KeyCode.X);
        EngineLoop.Step();
        Assert.True(Attacker.b_isChargeAttacking);
        Assert.True(RunUntil(() => !Attacker.b_isChargeAttacking));

        // F goes back to Lilly, and Alpha5 then selects the Umbrella gained above.
        Tap(KeyCode.F);
        EngineLoop.Run(30);
        Tap(KeyCode.Alpha5);
        Assert.Equal(e_WeaponType.Umbrella, Status.weapontype);
        Hold(KeyCode.Z);
        Assert.True(RunUntil(() => Mover.b_isFalling));
        Release(KeyCode.Z);
        Hold(KeyCode.C);
        EngineLoop.Run(10);
        Assert.True(Mover.b_isUmbrellaGliding);
        // While C is held in a fall, the downward speed is held at the Lilly_Umbrella entry's
        // f_MaxFallingSpeed.
        Assert.Equal(-Mover.playerstatus[(int)PlayerMover.PlayerType.Lilly_Umbrella].f_MaxFallingSpeed, Mover._Velocity.y);
        Assert.True(RunUntil(() => Mover.b_isLanded));
        EngineLoop.Step();
        Assert.Equal(PlayerMover.PlayerType.Lilly_Umbrella, Mover.playertype);
        Release(KeyCode.C);
        EngineLoop.Step();
        // The Lilly_Umbrella form lasts past landing while C is held, and ends one step after C is
        // released.
        Assert.Equal(PlayerMover.PlayerType.Lilly, Mover.playertype);
    }

    [Fact]
    public void AttacksSpendTheirWeaponsManaAndAreRefusedWithoutItOrWithoutTheHud()
    {
        NewGameWith(LandAttack, ActiveSkill);
        GainWeapons(e_WeaponType.Sword);
        Tap(KeyCode.Alpha2);
        WeaponData sword = Attacker.WeaponData[(int)e_WeaponType.Sword];
        Tap(KeyCode.X);
        Assert.True(Attacker.b_isLandAttacking);
        // With the Sword, the first land attack costs that step's n_LandAttackRequireMana rather
        // than the weapon's n_RequireMana.
        Assert.Equal(Data.n_MaxMP - sword.LandAttackData[0].n_LandAttackRequireMana, Data.n_CurrentMP);
        Assert.True(RunUntil(() => !Attacker.b_isComboAttacking, 120));

        // With the status UI hidden, C is refused even at full MP.
        Status.SetStatusUI(false);
        Tap(KeyCode.C);
        Assert.False(Attacker.b_isActiveSkilling);
        Status.SetStatusUI(true);
        // One below a cost is refused. The exact cost is accepted and leaves MP at 0.
        Status.SetCurrentMP(sword.n_RequireMana - 1);
        Tap(KeyCode.C);
        Assert.False(Attacker.b_isActiveSkilling);
        Status.SetCurrentMP(sword.LandAttackData[0].n_LandAttackRequireMana - 1);
        Tap(KeyCode.X);
        Assert.False(Attacker.b_isLandAttacking);
        Status.SetCurrentMP(sword.n_RequireMana);
        Tap(KeyCode.C);
        Assert.True(Attacker.b_isActiveSkilling);
        Assert.Equal(0, Data.n_CurrentMP);
    }
}

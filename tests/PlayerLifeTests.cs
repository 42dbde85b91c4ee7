/*
 * Checks weapon switching, potions, damage, evade time, death and respawn, using keys and direct
 * PlayerStatus calls on a fresh game. Weapon keys are checked against the weapons enabled with
 * GainWeapons. Potion use is checked against HP limits, a short repeat lock and the UseItem
 * ability. Damage is traced from bonus HP through knockback and evade time to death, and the
 * respawn is checked against what SaveData(0) stored.
 */
using UnityEngine;
using Xunit;

public class PlayerLifeTests : PlayerTest
{
    [Fact]
    public void QWAndNumberKeysChangeToEnabledWeaponsAndAUsesAPotionBelowFullHp()
    {
        NewGameWith(UseItem);
        GainWeapons(e_WeaponType.Sword, e_WeaponType.Bow);
        // W steps forward through the enabled weapons and wraps around: Sythe, Sword, Bow, then
        // Sythe again. Q steps backward, from Sythe to Bow. The player data's n_CurrentWeapon
        // follows each change.
        Tap(KeyCode.W);
        Assert.Equal(e_WeaponType.Sword, Status.weapontype);
        Assert.Equal((int)e_WeaponType.Sword, Data.n_CurrentWeapon);
        Tap(KeyCode.W);
        Tap(KeyCode.W);
        Assert.Equal(e_WeaponType.Sythe, Status.weapontype);
        Tap(KeyCode.Q);
        Assert.Equal(e_WeaponType.Bow, Status.weapontype);
        // Alpha4 changes nothing here, while Alpha2 picks the Sword directly and the attacker's
        // n_CurrentWeaponType follows.
        Tap(KeyCode.Alpha4);
        Assert.Equal(e_WeaponType.Bow, Status.weapontype);
        Tap(KeyCode.Alpha2);
        Assert.Equal(e_WeaponType.Sword, Status.weapontype);
        Assert.Equal((int)e_WeaponType.Sword, Attacker.n_CurrentWeaponType);

        // Entry 0 of Item_Importantdata holds the potion count.
        int potions = Data.Item_Importantdata[0].n_CurrentItem;
        Status.SetCurrentHP(50);
        Tap(KeyCode.A);
        Assert.Equal(50 + Status.n_PotionRestoreAmount, Data.n_CurrentHP);
        Assert.Equal(potions - 1, Data.Item_Importantdata[0].n_CurrentItem);
    }

    [Fact]
    public void AHitTakesBonusHpThenHpKnocksBackGivesEvadeTimeAndAtZeroHpThePlayerRespawnsAtTheLastSave()
    {
        NewGame();
        // Saving slot 0 first gives the death below a save to respawn from.
        Singleton<StaticDataManager>.Instance.SaveData(0);
        // The one bonus HP absorbs the first spike hit, leaving bonus HP at 0 and HP still at max.
        Status.AddBonusHP(1);
        ObstacleBase spikes = World.Spikes("Spikes", new Vector3(Position.x + 2f, 0.25f, 0f), ObstacleType.Default, 20);
        spikes.gameObject.SetActive(true);
        EngineLoop.Run(70);
        Hold(KeyCode.RightArrow);
        Assert.True(RunUntil(() => Mover.b_isKnockBacking_Damaged, 60));
        Release(KeyCode.RightArrow);
        Assert.Equal(0, Data.n_BonusHP);
        Assert.Equal(Data.n_MaxHP, Data.n_CurrentHP);
        EngineLoop.Step();
        // The damage knockback sends the player up and to the left, away from the spikes.
        Assert.True(Mover._Velocity.x < 0f && Mover._Velocity.y > 0f);
        Assert.True(Status.b_isOnEvade && !Player.b_CanGetInput);
        // During evade time, input is locked and the damaged collider sits on the Player_Evade
        // layer. The spikes hit again only after evade time ends.
        Assert.Equal(LayerMask.NameToLayer("Player_Evade"), Mover.DamagedCollider.gameObject.layer);
        Assert.True(RunUntil(() => !Status.b_isOnEvade, 120));
        Hold(KeyCode.RightArrow);
        Assert.True(RunUntil(() => Mover.b_isKnockBacking_Damaged, 60));
        Release(KeyCode.RightArrow);
        // With no bonus HP left, the second hit takes the spikes' n_Damage from HP.
        Assert.Equal(Data.n_MaxHP - spikes.n_Damage, Data.n_CurrentHP);

        Status.SetCurrentHP(10);
        // MP is lowered too, so the respawn can show it refilled.
        Status.ReduceCurrentMP(40);
        World.DamageFloor("Thorns", new Vector3(Position.x + 20f, 0.25f, 0f), 4f, 30, 0.5f).gameObject.SetActive(true);
        Player.transform.position += new Vector3(20f, 1f, 0f);
        Assert.True(RunUntil(() => Status.b_isDead, 120));
        Assert.Equal(0, Data.n_CurrentHP);
        // The destroyed spikes compare equal to null through UnityEngine.Object's equality, which
        // marks the scene reload after death.
        Assert.True(RunUntil(() => spikes == null, 300));
        Assert.True(RunUntil(() => Singleton<FadeCanvas>.Instance.b_StartOperation && Player.b_CanGetInput && !Status.b_isDead));
        Assert.Equal(Scenes.FirstStage, ActiveScene);
        Assert.Equal(Data.n_MaxHP, Data.n_CurrentHP);
        Assert.Equal(Data.n_MaxMP, Data.n_CurrentMP);
        // The respawned player stands at the stage's TargetPosition x, with HP and MP at max.
        Assert.Equal(Stage.TargetPosition.x, Position.x, 0);
    }

    [Fact]
    public void HpStaysBetweenZeroAndMaxAndAPotionIsNotSpentAtFullHpOrTwiceInAMoment()
    {
        NewGameWith(UseItem);
        int potions = Data.Item_Importantdata[0].n_CurrentItem;
        Tap(KeyCode.A);
        // At full HP, A spends no potion.
        Assert.Equal(potions, Data.Item_Importantdata[0].n_CurrentItem);
        Status.SetCurrentHP(Data.n_MaxHP - 10);
        Tap(KeyCode.A);
        // A potion from max − 10 stops at max HP.
        Assert.Equal(Data.n_MaxHP, Data.n_CurrentHP);
        Assert.Equal(potions - 1, Data.Item_Importantdata[0].n_CurrentItem);
        Status.SetCurrentHP(10);
        Tap(KeyCode.A);
        // A second A right after a potion does nothing. After 30 frames it works again, giving 10
        // + n_PotionRestoreAmount.
        Assert.Equal(10, Data.n_CurrentHP);
        EngineLoop.Run(30);
        Tap(KeyCode.A);
        Assert.Equal(10 + Status.n_PotionRestoreAmount, Data.n_CurrentHP);

        // Damage of twice max HP brings HP to 0, not below, and marks the player dead.
        Status.Damaged(Data.n_MaxHP * 2, 0);
        Assert.Equal(0, Data.n_CurrentHP);
        Assert.True(Status.b_isDead);
    }

    [Fact]
    public void WeaponKeysChangeOnlyLillysWeaponsAndAPotionNeedsItsAbility()
    {
        NewGameWith(ChangeForm);
        GainWeapons(e_WeaponType.Sword, e_WeaponType.Aide);
        // As Aide, neither W nor Alpha2 leaves the Aide weapon. Without the UseItem ability, A
        // restores nothing.
        Tap(KeyCode.F);
        Tap(KeyCode.W);
        Tap(KeyCode.Alpha2);
        Assert.Equal(e_WeaponType.Aide, Status.weapontype);
        Status.SetCurrentHP(50);
        Tap(KeyCode.A);
        Assert.Equal(50, Data.n_CurrentHP);
    }
}

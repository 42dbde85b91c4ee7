/*
 * Builds monsters of several kinds near the player in a fresh game and steps the engine to check
 * their movement, attack cycle, damage, death, drops, blockers and light changes. RunUntil steps
 * until a condition holds or a frame limit runs out, and most asserts test its result. Monster
 * attacks and player strikes are finished by calling the clip event methods directly after the key
 * press or the state change, so each hit lands at a known step.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

// Monsters on a stage with the player: how they move, attack, take damage and die.
public class MonsterTests : GameTest
{
    /// <summary>
    /// Checks done before each step and once more after the loop, and returns that last check; if
    /// the limit runs out first, the result is false unless the final step made the condition true.
    /// </summary>
    static bool RunUntil(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++) EngineLoop.Step();
        return done();
    }

    [Fact]
    public void AChaserComesAtThePlayerInSightFacingThemAndWalksBackToItsStartWhenTheyLeave()
    {
        NewGame();
        MonsterBase slime = Monsters.Build("Slime", new Vector3(12f, 0.5f, 0f), Monsters.Kind.Chaser);
        EngineLoop.Run(30);
        Assert.Equal(MonsterBase.E_Action.e_Idle, slime.e_CurrentAction);
        Assert.Equal(12f, slime.transform.position.x, 2);

        // At x 7 the player is 5 units left of the slime, inside its sight; walking left flips its
        // x scale negative.
        Player.transform.position = new Vector3(7f, 0f, 0f);
        Assert.True(RunUntil(() => slime.transform.position.x < 10f, 120), "the slime walks toward the player in its sight");
        Assert.Equal(MonsterBase.E_Action.e_Moving, slime.e_CurrentAction);
        Assert.False(slime._Mover.b_isFacingRight);
        Assert.True(slime.transform.localScale.x < 0f, "it turned to face the player on its left");

        // At x -30 the player is out of sight: the slime first stands still to search, then walks
        // back to within 0.6 of its start and faces right again.
        Player.transform.position = new Vector3(-30f, 0f, 0f);
        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_FindDelaying, 60), "it stops to look for the player");
        float x = slime.transform.position.x;
        EngineLoop.Run(20);
        Assert.Equal(x, slime.transform.position.x, 2);
        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_Idle, 300), "then walks back to its start and idles");
        Assert.True(Mathf.Abs(slime.transform.position.x - 12f) < 0.6f, "back at its start: " + slime.transform.position);
        Assert.True(slime._Mover.b_isFacingRight);
    }

    [Fact]
    public void APatrollerTurnsAtLedgeEndsAWallWalkerTurnsAtTheWallsEndsAndAFlyerComesToThePlayersHeightAndBack()
    {
        NewGame();
        // The ledge is centred at x 30 with width 6, so it spans 27 to 33; the wall at x 15 with
        // height 6 spans y 0 to 6, and the crawler starts just right of it at x 16.
        Stage.Ground("Ledge", new Vector3(30f, 2f, 0f), new Vector2(6f, 1f));
        Stage.Ground("Wall", new Vector3(15f, 3f, 0f), new Vector2(1f, 6f));
        MonsterBase walker = Monsters.Build("Walker", new Vector3(30f, 3f, 0f), Monsters.Kind.Patrol);
        MonsterBase crawler = Monsters.Build("Crawler", new Vector3(16f, 1.5f, 0f), Monsters.Kind.WallWalker);
        MonsterBase bat = Monsters.Build("Bat", new Vector3(10f, 2f, 0f), Monsters.Kind.Flying);
        Player.transform.position = new Vector3(5f, 0f, 0f);
        float minX = 99f, maxX = 0f, minY = 99f, maxY = 0f;
        int turns = 0;
        // turns counts the steps on which b_isFacingUp differs from its value on the step before.
        bool up = crawler._Mover.b_isFacingUp;
        for (int i = 0; i < 600; i++)
        {
            EngineLoop.Step();
            minX = Mathf.Min(minX, walker.transform.position.x);
            maxX = Mathf.Max(maxX, walker.transform.position.x);
            minY = Mathf.Min(minY, crawler.transform.position.y);
            maxY = Mathf.Max(maxY, crawler.transform.position.y);
            if (crawler._Mover.b_isFacingUp != up) turns++;
            up = crawler._Mover.b_isFacingUp;
        }
        // Staying inside 27 to 33 while covering more than 4 units means the walker turned at the
        // ledge ends, and its y staying at 3 shows it never fell off.
        Assert.True(minX > 27f && maxX < 33f && maxX - minX > 4f, "the walker goes to and fro on its ledge: " + minX + ".." + maxX);
        Assert.Equal(3f, walker.transform.position.y, 1);
        Assert.True(minY < 1f && maxY > 5f && turns >= 3, "the crawler climbs up and down its wall: " + minY + ".." + maxY + ", turns " + turns);
        Assert.Equal(16f, crawler.transform.position.x, 2);
        Assert.True(bat.transform.position.x < 7f, "the bat flew to the player: " + bat.transform.position);
        Assert.True(Mathf.Abs(bat.transform.position.y - 1f) < 0.1f, "the bat came down to the player's height: " + bat.transform.position);

        Player.transform.position = new Vector3(-40f, 0f, 0f);
        Assert.True(RunUntil(() => bat.e_CurrentAction == MonsterBase.E_Action.e_Idle, 300), "the bat flies back to its start and idles");
        Assert.True(Mathf.Abs(bat.transform.position.x - 10f) < 0.6f && Mathf.Abs(bat.transform.position.y - 2f) < 0.6f, "back at its start: " + bat.transform.position);
    }

    [Fact]
    public void ThePlayerComingCloseForcesAMonsterFromItsBiteToItsStompAtOnce()
    {
        NewGame();
        // The ogre starts 1.8 units right of the player, close enough to ready pattern 0; moving
        // the player to 0.6 units while it is ready switches it to pattern 1 within three steps.
        MonsterBase ogre = Monsters.Stomper("Ogre", Player.transform.position + new Vector3(1.8f, 0.5f, 0f));
        Assert.True(RunUntil(() => ogre.e_CurrentAction == MonsterBase.E_Action.e_AttackReady, 30));
        Assert.Equal(0, ogre._Attacker.n_CurrentAttackPattern);
        Assert.True(ogre._Effector._Anim.GetCurrentAnimatorStateInfo(0).IsName("AttackReady"));
        EngineLoop.Run(5);
        Player.transform.position = ogre.transform.position + new Vector3(-0.6f, -0.5f, 0f);
        EngineLoop.Run(3);
        Assert.Equal(2, ogre.n_CurrentAction);
        Assert.Equal(1, ogre._Attacker.n_CurrentAttackPattern);
        Assert.True(RunUntil(() => ogre.e_CurrentAction == MonsterBase.E_Action.e_Attacking, 30));
        Assert.True(ogre._Effector._Anim.GetCurrentAnimatorStateInfo(0).IsName("Stomp"), "it stomps instead of biting");
    }

    // The attack clip's events: the hit box comes on and the camera shakes.
    static void AttackClip(MonsterBase monster)
    {
        monster._Attacker.BasicAttack();
        monster._Attacker.CamShake();
    }

    [Fact]
    public void InRangeAMonsterReadiesBitesAndRecoversAndItsBiteHurtsKnocksBackAndDrainsThePlayer()
    {
        NewGame();
        PlayerData data = Singleton<StaticDataManager>.Instance.playerstatusdata;
        int hp = data.n_CurrentHP, mp = data.n_CurrentMP;
        MonsterBase slime = Monsters.Build("Slime", new Vector3(10f, 0.5f, 0f), Monsters.Kind.Chaser);
        slime.n_PastPattern = new int[2];
        Player.transform.position = new Vector3(8.5f, 0f, 0f);
        // At x 8.5 the player is 1.5 units left of the slime at 10: in range, and on its left, so
        // the slime faces left.
        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_AttackReady, 30), "the player in range, it readies");
        Assert.False(slime._Mover.b_isFacingRight);
        // Twenty steps later the slime is still readying; the hit lands only when AttackClip runs
        // in the attacking state, so HP is unchanged until then.
        EngineLoop.Run(20);
        Assert.Equal(MonsterBase.E_Action.e_AttackReady, slime.e_CurrentAction);
        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_Attacking, 20));
        Assert.Equal(hp, data.n_CurrentHP);
        AttackClip(slime);
        EngineLoop.Run(5);
        Assert.Equal(hp - Monsters.Damage, data.n_CurrentHP);
        Assert.Equal(mp - 5, data.n_CurrentMP);
        Assert.True(Player._Status.b_isRequestedKnockBack);
        // The slime stands to the player's right, and the damage direction is recorded as -1.
        Assert.Equal(-1, Player._Status.n_DamagedDirectionSetter);
        Assert.NotNull(ProCamera2DShake.Instance.LastShake);

        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_AttackEnd, 30));
        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_Idle, 40), "it recovers");
        // The predicate increments idle on every call, and RunUntil calls it once before each step
        // and once on return, so success after k steps leaves idle at k + 2; 58 therefore means at
        // least 56 idle steps.
        int idle = 0;
        Assert.True(RunUntil(() => ++idle > 0 && slime.e_CurrentAction == MonsterBase.E_Action.e_AttackReady, 120));
        Assert.True(idle >= 58, "no new attack before the pattern's end time (1 s): " + idle + " frames");
        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_Attacking, 40));
        AttackClip(slime);
        EngineLoop.Run(5);
        // The second bite takes Monsters.Damage again, so HP is now two damages below the start.
        Assert.Equal(hp - 2 * Monsters.Damage, data.n_CurrentHP);
    }

    static PlayerData Data { get { return Singleton<StaticDataManager>.Instance.playerstatusdata; } }

    // A hit box of the player's pool, struck at a point with a damage.
    static void Swing(Vector3 position, int damage)
    {
        // Takes a hit box from the player's pool at attack type 0 and places it and sets its
        // damage before activating, so it strikes with that damage where it is enabled.
        GameObject go = ObjectPooler_Player.current.GetObject((AttackType)0);
        go.transform.position = position;
        go.GetComponent<AttackHitBox>().n_Damage = damage;
        go.SetActive(true);
    }

    // The player's ground attack (X) and its clip's hit.
    static void Strike()
    {
        Press(KeyCode.X);
        Player._Attacker.BasicLandAttack();
    }

    [Fact]
    public void ThePlayersStrikeHurtsAMonsterKnocksItBackFlashesItAndSparks()
    {
        NewGame();
        Player._Status.SetAbility(5, true);
        MonsterBase slime = Monsters.Build("Slime", Player.transform.position + new Vector3(1.5f, 0.5f, 0f), Monsters.Kind.Chaser);
        float x = slime.transform.position.x;
        Strike();
        Assert.True(Player._Attacker.b_isLandAttacking);
        EngineLoop.Run(2);
        Assert.True(slime.n_CurHP < slime.n_MaxHP, "the strike hurt the slime");
        Assert.Equal(MonsterBase.E_Action.e_Damaged, slime.e_CurrentAction);
        Assert.False(slime.b_isPlaying, "knocked back, it can't act");
        // DamageColor is called directly to turn the sprite red; 15 steps later it is white again.
        slime._Effector.DamageColor();
        Assert.Equal(Color.red, slime._Effector._SpriteRenderer[0].color);
        TempDamagedEffect spark = UnityEngine.Object.FindObjectOfType<TempDamagedEffect>();
        Assert.True(spark.anim.GetCurrentAnimatorStateInfo(0).IsName("Hit"), "the hit spark plays");
        EngineLoop.Run(15);
        Assert.Equal(Color.white, slime._Effector._SpriteRenderer[0].color);
        // The strike came from the left, so the knockback leaves the slime more than 1 unit right
        // of where it stood.
        Assert.True(slime.transform.position.x > x + 1f, "knocked back away from the player: " + slime.transform.position);
        Assert.True(RunUntil(() => slime.b_isPlaying, 60), "then it acts again");
    }

    [Fact]
    public void AKilledMonsterDropsByItsRatesGivesManaDustAndIsGoneAfterItsDeadTime()
    {
        NewGame();
        Player._Status.SetAbility(5, true);
        Player._Status.SetAbility(7, true);
        MonsterBase slime = Monsters.Build("Slime", Player.transform.position + new Vector3(1.5f, 0.5f, 0f), Monsters.Kind.Chaser);
        // The first entry, at rate 100, is expected to drop its two 1-coins and one 5-coin; the
        // second, at rate 0, drops nothing, so no MP restore is active.
        slime.dropitem = new[]
        {
            new DropItem { e_DropItem = new[] { EDropItem.Coin_1, EDropItem.Coin_1, EDropItem.Coin_5 }, f_DropRate = 100f },
            new DropItem { e_DropItem = new[] { EDropItem.RestoreMP }, f_DropRate = 0f },
        };
        // Five HP is low enough for the single strike to kill it, as asserted just below.
        slime.n_CurHP = 5;
        Strike();
        EngineLoop.Run(2);
        Assert.True(slime.b_isDead);
        Assert.Equal(MonsterBase.E_Action.e_Dead, slime.e_CurrentAction);
        Assert.True(slime.PhysicsCol.isTrigger);
        Assert.False(slime._Mover.PlayerBlocker[0].activeSelf);
        ObjectPooler_DropItem drops = Singleton<ObjectPooler_DropItem>.Instance;
        Assert.Equal(2, Array.FindAll(drops.Coin_1, c => c.activeSelf).Length);
        Assert.Single(Array.FindAll(drops.Coin_5, c => c.activeSelf));
        Assert.Empty(Array.FindAll(drops.RestoreMP, c => c.activeSelf));

        // The mana dust equals n_MPRecovery twice over: as the counter in the player data and as
        // the number of dust objects.
        Assert.Equal(slime.n_MPRecovery, Data.n_DirtManaCount);
        BoomAndTracking[] dust = Array.FindAll(UnityEngine.Object.FindObjectsOfType<BoomAndTracking>(), b => b.isDirtMana);
        Assert.Equal(slime.n_MPRecovery, dust.Length);
        // A puff the dust's particle system emits flies to the player, where it clears.
        dust[0].GetComponent<ParticleSystem>().SetParticles(new[] { new ParticleSystem.Particle { position = dust[0].transform.position, startColor = Color.white } }, 1);
        Assert.True(RunUntil(() => Array.Exists(UnityEngine.Object.FindObjectsOfType<BoomAndTracking>(), b => b.isTrackingToManaBar), 30), "the dust reached the player and clears toward the mana bar");

        Assert.True(slime.gameObject.activeSelf);
        Assert.True(RunUntil(() => !slime.gameObject.activeSelf, 60), "it is removed after its dead time");
    }

    [Fact]
    public void AMonstersBlockerStopsThePlayerGivesWayUnderTheirFeetAndGoesWithItsDeathAndItsWeakSpotHurtsIt()
    {
        NewGame();
        MonsterBase slime = Monsters.Build("Slime", Player.transform.position + new Vector3(3f, 0.5f, 0f), Monsters.Kind.Patrol);
        // Speed 0 keeps the patroller in place, so its blocker stays where the player walks into
        // it.
        slime._Mover.movepattern[0].f_MoveSpeedX = 0f;
        slime.b_Blocked_Attack = true;
        // The weak spot sits 1.3 units above the slime; a 10-damage hit there takes exactly 10
        // from its HP.
        MonsterDamagedArea spot = Monsters.WeakSpot(slime, new Vector2(0f, 1.3f));
        Press(KeyCode.RightArrow, 60);
        Assert.True(Player.transform.position.x < slime.transform.position.x - 0.5f, "the blocker stopped the player: " + Player.transform.position);

        // Standing 0.7 above the slime puts the player on its head: the blocker gives way, the
        // player falls to the ground, and then the blocker comes back.
        Player.transform.position = slime.transform.position + new Vector3(0f, 0.7f, 0f);
        EngineLoop.Run(2);
        Assert.False(slime._Mover.PlayerBlocker[0].activeSelf, "on its head the blocker gives way");
        Assert.True(RunUntil(() => Player.transform.position.y < 0.1f, 60), "and the player drops past the slime");
        Assert.True(slime._Mover.PlayerBlocker[0].activeSelf);

        Player.transform.position = slime.transform.position + new Vector3(-2f, -0.5f, 0f);
        Swing(spot.transform.position, 10);
        EngineLoop.Run(2);
        Assert.Equal(slime.n_MaxHP - 10, slime.n_CurHP);
        // Swinging for exactly its remaining HP kills it, after which 40 steps of walking right
        // pass more than 1 unit beyond it.
        Swing(slime.transform.position, slime.n_CurHP);
        EngineLoop.Run(2);
        Assert.True(slime.b_isDead);
        Press(KeyCode.RightArrow, 40);
        Assert.True(Player.transform.position.x > slime.transform.position.x + 1f, "dead, it lets the player through: " + Player.transform.position);
    }

    /// <summary>
    /// Builds a patrol monster x units beside the player and gives it a sight module, which the
    /// caller configures before the kill.
    /// </summary>
    static MonsterModule_Sight Sight(float x)
    {
        MonsterBase monster = Monsters.Build("Lamp", Player.transform.position + new Vector3(x, 0.5f, 0f), Monsters.Kind.Patrol);
        return monster.gameObject.AddComponent<MonsterModule_Sight>();
    }

    static void Kill(MonsterModule_Sight sight)
    {
        // One Damaged call for 100 from the player's position kills the monster, which sets off
        // its sight module's change.
        sight.GetComponent<MonsterBase>().Damaged(Player.transform.position, 100, false);
    }

    [Fact]
    public void AMonstersDeathWidensNarrowsOrSwitchesThePlayersLightByItsSightModule()
    {
        NewGame();
        Transform light = Player._Effector.BackLight.transform;
        MonsterModule_Sight widen = Sight(6f), narrow = Sight(-6f), lamp = Sight(10f);
        widen.b_UseChange = true;
        widen.SightToChange = new Vector2(8f, 6f);
        narrow.b_UseAdd = true;
        narrow.SightToAdd = new Vector2(-3f, -2f);
        lamp.b_UseOnOff = true;
        lamp.b_SightToOnOff = true;
        EngineLoop.Run(2);
        Assert.Equal(4f, light.localScale.x);

        // Killing widen sets the light to (8, 6); narrow then adds (-3, -2) to the current scale,
        // so x drops by at least 3 but stays above the starting 4.
        Kill(widen);
        EngineLoop.Run(60);
        Assert.True(light.localScale.x >= 8f && light.localScale.y >= 6f, "the light widened: " + light.localScale);
        float wide = light.localScale.x;
        Kill(narrow);
        EngineLoop.Run(60);
        Assert.True(light.localScale.x <= wide - 3f && light.localScale.x > 4f, "and narrowed by the other: " + light.localScale);

        // The lamp switches the light: the fade starts within 30 steps, and 32 steps later the
        // light mask has its new scale.
        Kill(lamp);
        EngineLoop.Run(30);
        Assert.False(Singleton<FadeCanvas>.Instance.b_StartOperation, "the screen goes dark");
        EngineLoop.Run(32);
        Assert.Equal(Vector3.one * 3.05f, Player._Effector.lightMask.transform.localScale);
    }
}

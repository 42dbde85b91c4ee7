/*
 * Builds boss rooms next to the player with the Monsters and World helpers and steps the engine
 * frame by frame to test the boss fights. The intro test walks the player in and calls the intro
 * clip's event methods in order. It checks the camera target, the name banner, the room block and
 * the meeting count. Other tests check the HP bar passive, a boss's death with its minions and
 * bullets, the roar and rage, and that a pause freezes movers until play resumes. Loops that wait
 * on a flag are capped, so a broken condition fails an assert instead of hanging.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

// Boss rooms: the intro, the name banner and the block, the HP bar of the passive, the roar and the rage, a
// boss's death, and the pause.
public class BossTests : GameTest
{
    /// <summary>
    /// Read fresh on each use, so it always gives the current game's player data after NewGame.
    /// </summary>
    static PlayerData Data { get { return Singleton<StaticDataManager>.Instance.playerstatusdata; } }

    /// <summary>
    /// Builds a room from two points: one 3 units right and 1 up of the player, and one bossAt
    /// units right and 0.5 up. With bossAt 1.5 the boss stands almost on the player, so a skill
    /// reaches it at once.
    /// </summary>
    static Event_BossAnim Room<T>(int bossNo, float bossAt) where T : MonsterBase
    {
        Vector3 p = Player.transform.position;
        return Monsters.BossRoom<T>(bossNo, p + new Vector3(3f, 1f, 0f), p + new Vector3(bossAt, 0.5f, 0f));
    }

    /// <summary>
    /// Holds right for at most 90 frames, until the intro reports the player stopped. After
    /// releasing, one more step lets the release take effect before the caller checks.
    /// </summary>
    static void WalkIn(Event_BossAnim intro)
    {
        Input.SetKey(KeyCode.RightArrow, true);
        for (int i = 0; i < 90 && !intro.b_PlayerStoped; i++) EngineLoop.Step();
        Input.SetKey(KeyCode.RightArrow, false);
        EngineLoop.Step();
    }

    [Fact]
    public void TheFirstMeetingPlaysTheIntroWithTheNameAndTheBlockThenTheBossFightsAndALaterMeetingPlaysTheLaterIntro()
    {
        NewGame();
        Event_BossAnim intro = Room<Boss_Ch01>(0, 12f);
        MonsterBase boss = intro.Monster[0];
        EngineLoop.Run(5);
        Assert.False(boss.b_isPlaying, "the boss waits for its intro");
        // The blocker's open height, compared once the block has closed the room.
        float wallOpen = intro.BossBlockEvent.Blocker[0].transform.position.y;

        WalkIn(intro);
        Assert.True(intro.b_PlayerStoped);
        Assert.False(Player.b_CanGetInput, "the intro takes the player's input");
        Assert.True(intro._Anim.GetCurrentAnimatorStateInfo(0).IsName("Boss0_First"));
        // MeetCount is 1 after the first walk-in and 2 after the second, so each walk-in counts
        // one meeting.
        Assert.Equal(1, Singleton<BossMonsterCountManager>.Instance.bosscountmgr[0].MeetCount);
        // The intro clip's events.
        intro.TopBotMaskingOn();
        intro.SetCamTargetMonster();
        intro.PlayMonsterAnim(0);
        intro.NameOn();
        intro.StartBossBlock();
        EngineLoop.Run(40);
        Assert.True(Singleton<CameraEffectManager>.Instance.obj_TopMask.activeSelf);
        Assert.Same(boss.transform, ProCamera2D.Instance.CameraTargets[0].TargetTransform);
        Assert.True(boss._Effector._Anim.GetCurrentAnimatorStateInfo(0).IsName("Intro"));
        Assert.Equal("1장의 보스", intro.namecontroller.txt.text);
        Assert.Equal(Color.white, intro.namecontroller.txt.color);
        Assert.True(intro.BossBlockEvent.Blocker[0].transform.position.y < wallOpen - 3f, "the block closes the room");
        intro.NameOff();
        intro.TopBotMaskingOff();
        intro.EndMonsterAnim();
        intro.SetCamTargetPlayer();
        intro.PlayMonster();
        intro.UnBlockInputPlayer();
        EngineLoop.Run(40);
        Assert.Equal(Color.clear, intro.namecontroller.txt.color);
        Assert.True(boss.b_isPlaying);
        Assert.True(Player.b_CanGetInput);
        // The player is placed 5 units left of the boss, and over 30 frames the boss must move
        // left by more than 0.5.
        Player.transform.position = boss.transform.position + new Vector3(-5f, -0.5f, 0f);
        float x = boss.transform.position.x;
        EngineLoop.Run(30);
        Assert.True(boss.transform.position.x < x - 0.5f, "the boss comes at the player");

        // The first boss is disabled. The new room for boss 0 then reports no first meeting,
        // because the earlier meeting was counted.
        boss.gameObject.SetActive(false);
        Event_BossAnim again = Room<Boss_Ch01>(0, 12f);
        Assert.False(again.b_isFirstMeet);
        WalkIn(again);
        Assert.True(again._Anim.GetCurrentAnimatorStateInfo(0).IsName("Boss0_After1"), "a later meeting plays the later intro");
        Assert.Equal(2, Singleton<BossMonsterCountManager>.Instance.bosscountmgr[0].MeetCount);
    }

    // The player's skill (C) and its clip's hit.
    static void Skill()
    {
        // The key press starts the skill, and BasicActiveSkill is called directly as its clip's
        // hit. Three frames let the damage land.
        Press(KeyCode.C);
        Player._Attacker.BasicActiveSkill();
        EngineLoop.Run(3);
    }

    /// <summary>
    /// Matches only the ba_KillBoss array of the "SaveBase" save, so Load reads just that field.
    /// </summary>
    class SavedKills { public bool[] ba_KillBoss; }

    [Fact]
    public void ASkillHitShowsTheBossHpBarOnlyWithThePassiveAndADefeatedBossTakesItsMinionsAndBulletsAndIsSaved()
    {
        NewGame();
        Player._Status.SetAbility(5, true);
        Player._Status.SetAbility(7, true);
        Event_BossAnim intro = Room<Boss_Ch02>(1, 1.5f);
        MonsterBase boss = intro.Monster[0];
        EngineLoop.Run(5);
        Skill();
        Assert.True(boss.n_CurHP < boss.n_MaxHP);
        Assert.False(boss.ShowBossHP.gameObject.activeSelf, "without the passive no HP bar");

        // Specific 6 is switched on in the data, and CheckSpecific makes the player's status pick
        // it up.
        Data.b_SpecificEnabled[6].b_Enabled = true;
        Player._Status.CheckSpecific();
        EngineLoop.Run(60);
        Skill();
        Assert.True(boss.ShowBossHP.gameObject.activeSelf, "with it the skill shows the bar");
        // The bar's fill is shifted left by the lost fraction, compared to 3 decimals: 60 of 100
        // HP left gives x = 0.4.
        Assert.Equal(1f - (float)boss.n_CurHP / boss.n_MaxHP, boss.ShowBossHP.CurrentHP.transform.localPosition.x, 3);
        // 125 frames later the bar has hidden again.
        EngineLoop.Run(125);
        Assert.False(boss.ShowBossHP.gameObject.activeSelf, "for its time");

        // The minion is tagged SummonedMonster and a turret fires one orb, so the death can be
        // seen to take both with it.
        MonsterBase minion = Monsters.Build("Minion", boss.transform.position + new Vector3(4f, 0f, 0f), Monsters.Kind.Patrol);
        minion.tag = "SummonedMonster";
        BulletShooter turret = Monsters.Shooter("Turret", boss.transform.position + new Vector3(10f, 3f, 0f), 0f, Monsters.BulletPrefab("Orb", 2f, false));
        turret.gameObject.SetActive(true);
        BulletBase orb = UnityEngine.Object.FindObjectOfType<BulletBase>();
        // Damage equal to the current HP kills in one hit.
        boss.Damaged(Player.transform.position, boss.n_CurHP, false);
        EngineLoop.Run(2);
        Assert.True(boss.b_isDead);
        Assert.True(minion.b_isDead, "its minions die with it");
        Assert.False(orb.gameObject.activeSelf, "its bullets are gone");
        // The death slows time to about 0.66 and keeps the camera on the boss.
        Assert.Equal(0.66f, Time.timeScale, 2);
        Assert.Same(boss.transform, ProCamera2D.Instance.CameraTargets[0].TargetTransform);
        boss.BossDeadEffectStart(1);
        Assert.True(Singleton<CameraHeatWave>.Instance.b_isHeatWave);
        Assert.NotNull(GameObject.Find("BossDead1(Clone)"));

        // Steps until time is back to full speed, at most 240 frames. By then the camera is back
        // on the player and the kill is recorded and saved.
        for (int i = 0; i < 240 && Time.timeScale < 1f; i++) EngineLoop.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.Same(Player.transform, ProCamera2D.Instance.CameraTargets[0].TargetTransform);
        Assert.True(Singleton<StaticDataManager>.Instance.n_EventMonsterActive[11], "the defeat is recorded");
        Assert.True(BayatGames.SaveGameFree.SaveGame.Load<SavedKills>("SaveBase").ba_KillBoss[11], "and saved");
        boss.BossDeadAnimEND(1);
        Assert.False(Singleton<CameraHeatWave>.Instance.b_isHeatWave);
    }

    [Fact]
    public void TheBossRoarsInWavesItsRageSpeedsUpTheRoomAndTheOgresClipsShakeTheScreen()
    {
        NewGame();
        Event_BossAnim intro = Room<Boss_Ch02>(1, 4f);
        MonsterBase boss = intro.Monster[0];
        // A pillar moves up at 1 unit per second for 2 seconds. The rage holds a faster setting
        // for it (6 units, 0.4 s) that its attack applies.
        GameObject pillar = World.Thing("Pillar", "Platform", boss.transform.position + new Vector3(6f, 2f, 0f));
        Obj_UpDown updown = pillar.AddComponent<Obj_UpDown>();
        updown.v_MoveSpeed = new Vector3(0f, 1f, 0f);
        updown.f_MoveTime = 2f;
        pillar.SetActive(true);
        MonsterRage rage = World.Thing("Rage", "Default", boss.transform.position).AddComponent<MonsterRage>();
        rage.b_UseChangeUpDownSpeed = true;
        rage.ObjUpDown = new[] { updown };
        rage.v_SpeedToChange = new[] { new Vector3(0f, 6f, 0f) };
        rage.f_MoveTime = new[] { 0.4f };
        rage.gameObject.SetActive(true);
        // Attack 0's process 1 looks for an outer object named "Rage". After 2 frames the boss has
        // taken it: the rage object is inactive and marked connected.
        boss._Attacker.monsterattack[0].attackprocess[1].b_FindOuterObj = true;
        boss._Attacker.monsterattack[0].attackprocess[1].str_OuterObjName = "Rage";
        EngineLoop.Run(2);
        Assert.False(rage.gameObject.activeSelf);
        Assert.True(rage.b_isAfterMonsterConnected, "the boss took its rage attack from the room");

        boss.BossRageEffectStart(1);
        // Holds the highest number of roar effects on at once over 30 frames, which must reach 2.
        int most = 0;
        for (int i = 0; i < 30; i++)
        {
            EngineLoop.Step();
            most = Math.Max(most, Array.FindAll(Singleton<RoarManager>.Instance.roarEffects, r => r.isOn).Length);
        }
        Assert.True(most >= 2, "the roar goes out in waves");
        Assert.True(boss._Effector.bossBlackOut.f_Alpha > 0.9f, "the screen goes dark");
        EngineLoop.Run(60);
        Assert.True(Array.TrueForAll(Singleton<RoarManager>.Instance.roarEffects, r => !r.isOn && !r.gameObject.activeSelf), "then the waves fade out");

        intro.PlayMonster();
        Player.transform.position = boss.transform.position + new Vector3(-2f, -0.5f, 0f);
        bool raged = false;
        // Waits up to 60 frames for the boss to switch into e_Attacking, then calls BasicAttack as
        // the clip's hit. That hit sets the pillar's new speed and time.
        for (int i = 0; i < 60 && !raged; i++)
        {
            MonsterBase.E_Action before = boss.e_CurrentAction;
            EngineLoop.Step();
            if (before != boss.e_CurrentAction && boss.e_CurrentAction == MonsterBase.E_Action.e_Attacking)
            {
                boss._Attacker.BasicAttack();
                raged = true;
            }
        }
        Assert.True(raged);
        Assert.Equal(new Vector3(0f, 6f, 0f), updown.v_MoveSpeed);
        Assert.Equal(0.4f, updown.f_MoveTime);

        OrgeEffect ogre = Monsters.Ogre(boss);
        // Each call is one of the ogre's clip events. They set the particle animation, the sorting
        // order, the fish-eye and the shock wave's speed and position.
        ogre.SlidingStepParticle();
        Assert.True(ogre.anim_Particle_1.GetCurrentAnimatorStateInfo(0).IsName("Foot"));
        Assert.Equal(-25, ogre.particle_1_Layer.renderers[0].sortingOrder);
        Assert.NotNull(GameObject.Find("BigStep(Clone)"));
        ogre.Sliding();
        Assert.NotNull(CameraPlay.LastFishEye);
        Assert.True(ShockWaveEffect.Instance.b_isWaving);
        // Sliding sets the wave speed to 5 and SmashWaveAttackEffect sets it to 1.
        Assert.Equal(5f, ShockWaveEffect.Instance.f_WaveSpeed);
        Assert.Equal(ogre.particlePos[0].position, ShockWaveEffect.Instance.v_WavePos);
        ogre.SmashWaveAttackEffect();
        Assert.Equal(1f, ShockWaveEffect.Instance.f_WaveSpeed);
        Assert.True(ogre.anim_Particle_1.GetCurrentAnimatorStateInfo(0).IsName("Play"));
    }

    [Fact]
    public void WhileTheGameIsPausedBossesMonstersBulletsAndFirefliesStandStillAndAfterItTheyGoOn()
    {
        NewGame();
        Vector3 p = Player.transform.position;
        Event_BossAnim first = Room<Boss_Ch01>(0, 5f);
        // The third boss, the firefly and the turret are placed apart from the first room, so each
        // mover has room to move.
        Event_BossAnim third = Monsters.BossRoom<Boss_Ch03>(2, p + new Vector3(-20f, 1f, 0f), p + new Vector3(-5f, 0.5f, 0f));
        Ch3_FireFly fly = Monsters.FireFly(p + new Vector3(0f, 4f, 0f), p + new Vector3(6f, 4f, 0f));
        BulletShooter turret = Monsters.Shooter("Turret", p + new Vector3(20f, 5f, 0f), 180f, Monsters.BulletPrefab("Orb", 4f, false));
        EngineLoop.Run(2);
        first.PlayMonster();
        third.PlayMonster();
        turret.gameObject.SetActive(true);
        EngineLoop.Run(20);
        Transform[] movers = { first.Monster[0].transform, third.Monster[0].transform, fly.transform, UnityEngine.Object.FindObjectOfType<BulletBase>().transform };
        // Takes a new snapshot of the four movers' positions on each call.
        Func<Vector3[]> places = () => Array.ConvertAll(movers, t => t.position);

        // While paused, 30 frames must leave every mover where it was.
        Singleton<TimeManager>.Instance.StopTimeScale();
        Vector3[] paused = places();
        EngineLoop.Run(30);
        Assert.Equal(paused, places());
        // Ten frames after resuming, each mover must have left its paused place. The message names
        // the mover and its paused place.
        Singleton<TimeManager>.Instance.ResumePlay();
        EngineLoop.Run(10);
        Vector3[] resumed = places();
        for (int i = 0; i < movers.Length; i++)
            Assert.True(resumed[i] != paused[i], movers[i].name + " goes on after the pause " + paused[i]);

        // A 100-point hit kills the firefly, and once dead it stays in place.
        fly.Damaged(p, 100, false);
        EngineLoop.Run(2);
        Vector3 dead = fly.transform.position;
        EngineLoop.Run(20);
        Assert.Equal(dead, fly.transform.position);
    }
}

using System.Reflection;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

// Monsters as the stages hold them: MonsterBase (or a boss class) with its mover, attacker and effector on one
// body, the physics and hit colliders, ground and wall sensors, its PlayerFinder areas (action 0: sight, action 1:
// attack range), a player blocker and an attack hit box; its move and attack patterns as plain data. Built in the
// scene (created inactive, then activated) or as a prefab for spawners and shooters.
public static class Monsters
{
    public enum Kind { Patrol, Chaser, Flying, WallWalker }

    public const int Damage = 10;

    public static MonsterBase Build(string name, Vector3 position, Kind kind)
    {
        return Build<MonsterBase>(name, position, kind);
    }

    public static T Build<T>(string name, Vector3 position, Kind kind) where T : MonsterBase
    {
        GameObject go = Scenes.Inactive(name, null);
        go.transform.position = position;
        T monster = Fill<T>(go, kind);
        go.SetActive(true);
        return monster;
    }

    // A monster with a close range of its own (action 2: a stomp, attack pattern 1), which Monster_ForceAction
    // makes it turn to at once when the player comes that close.
    public static MonsterBase Stomper(string name, Vector3 position)
    {
        GameObject go = Scenes.Inactive(name, null);
        go.transform.position = position;
        MonsterBase monster = Fill<MonsterBase>(go, Kind.Chaser);
        monster.actiondata = new[]
        {
            monster.actiondata[0], monster.actiondata[1],
            new MonsterBase.ActionData
            {
                col_FindPlayerArea = Finder("CloseArea", go, new Vector2(1.4f, 2f)),
                patterndata = new[] { new MonsterBase.PatternData { e_PatternType = MonsterBase.E_PatternType.Attack, n_PatternNo = 1, n_PatternPercent = 100 } },
            },
        };
        monster._Attacker.monsterattack = new[]
        {
            monster._Attacker.monsterattack[0],
            new MonsterAttacker.MonsterAttack
            {
                str_AttackName = "Stomp", f_EndPatternTime = 1f,
                attackprocess = new[]
                {
                    new MonsterAttacker.AttackProcess { str_ProcessName = "Ready", str_ProcessAnimName = "StompReady", f_Process_Time = 0.3f, blockertype = BlockerType.Blocker },
                    new MonsterAttacker.AttackProcess { str_ProcessName = "Stomp", str_ProcessAnimName = "Stomp", f_Process_Time = 0.3f, blockertype = BlockerType.Blocker },
                    new MonsterAttacker.AttackProcess { str_ProcessName = "End", str_ProcessAnimName = "StompEnd", f_Process_Time = 0.3f, blockertype = BlockerType.Blocker },
                },
            },
        };
        Monster_ForceAction force = go.AddComponent<Monster_ForceAction>();
        force.b_UseForceAction = true;
        force.n_CheckAction = 2;
        go.SetActive(true);
        return monster;
    }

    public static GameObject Prefab(string name, Kind kind)
    {
        GameObject go = EngineLoop.CreatePrefab(name);
        Fill<MonsterBase>(go, kind).b_isPoolMonster = true;
        return go;
    }

    static T Fill<T>(GameObject go, Kind kind) where T : MonsterBase
    {
        go.layer = LayerMask.NameToLayer("ObjMon_Hit");
        BoxCollider2D hit = go.AddComponent<BoxCollider2D>();
        hit.isTrigger = true;
        go.AddComponent<Animator>();
        T monster = go.AddComponent<T>();
        MonsterMover mover = monster._Mover;
        MonsterAttacker attacker = monster._Attacker;
        MonsterEffector effector = monster._Effector;
        monster._RigidBody.constraints = RigidbodyConstraints2D.FreezeRotation;
        monster.DamagedCol = hit;
        monster.PhysicsCol = Part<CapsuleCollider2D>("PhysicsCollider", go, "Monster_Physics");
        monster.n_MaxHP = 30;
        monster.n_MPRecovery = 3;
        monster.f_DeadTime = 1f;
        monster.f_KnockBack_Damaged_ForceTime = 0.2f;
        monster.f_KnockBack_Damaged_EndTime = 0.2f;
        monster.f_KnockBack_Damaged_Power_X = 1f;
        monster.b_DoBasicMove = true;
        monster.BasicBlockerType = BlockerType.Blocker;
        monster.DamagedBlockerType = BlockerType.Blocker;
        monster.n_PastPattern = new int[0];

        bool wall = kind == Kind.WallWalker;
        // Sensors: [0] under the body, [1] under its front foot, [2] under its back foot; a wall walker has them
        // against the wall on its left, its front being down while its scale is upright (up when flipped).
        mover.GroundChecker = new[]
        {
            Sensor<GroundChecker>("GroundChecker0", go, wall ? new Vector2(-0.55f, 0f) : new Vector2(0f, -0.55f), wall ? new Vector2(0.1f, 0.6f) : new Vector2(0.6f, 0.1f)),
            Sensor<GroundChecker>("GroundChecker1", go, wall ? new Vector2(-0.55f, -0.55f) : new Vector2(0.55f, -0.55f), new Vector2(0.1f, 0.1f)),
            Sensor<GroundChecker>("GroundChecker2", go, wall ? new Vector2(-0.55f, 0.55f) : new Vector2(-0.55f, -0.55f), new Vector2(0.1f, 0.1f)),
        };
        mover.WallChecker = new[]
        {
            Sensor<WallChecker>("WallChecker0", go, wall ? new Vector2(0f, -0.6f) : new Vector2(0.6f, 0.1f), wall ? new Vector2(0.6f, 0.1f) : new Vector2(0.1f, 0.6f)),
            Sensor<WallChecker>("WallChecker1", go, wall ? new Vector2(0f, 0.6f) : new Vector2(-0.6f, 0.1f), wall ? new Vector2(0.6f, 0.1f) : new Vector2(0.1f, 0.6f)),
        };
        mover.PlayerChecker = new[] { Finder("FrontChecker", go, new Vector2(0.6f, 0.8f)) };
        mover.PlayerChecker[0].transform.localPosition = new Vector3(0.8f, 0f, 0f);
        BoxCollider2D blocker = Part<BoxCollider2D>("PlayerBlocker", go, "Blocker");
        blocker.size = new Vector2(0.8f, 0.9f);
        mover.PlayerBlocker = new[] { blocker.gameObject };
        MonsterBlocker_HeadChecker head = Part<MonsterBlocker_HeadChecker>("HeadChecker", go, "Monster_Physics");
        head.mymonster = monster;
        head.transform.localPosition = new Vector3(0f, 0.6f, 0f);
        BoxCollider2D headBox = head.gameObject.AddComponent<BoxCollider2D>();
        headBox.isTrigger = true;
        headBox.size = new Vector2(0.9f, 0.4f);
        mover.b_isFlying = kind == Kind.Flying;
        mover.b_isMoveByWall = wall;
        mover.b_isFacingRight = true;
        mover.movepattern = new[]
        {
            new MonsterMover.MovePattern
            {
                b_UseFly = kind == Kind.Flying, b_UseDetectMove = kind == Kind.Chaser || kind == Kind.Flying, b_UseBackToStartpos = true,
                blockertype = BlockerType.Blocker, f_FindDelayTime = 0.5f, f_MoveSpeedX = 3f, f_MoveSpeedY = 2f, f_MoveYStopRanage = 0.5f,
            },
        };

        // Action 0: the sight (move pattern 0); action 1: the attack range (attack pattern 0).
        monster.actiondata = new[]
        {
            new MonsterBase.ActionData
            {
                col_FindPlayerArea = Finder("FindArea", go, new Vector2(12f, 4f)),
                patterndata = new[] { new MonsterBase.PatternData { e_PatternType = MonsterBase.E_PatternType.Move, n_PatternPercent = 100 } },
            },
            new MonsterBase.ActionData
            {
                col_FindPlayerArea = Finder("AttackArea", go, new Vector2(3f, 2f)),
                patterndata = new[] { new MonsterBase.PatternData { e_PatternType = MonsterBase.E_PatternType.Attack, n_PatternPercent = 100 } },
            },
        };

        attacker.monsterattack = new[]
        {
            new MonsterAttacker.MonsterAttack
            {
                str_AttackName = "Bite", f_EndPatternTime = 1f,
                attackprocess = new[]
                {
                    new MonsterAttacker.AttackProcess { str_ProcessName = "Ready", str_ProcessAnimName = "AttackReady", f_Process_Time = 0.5f, blockertype = BlockerType.Blocker },
                    new MonsterAttacker.AttackProcess
                    {
                        str_ProcessName = "Bite", str_ProcessAnimName = "Attack", f_Process_Time = 0.3f, blockertype = BlockerType.Blocker,
                        Go_Attacker = AttackBox("AttackBox", go, monster), f_AttackTime = 0.1f, n_AttackDamage = Damage,
                        b_UseCameraShake = true, ShakeData = ScriptableObject.CreateInstance<ShakePreset>(),
                    },
                    new MonsterAttacker.AttackProcess { str_ProcessName = "End", str_ProcessAnimName = "AttackEnd", f_Process_Time = 0.5f, blockertype = BlockerType.Blocker },
                },
            },
        };

        GameObject sprite = Scenes.Inactive("Sprite", go.transform);
        effector._SpriteRenderer = new[] { sprite.AddComponent<SpriteRenderer>() };
        effector.anim_Idle = Anims("Idle");
        effector.anim_Move = Anims("Move");
        effector.anim_MoveBackToStartPos = Anims("MoveBack");
        effector.anim_Finding = Anims("Finding");
        effector.anim_Wondering = Anims("Wondering");
        effector.anim_AttackReady = Anims("AttackReady");
        effector.anim_Attack = Anims("Attack");
        effector.anim_AttackEnd = Anims("AttackEnd");
        effector.anim_Damaged = Anims("Damaged");
        effector.anim_Damaged[0].AnimColor = Color.red;
        effector.anim_Dead = Anims("Dead");
        effector.sfx_Dead.str_FmodSFX_Loc = "event:/SFX/Monster/Dead";
        return monster;
    }

    // A spawner (MonsterSpawner with its ObjectPooler_Scene) placing copies of a monster prefab at its spawn
    // points (children of the spawner), each with its tag when one is given.
    public static MonsterSpawner Spawner(GameObject prefab, Vector3[] points, string[] tags)
    {
        GameObject go = Scenes.Inactive("MonsterSpawner", null);
        go.AddComponent<ObjectPooler_Scene>();
        MonsterSpawner spawner = go.AddComponent<MonsterSpawner>();
        MonsterSpawner.SpawnPosData[] places = new MonsterSpawner.SpawnPosData[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            places[i].Tr_SpawnPos = Scenes.Inactive("SpawnPos" + i, go.transform).transform;
            places[i].Tr_SpawnPos.position = points[i];
            places[i].b_CanSpawn = true;
        }
        spawner.spawndata = new[]
        {
            new MonsterSpawner.SpawnerData
            {
                MonsterToSpawn = prefab, SpawnPosData = places,
                SpawnByTag = System.Array.ConvertAll(tags, t => t != null), str_Tag = tags,
            },
        };
        go.SetActive(true);
        return spawner;
    }

    // A summoning bullet: a BulletBase whose child BulletShooter ("Summoner", off until the bullet's clip turns it
    // on) summons a monster where it is.
    public static GameObject SummonBullet(GameObject monster, bool eventMonster)
    {
        GameObject go = EngineLoop.CreatePrefab("SummonBullet");
        Bullet(go, 0f, 3f);
        BulletShooter shooter = Part<BulletShooter>("Summoner", go, "Default");
        shooter.b_isBulletsChild = true;
        shooter.BulletPrefab = new[] { monster };
        shooter.AngleData.n_Branch = 1;
        shooter.b_isEventMonster = eventMonster;
        shooter.gameObject.SetActive(false);
        return go;
    }

    // A monster that summons: its attack turns on a BulletShooter firing summoning bullets; while it has fewer
    // than `most` summons out its summoning action is on (MonsterModule_Summon), or for a totem the parent of its finder.
    public static T Summoner<T>(string name, Vector3 position, GameObject summoned, int most) where T : MonsterBase
    {
        GameObject go = Scenes.Inactive(name, null);
        go.transform.position = position;
        T monster = Fill<T>(go, Kind.Patrol);
        monster._Mover.movepattern[0].f_MoveSpeedX = 0f;
        BulletShooter shooter = Part<BulletShooter>("SummonShooter", go, "Default");
        shooter.b_isSummonBullet = true;
        shooter.monster = monster;
        shooter.BulletPrefab = new[] { SummonBullet(summoned, false) };
        shooter.AngleData.n_Branch = 1;
        shooter.transform.localPosition = new Vector3(-2f, 0f, 0f);
        shooter.gameObject.SetActive(false);
        monster._Attacker.monsterattack[0].attackprocess[1].Go_Attacker = shooter.gameObject;
        monster._Attacker.monsterattack[0].attackprocess[1].f_AttackTime = 0.1f;
        monster.actiondata[1].col_FindPlayerArea.GetComponent<BoxCollider2D>().size = new Vector2(16f, 4f);
        Monster_SummonTotem totem = monster as Monster_SummonTotem;
        if (totem != null)
        {
            totem.SummonMonster = summoned;
            totem.n_WhenSummonMonster = most;
            totem.e_whenSummon = Monster_SummonTotem.e_WhenSummonMonster.LessThan;
            totem.BlockedFinder = Part<PlayerFinder>("BlockedFinder", go, "PlayerFinder").gameObject;
            monster.actiondata[1].col_FindPlayerArea.transform.SetParent(totem.BlockedFinder.transform, false);
        }
        else
        {
            monster.actiondata[1].b_UseEnablebySummon = true;
            MonsterModule_Summon module = go.AddComponent<MonsterModule_Summon>();
            module.SummonMonster = go;
            module.n_WhenSummonMonster = most;
            module.ActionToEnable = new[] { 1 };
            module.e_whenSummon = MonsterModule_Summon.e_WhenSummonMonster.LessThan;
        }
        go.SetActive(true);
        return monster;
    }

    // A summoning egg lying on the stage, off until an arena's wave turns it on; its clip hatches an event monster.
    public static GameObject Egg(GameObject monster, Vector3 position)
    {
        GameObject egg = Object.Instantiate(SummonBullet(monster, true));
        egg.SetActive(false);
        egg.transform.position = position;
        return egg;
    }

    // An arena: Event_MonsterDead watching the monsters of a tag and its waves; when all are dead it sets its
    // event monster flag and its Event_DisableObj turns off the walls and opens the boss block.
    public static Event_MonsterDead Arena(string tag, int eventNo, Event_MonsterDead.MonsterWave[] waves, GameObject[] walls, Event_BossBlock block)
    {
        GameObject go = Scenes.Inactive("Event_MonsterDead", null);
        Event_MonsterDead arena = go.AddComponent<Event_MonsterDead>();
        arena.str_TargetsTag = tag;
        arena.b_UseMonsterWave = waves.Length > 0;
        arena.monsterwave = waves;
        arena.n_StaticEventMonsterActiveNo = eventNo;
        arena.b_StaticEventMonsterActive = true;
        Event_DisableObj disabler = go.AddComponent<Event_DisableObj>();
        disabler.disableEvent = new[]
        {
            new Event_DisableObj.DisableEvent
            {
                DisableObject = walls, e_DisableType = Event_DisableObj.EventDisableType.MonsterDead,
                n_Event_MonsterDead = eventNo, b_EventActive = false, BossBlocker = block,
            },
        };
        arena.Disabler = new[] { disabler };
        go.SetActive(true);
        return arena;
    }

    // A boss block: Event_BossBlock moving its wall (a switched Platform_Moving) from open to closed and back.
    public static Event_BossBlock BossBlock(int eventNo, Vector3 open, Vector3 closed)
    {
        Platform_Moving wall = World.MovingPlatform("BossWall", Platform_Moving.E_Platform_MovingType.e_Switch, open, closed);
        wall.f_MoveTime = 0.5f;
        wall.gameObject.SetActive(true);
        GameObject go = Scenes.Inactive("Event_BossBlock", null);
        Event_BossBlock block = go.AddComponent<Event_BossBlock>();
        block.n_EventMonster = eventNo;
        block.Blocker = new[] { wall };
        block.SFX_StartSoundLoc = "event:/SFX/Object/BossBlock_Close";
        block.SFX_EndSoundLoc = "event:/SFX/Object/BossBlock_Open";
        go.SetActive(true);
        return block;
    }

    // A pooled bullet: it flies along its right, hurts and knocks back the player it touches (MonsterAttackBase)
    // and breaks on the player, walls and the ground; a weaving one carries its sprite on a TrigonometricMove.
    public static GameObject BulletPrefab(string name, float speed, bool weaving)
    {
        GameObject go = EngineLoop.CreatePrefab(name);
        GameObject sprite = Scenes.Inactive("Sprite", go.transform);
        BulletBase bullet = Bullet(go, speed, 3f);
        bullet._Sprite = sprite.AddComponent<SpriteRenderer>();
        bullet.b_CanReflect = true;
        bullet.destroytype = new BulletBase.DestroyType { b_Player = true, b_Wall = true, b_Ground = true };
        MonsterAttackBase attack = go.AddComponent<MonsterAttackBase>();
        attack.n_Damage = Damage;
        attack.b_UseKnockBackPower = true;
        attack.f_KnockBackPowerX = 1f;
        attack.f_KnockBackTime = 0.1f;
        if (weaving)
        {
            TrigonometricMove weave = sprite.AddComponent<TrigonometricMove>();
            weave.e_type = TrigonometricMove.TrigonometricType.e_Cos;
            weave.v_Trigonometric = new Vector2(10f, 0.5f);
        }
        return go;
    }

    // A turret: a BulletShooter firing one bullet along its turn each time it is turned on (off until then).
    public static BulletShooter Shooter(string name, Vector3 position, float turn, GameObject bullet)
    {
        GameObject go = Scenes.Inactive(name, null);
        go.transform.position = position;
        BulletShooter shooter = go.AddComponent<BulletShooter>();
        shooter.BulletPrefab = new[] { bullet };
        shooter.AngleData.n_Branch = 1;
        shooter.f_OriginalRot_Z = turn;
        return shooter;
    }

    // An area turning its shooters on while the player's hit box (or something special) is in it.
    public static LayerTriggeredShooter TriggeredShooter(Vector3 position, Vector2 size, bool special, params BulletShooter[] shooters)
    {
        GameObject go = Scenes.Inactive("LayerTriggeredShooter", null);
        go.transform.position = position;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = size;
        LayerTriggeredShooter trigger = go.AddComponent<LayerTriggeredShooter>();
        trigger.triggeredtype.b_Player = !special;
        trigger.triggeredtype.b_SpecialReceiver = special;
        trigger.Shooter = System.Array.ConvertAll(shooters, s => s.gameObject);
        go.SetActive(true);
        return trigger;
    }

    // A volley: MassiveBulletShooter over its shooters, set off by its MassiveBulletTrigger coming on.
    public static MassiveBulletTrigger Volley(MassiveBulletShooter.e_MsvShoot what, int[] order, float delay, params BulletShooter[] shooters)
    {
        GameObject go = Scenes.Inactive("MassiveBulletShooter", null);
        MassiveBulletShooter volley = go.AddComponent<MassiveBulletShooter>();
        volley.bulletshooter = shooters;
        volley.WhatTypeToShoot = what;
        volley.n_Type_Inorder = order;
        volley.f_DelayTime = delay;
        MassiveBulletTrigger trigger = Part<MassiveBulletTrigger>("Trigger", go, "Default");
        trigger.msvshooter = volley;
        trigger.gameObject.SetActive(false);
        go.SetActive(true);
        return trigger;
    }

    // The umbrella held out before the player: bullets that touch it break.
    public static BulletUmbrella Umbrella(Vector3 position)
    {
        GameObject go = Scenes.Inactive("Umbrella", null);
        go.transform.position = position;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(0.4f, 2f);
        BulletUmbrella umbrella = go.AddComponent<BulletUmbrella>();
        go.SetActive(true);
        return umbrella;
    }

    // A boss room: the boss (a boss class tagged BossMonster, with its HP bar for the passive, its dead saver and
    // its rage black-out), the intro at the room's door (Event_BossAnim: a trigger meeting the player's hit box,
    // its animator, a camera point and the name banner), the boss block, and the screen effects bosses use.
    public static Event_BossAnim BossRoom<T>(int bossNo, Vector3 door, Vector3 position) where T : MonsterBase
    {
        BossEffects();
        T boss = Build<T>("Boss" + bossNo, position, Kind.Chaser);
        boss.tag = "BossMonster";
        boss.b_isBossMonster = true;
        boss.n_MaxHP = boss.n_CurHP = 100;
        boss.n_MPRecovery = 10;
        boss.b_UseCustomKnockBack = true;
        boss.b_isBossDeadEff = true;
        boss.f_DeadTime = 3f;
        boss.bossdeadsaver = boss.gameObject.AddComponent<BossDeadSaver>();
        boss.bossdeadsaver.n_EventMonsterNo = 10 + bossNo;
        boss.f_ShowBossHPTime = 2f;
        boss.b_CanShowBossHP = true;
        boss.ShowBossHP = Part<ShowBossHP>("ShowBossHP", boss.gameObject, "Default");
        boss.ShowBossHP.transform.localPosition = new Vector3(0f, 1.5f, 0f);
        boss.ShowBossHP.CurrentHP = Scenes.Inactive("CurrentHP", boss.ShowBossHP.transform);
        boss._Effector.anim_Speacial = new[] { Anims("Intro")[0], Anims("Roar")[0] };
        boss._Effector.bossBlackOut = Part<BossRageEffectBlackOut>("BlackOut", boss.gameObject, "Default");
        boss._Effector.bossBlackOut.sprr_BlackOut = boss._Effector.bossBlackOut.gameObject.AddComponent<SpriteRenderer>();

        GameObject go = Scenes.Inactive("Event_BossAnim" + bossNo, null);
        go.layer = LayerMask.NameToLayer("PlayerFinder");
        go.transform.position = door;
        BoxCollider2D area = go.AddComponent<BoxCollider2D>();
        area.isTrigger = true;
        area.size = new Vector2(1f, 4f);
        Event_BossAnim intro = go.AddComponent<Event_BossAnim>();
        intro._Anim = go.AddComponent<Animator>();
        intro.n_BossCountNo = bossNo;
        intro.str_AnimName_First = "Boss" + bossNo + "_First";
        intro.str_AnimName_After = new[] { "Boss" + bossNo + "_After1", "Boss" + bossNo + "_After2" };
        intro.str_TargetsTag = "BossMonster";
        intro.Monster = new System.Collections.Generic.List<MonsterBase> { boss };
        intro.CamPos = new[] { Scenes.Inactive("CamPos", go.transform) };
        intro.CamPos[0].transform.position = (door + position) * 0.5f;
        intro.sfx_ForAnim = new[] { new SFX_Manager.SFXData { str_FmodSFX_Loc = "event:/SFX/Boss/Intro" } };
        intro.namecontroller = NameBanner(bossNo, go.transform);
        intro.BossBlockEvent = BossBlock(10 + bossNo, door + new Vector3(-2f, 6f, 0f), door + new Vector3(-2f, 1.5f, 0f));
        go.SetActive(true);
        return intro;
    }

    // A firefly of chapter 3: a flying Ch3_FireFly moving like a platform (Platform_Moving) to and fro.
    public static Ch3_FireFly FireFly(Vector3 from, Vector3 to)
    {
        GameObject go = Scenes.Inactive("FireFly", null);
        go.transform.position = from;
        Ch3_FireFly fly = Fill<Ch3_FireFly>(go, Kind.Flying);
        fly._Mover.b_MoveLikesPlatform = true;
        Platform_Moving moving = go.AddComponent<Platform_Moving>();
        moving.e_platformmovingtype = Platform_Moving.E_Platform_MovingType.e_Always;
        moving.b_UseAccelation = true;
        moving.f_MoveTime = 1f;
        moving.Tr_MoveToThisPos = new[] { Scenes.Inactive("FireFlyFrom", null).transform, Scenes.Inactive("FireFlyTo", null).transform };
        moving.Tr_MoveToThisPos[0].position = from;
        moving.Tr_MoveToThisPos[1].position = to;
        go.SetActive(true);
        return fly;
    }

    // An ogre's clip effects (OrgeEffect): its feet and hand points, the step particle, the dust animation.
    public static OrgeEffect Ogre(MonsterBase boss)
    {
        OrgeEffect ogre = boss.gameObject.AddComponent<OrgeEffect>();
        ogre.particlePos = new[] { Scenes.Inactive("Hand", boss.transform).transform, Scenes.Inactive("Foot", boss.transform).transform };
        ogre.particlePos[0].localPosition = new Vector3(1.5f, -0.3f, 0f);
        ogre.particlePos[1].localPosition = new Vector3(0.5f, -0.5f, 0f);
        ogre.bigStepParticle = Particle("BigStep");
        GameObject dust = Scenes.Inactive("Dust", null);
        ogre.anim_Particle_1 = dust.AddComponent<Animator>();
        ogre.particle_1_Layer = dust.AddComponent<SpriteRendererLayerChange>();
        ogre.particle_1_Layer.renderers = new[] { dust.AddComponent<SpriteRenderer>() };
        dust.SetActive(true);
        return ogre;
    }

    static BossNameController NameBanner(int bossNo, Transform parent)
    {
        GameObject go = Menus.UI("BossName", parent);
        go.SetActive(false);
        BossNameController banner = go.AddComponent<BossNameController>();
        banner.n_BossNo = bossNo;
        banner.txt = Menus.UI<TMPro.TextMeshProUGUI>("Name", go.transform);
        banner.img_NameBox_L = Menus.UI<UnityEngine.UI.Image>("NameBox_L", go.transform);
        banner.img_NameBox_M = Menus.UI<UnityEngine.UI.Image>("NameBox_M", go.transform);
        banner.img_NameBox_R = Menus.UI<UnityEngine.UI.Image>("NameBox_R", go.transform);
        banner.txt.fontSize = 40f;
        banner.f_MinMidLength = 300f;
        banner.FadeInSpeed = 2f;
        banner.FadeOutSpeed = 2f;
        go.SetActive(true);
        return banner;
    }

    // The screen effects of boss fights, once a scene: camera masks, heat wave and shock wave, the roar waves
    // (RoarManager with a RoarData per boss), the bosses' dead particles.
    static void BossEffects()
    {
        if (Object.FindObjectOfType<RoarManager>() != null) return;
        GameObject go = Scenes.Inactive("BossEffects", null);
        CameraEffectManager camera = go.AddComponent<CameraEffectManager>();
        camera.obj_TopMask = Scenes.Inactive("TopMask", go.transform);
        camera.obj_BotMask = Scenes.Inactive("BotMask", go.transform);
        camera.obj_TopMask.SetActive(false);
        camera.obj_BotMask.SetActive(false);
        go.AddComponent<CameraHeatWave>().obj_HeatWave = Scenes.Inactive("HeatWave", go.transform);
        go.GetComponent<CameraHeatWave>().obj_HeatWave.SetActive(false);
        go.AddComponent<ShockWaveEffect>().f_BaseWaveSpeed = 1f;
        RoarManager roar = go.AddComponent<RoarManager>();
        roar.roarDatas = new RoarData[3];
        for (int i = 0; i < roar.roarDatas.Length; i++)
        {
            roar.roarDatas[i] = ScriptableObject.CreateInstance<RoarData>();
            roar.roarDatas[i].offsetPos = new Vector3(0f, 1f, 0f);
            roar.roarDatas[i].duration = 1f;
            roar.roarDatas[i].eachDelay = 0.25f;
            roar.roarDatas[i].strength = 30f;
        }
        roar.roarEffects = new RoarEffect[4];
        for (int i = 0; i < roar.roarEffects.Length; i++)
        {
            roar.roarEffects[i] = Part<RoarEffect>("RoarEffect" + i, go, "Default");
            roar.roarEffects[i].gameObject.SetActive(false);
        }
        go.AddComponent<BossParticleManager>().bossDeadParticle = new[] { Particle("BossDead0"), Particle("BossDead1"), Particle("BossDead2") };
        go.SetActive(true);
    }

    // A bullet on a prefab or object: a gravity-free body with a trigger on the Attack layer.
    static BulletBase Bullet(GameObject go, float speed, float moveTime)
    {
        go.layer = LayerMask.NameToLayer("Attack");
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = 0f;
        CircleCollider2D col = go.AddComponent<CircleCollider2D>();
        col.isTrigger = true;
        col.radius = 0.2f;
        BulletBase bullet = go.AddComponent<BulletBase>();
        bullet.f_MoveSpeed = speed;
        bullet.f_MoveTime = moveTime;
        bullet.f_DestroyTime = 0.1f;
        bullet.b_isGoRight = true;
        return bullet;
    }

    // A weak spot of the monster away from its body: a hit there hurts the monster.
    public static MonsterDamagedArea WeakSpot(MonsterBase monster, Vector2 position)
    {
        MonsterDamagedArea area = Part<MonsterDamagedArea>("WeakSpot", monster.gameObject, "ObjMon_Hit");
        area.transform.localPosition = position;
        area.MyMonsterBase = monster;
        BoxCollider2D box = area.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(0.4f, 0.4f);
        return area;
    }

    // A child with a component, on a layer.
    static T Part<T>(string name, GameObject parent, string layer) where T : Component
    {
        GameObject go = Scenes.Inactive(name, parent.transform);
        go.layer = LayerMask.NameToLayer(layer);
        return go.AddComponent<T>();
    }

    static T Sensor<T>(string name, GameObject parent, Vector2 position, Vector2 size) where T : Component
    {
        T sensor = Part<T>(name, parent, "GroundChecker");
        sensor.transform.localPosition = position;
        BoxCollider2D box = sensor.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = size;
        return sensor;
    }

    static PlayerFinder Finder(string name, GameObject parent, Vector2 size)
    {
        PlayerFinder finder = Part<PlayerFinder>(name, parent, "PlayerFinder");
        BoxCollider2D box = finder.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = size;
        return finder;
    }

    // The monster's hit box in front of it, off until the attack's animation turns it on; a hit drains the player's MP.
    static GameObject AttackBox(string name, GameObject parent, MonsterBase monster)
    {
        MonsterAttackBase attack = Part<MonsterAttackBase>(name, parent, "Attack");
        attack.transform.localPosition = new Vector3(1f, 0f, 0f);
        BoxCollider2D box = attack.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(1.2f, 1f);
        attack.n_Damage = Damage;
        attack.b_UseKnockBackPower = true;
        attack.f_KnockBackPowerX = 2f;
        attack.f_KnockBackPowerY = 1f;
        attack.f_KnockBackTime = 0.2f;
        attack.b_UseCamShake = true;
        attack.onhitfuc = attack.gameObject.AddComponent<AttackOnHitFunc>();
        attack.b_UseOnHitFunc = true;
        attack.onhitfuc.monster = monster;
        attack.onhitfuc.b_UseMPReduce = true;
        attack.onhitfuc.n_MPReduceAmount = 5;
        attack.onhitfuc.MPReduceEff = Part<BoomAndTracking>("MPReduceEffect", attack.gameObject, "Default");
        attack.onhitfuc.MPReduceEff.gameObject.AddComponent<ParticleSystem>();
        attack.gameObject.SetActive(false);
        return attack.gameObject;
    }

    // The particle prefabs ParticleManager spawns: each a ParticleSystem with BoomAndTracking (the receiver of its
    // OnParticle), despawned after a while. The enemy hit spark plays its TempDamagedEffect; the mana dust flies to
    // the player and, cleared there, on to the mana bar.
    public static void Particles(ParticleManager manager)
    {
        foreach (FieldInfo f in typeof(ParticleManager).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(manager, Particle(f.Name));
        TempDamagedEffect spark = manager.enemyHitPart.AddComponent<TempDamagedEffect>();
        spark.anim = manager.enemyHitPart.AddComponent<Animator>();
        spark.str_ToPlay = "Hit";
        spark.trans_RandRot = manager.enemyHitPart.transform;
        spark.b_RandRotation = true;
        BoomAndTracking dust = manager.manaDirtParticle.GetComponent<BoomAndTracking>();
        dust.isTrackingToPlayer = true;
        dust.isCloseTargetDisapear = true;
        dust.fTargetCloseDistance = 0.5f;
        dust.isDirtMana = true;
        BoomAndTracking clear = manager.manaClearParticle.GetComponent<BoomAndTracking>();
        clear.isTrackingToManaBar = true;
        clear.isCloseTargetDisapear = true;
        clear.fTargetCloseDistance = 0.5f;
    }

    static GameObject Particle(string name)
    {
        GameObject go = EngineLoop.CreatePrefab(name);
        go.AddComponent<ParticleSystem>();
        BoomAndTracking tracking = go.AddComponent<BoomAndTracking>();
        tracking.isDestroy = true;
        tracking.delay = 0.1f;
        tracking.speed = 12f;
        return go;
    }

    static MonsterEffector.AnimData[] Anims(string name)
    {
        return new[] { new MonsterEffector.AnimData { str_AnimName = name, AnimColor = Color.white } };
    }
}

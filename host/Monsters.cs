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

    public static GameObject Prefab(string name, Kind kind)
    {
        GameObject go = EngineLoop.CreatePrefab(name);
        Fill<MonsterBase>(go, kind);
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

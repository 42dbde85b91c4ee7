using TMPro;
using UnityEngine;

// The objects that live in the title scene and are kept across scenes (the game's managers, its menus and
// the player), built the first time the title loads, as the title scene file holds them.
public static class Kept
{
    public static void Build()
    {
        GameObject root = Scenes.Inactive("Managers", null);
        Transform t = root.transform;
        Scenes.Make<BackButtonActionScript>("BackButtonActionScript", t);
        Scenes.Make<KeyMappingManager>("KeyMappingManager", t);
        Scenes.Make<KeyResource>("KeyResource", t);
        Scenes.Make<OptionManager>("OptionManager", t);
        FontManager fonts = Scenes.Make<FontManager>("FontManager", t);
        fonts.font_NormalSDF = Fonts("Normal");
        fonts.font_BoldSDF = Fonts("Bold");
        fonts.font_UIBoldSDF = Fonts("UIBold");
        fonts.font_UIExtraBoldSDF = Fonts("UIExtraBold");
        fonts.font_Arrow = Font("Arrow");
        BGM_Manager bgm = Scenes.Make<BGM_Manager>("BGM_Manager", t);
        bgm.bgmdata = new[]
        {
            new BGM_Manager.BGMData { str_SceneName = Scenes.MainMenu, str_FmodBGM_Loc = "event:/BGM/Title", str_FmodAMB_Loc = "" },
            new BGM_Manager.BGMData { str_SceneName = Scenes.FirstStage, str_FmodBGM_Loc = "event:/BGM/Ch1", str_FmodAMB_Loc = "event:/AMB/Ch1" },
        };
        Scenes.Make<ScreenResolutionManager>("ScreenResolutionManager", t);
        Scenes.Make<ItemSellerData>("ItemSellerData", t);
        Npcs.Serialized(Scenes.Make<MapSellerManager>("MapSellerManager", t), "MapPrice", new[] { 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200 });
        Scenes.Make<UserData_WorldMap>("UserData_WorldMap", t);
        Scenes.Make<QuestLineManager>("QuestLineManager", t);
        Scenes.Make<TutorialManager>("TutorialManager", t);
        Scenes.Make<NPCManager>("NPCManager", t);
        Scenes.Make<StringManager>("StringManager", t);
        Scenes.Make<Manager_NPCProgress>("Manager_NPCProgress", t);
        Scenes.Make<ObjectManager>("ObjectManager", t);
        Scenes.Make<SceneItemManager>("SceneItemManager", t);
        Scenes.Make<StopManager>("StopManager", t);
        CameraEffectManager effects = Scenes.Make<CameraEffectManager>("CameraEffectManager", t);
        effects.obj_TopMask.SetActive(false);
        effects.obj_BotMask.SetActive(false);
        Scenes.Make<TimeManager>("TimeManager", t);
        Scenes.Make<ParticleManager>("ParticleManager", t);
        Scenes.Make<ObjectPooler_DropItem>("ObjectPooler_DropItem", t);
        Scenes.Make<Dialog_EffectLibrary>("Dialog_EffectLibrary", t);
        Scenes.Make<BossMonsterCountManager>("BossMonsterCountManager", t);
        Scenes.Make<PlayerForceMove>("PlayerForceMove", t);
        Scenes.Make<TeleportMover>("TeleportMover", t);
        StatusUI status = Scenes.Make<StatusUI>("StatusUI", t);
        status.sprite_Weapon = Scenes.Blanks("Weapon", 8);
        status.spr_Potion = Scenes.Blanks("Potion", 4);
        Npcs.PopUps(Scenes.Make<PopUpUICanvas>("PopUpUICanvas", t));
        Scenes.Make<WorldMapUI>("WorldMapUI", t);
        UIMainMenu menu = Scenes.Make<UIMainMenu>("UIMainMenu", t);
        menu.mainMenuObj.SetActive(false);
        menu.ui_MenuKeyExplain = Menus.KeyExplain(menu.transform);
        Menus.SettingPage(menu.mainMenuObj.transform, menu.ui_MenuKeyExplain);
        Scenes.Make<StaticDataManager>("StaticDataManager", t);
        root.SetActive(true);
    }

    // The player: PlayerBase with its mover, attacker, status and effector on one body, the ground, wall and
    // foot sensors as children, the movement values of each form.
    public static void BuildPlayer()
    {
        GameObject go = Scenes.Inactive("Player", null);
        go.tag = "Player";
        go.layer = LayerMask.NameToLayer("Player_Physics");
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.constraints = RigidbodyConstraints2D.FreezeRotation;
        PlayerBase player = go.AddComponent<PlayerBase>();
        PlayerMover mover = go.AddComponent<PlayerMover>();
        PlayerAttacker attacker = go.AddComponent<PlayerAttacker>();
        PlayerStatus status = go.AddComponent<PlayerStatus>();
        PlayerEffector effector = go.AddComponent<PlayerEffector>();
        player._Mover = mover;
        player._Attacker = attacker;
        player._Status = status;
        player._Effector = effector;
        player._Animator = go.AddComponent<Animator>();
        mover._Rigidbody = body;
        mover.player = player;
        effector.player = player;
        mover.MainCollider_Box = Child<BoxCollider2D>("MainCollider_Box", go, "Player_Physics");
        mover.BotCollider_Box = Child<BoxCollider2D>("BotCollider_Box", go, "Player_Physics");
        mover.MainCollider_Cap = Child<CapsuleCollider2D>("MainCollider_Cap", go, "Player_Physics");
        mover.CliffCollider = Child<BoxCollider2D>("CliffCollider", go, "Player_Physics");
        mover.DamagedCollider = Child<CapsuleCollider2D>("DamagedCollider", go, "Player_Hit");
        player.NPCChecker = Child<PlayerNPCChecker>("NPCChecker", mover.DamagedCollider.gameObject, "Player_Operator");
        CoinCollecter collecter = Child<CoinCollecter>("CoinCollecter", go, "Player_Operator");
        collecter.player = player;
        collecter.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        status.Coin_CoinMagnet = Child<CoinCollecter>("CoinMagnet", go, "Player_Operator");
        status.Coin_CoinMagnet.player = player;
        status.Coin_CoinMagnet.b_isCoinMagnet = true;
        status.Coin_CoinMagnet.gameObject.AddComponent<CircleCollider2D>().radius = 4f;
        status.Coin_CoinMagnet.GetComponent<CircleCollider2D>().isTrigger = true;
        mover.playerstatus = new[] { Moves("Lilly"), Moves("Aide"), Moves("Lilly_Umbrella"), Moves("Lilly_Soul") };
        mover.playerColliders = new[] { Body("Lilly"), Body("Aide"), Body("Lilly_Umbrella"), Body("Lilly_Soul") };
        mover._GroundChecker = new GroundChecker[5];
        mover.Tr_GroundChecker = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            mover._GroundChecker[i] = Sensor<GroundChecker>("GroundChecker" + i, go);
            mover.Tr_GroundChecker[i] = mover._GroundChecker[i].transform;
        }
        mover._GroundChecker[0].b_isMainChecker = true;
        mover._WallChecker = new WallChecker[3];
        mover.Tr_WallChecker = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            mover._WallChecker[i] = Sensor<WallChecker>("WallChecker" + i, go);
            mover.Tr_WallChecker[i] = mover._WallChecker[i].transform;
        }
        mover._GroundRayCaster = new[] { Ray<GroundRayCastScript>("GroundRay0", go, 0f), Ray<GroundRayCastScript>("GroundRay1", go, 0f) };
        mover._FootRayCaster_Front = Ray<GroundRayCastScript>("FootRayFront", go, 0.3f);
        mover._FootRayCaster_Back = Ray<GroundRayCastScript>("FootRayBack", go, -0.3f);
        mover._FootRayCaster_DashLimit = Ray<GroundRayCastScript>("FootRayDashLimit", go, 0f);
        mover._FootRayCaster_Pre = Ray<GroundRayCastScript_Horizontal>("FootRayPre", go, 0.4f);
        mover._LandPosRayCaster = Ray<LandPosRayCastScript>("LandPosRay", go, 0f);
        mover.PlayerSprite = new[] { new GameObject("LillySprite"), new GameObject("AideSprite") };
        foreach (GameObject sprite in mover.PlayerSprite) sprite.transform.SetParent(go.transform, false);
        player._Renderer = new[] { mover.PlayerSprite[0].AddComponent<SpriteRenderer>(), mover.PlayerSprite[1].AddComponent<SpriteRenderer>() };
        player.RendererObj = mover.PlayerSprite[0];
        status.AideSprite = mover.PlayerSprite[1];
        effector.Effdata_BasicMove = Effects(go.transform, "Idle", "Move", "Jump", "Highest", "Fall", "Land", "Roll", "Dash", "WallHold", "WallFall", "WallJump", "DoubleJump", "HighLanding");
        effector.Effdata_AideOnly = Effects(go.transform, 23, "AideMove");
        effector.Effdata_Special = Effects(go.transform, 5, "Special");
        effector.str_SFX_Status = new SFX_Manager.SFXData[4];
        effector.str_SFX_HighLanding = new SFX_Manager.SFXData[4];
        attacker.WeaponData = Weapons();
        status.f_EvadeTime = 1f;
        status.n_PotionRestoreAmount = 50;
        foreach (MonoBehaviour mb in new MonoBehaviour[] { player, mover, attacker, status, effector }) Scenes.Wire(mb);
        player.gameObject.SetActive(true);
    }

    static T Child<T>(string name, GameObject parent, string layer) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.layer = LayerMask.NameToLayer(layer);
        T c = go.AddComponent<T>();
        Scenes.Wire(c);
        return c;
    }

    static T Sensor<T>(string name, GameObject parent) where T : Component
    {
        T sensor = Child<T>(name, parent, "GroundChecker");
        sensor.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        return sensor;
    }

    static T Ray<T>(string name, GameObject parent, float x) where T : Component
    {
        T ray = Child<T>(name, parent, "GroundChecker");
        ray.transform.localPosition = new Vector3(x, -0.9f, 0f);
        typeof(T).GetField("f_Length").SetValue(ray, 0.3f);
        typeof(T).GetField("layer").SetValue(ray, (LayerMask)LayerMask.GetMask("Platform", "Platform_PlayerPass", "Object"));
        return ray;
    }

    static PlayerMover.PlayerStatus Moves(string name)
    {
        return new PlayerMover.PlayerStatus
        {
            Name = name, f_MovingSpeed = 7f, f_CliffFallBlocktime = 0.1f,
            f_JumpUpSpeed = 16f, f_JumpUpDecreaseRate = 0.8f, f_JumpLeastPos = 1f,
            f_DoubleJumpUpSpeed = 14f, f_DoubleJumpUpDecreaseRate = 0.8f, f_DoubleJumpLeastPos = 1f,
            f_ChangeToFallSpeed = 2f, f_JumpDownStartSpeed = 2f, f_JumpDownDecreaseRate = 0.8f, f_MaxFallingSpeed = 18f,
            f_RollingCooltime = 0.5f, f_RollingSpeed = 12f, f_RollingSpeed_Start = 14f, f_RollingSpeed_Mid = 12f, f_RollingSpeed_End = 8f,
            f_RollingTime = 0.4f, f_RollingTime_Start = 0.1f, f_RollingTime_Mid = 0.2f, f_RollingReservedTime = 0.1f,
            f_DashCooltime = 0.5f, f_DashSpeed = 16f, f_DashTime = 0.25f, f_DashReservedTime = 0.1f,
            f_WallHoldFallingSpeed = 1f, f_MaxWallFallingSpeed = 4f, f_WallHoldTime = 0.3f, f_WallJumpMovingTime = 0.2f,
            f_WaterMovingSpeed = 5f, f_WaterJumpSpeed = 12f, f_WaterJumpUpDecreaseRate = 0.8f, f_CarryObjectSpeed = 3f,
        };
    }

    static PlayerMover.PlayerColliders Body(string name)
    {
        return new PlayerMover.PlayerColliders
        {
            Name = name,
            v_MainCol_BoxSize = new Vector2(0.8f, 1.8f), v_BotCol_BoxSize = new Vector2(0.6f, 0.2f), v_BotCol_BoxOffset = new Vector2(0f, -0.8f),
            v_MainCol_CapSize = new Vector2(0.8f, 1.8f), v_DamagedColSize = new Vector2(0.7f, 1.6f),
            v_GroundCheckerSize = new[] { new Vector2(0.6f, 0.1f), new Vector2(0.6f, 0.1f), new Vector2(0.6f, 0.1f), new Vector2(0.6f, 0.1f), new Vector2(0.6f, 0.1f) },
            v_GroundCheckerOffset = new[] { new Vector2(0f, -0.95f), new Vector2(0.3f, -0.95f), new Vector2(-0.3f, -0.95f), new Vector2(0f, -1.1f), new Vector2(0f, 0.95f) },
            v_FootRayCaster_FrontPos = new Vector2(0.3f, -0.8f), v_FootRayCaster_BackPos = new Vector2(-0.3f, -0.8f), v_FootRayCaster_PrePos = new Vector2(0.5f, -0.8f), f_FootRayCaster_PreLength = 0.3f,
            v_HeadCheckerSize = new[] { new Vector2(0.6f, 0.1f) }, v_HeadCheckerOffset = new[] { new Vector2(0f, 0.95f) },
            v_CliffColliderSize = new Vector2(0.8f, 1.8f),
            v_WallCheckerSize = new[] { new Vector2(0.1f, 1.4f), new Vector2(0.1f, 1.4f), new Vector2(0.1f, 1.4f) },
            v_WallCheckerOffset = new[] { new Vector2(0.45f, 0f), new Vector2(-0.45f, 0f), new Vector2(0.45f, 0.5f) },
            v_NPCCheckerSize = new Vector2(1f, 2f),
        };
    }

    // The eight weapons (e_WeaponType order), each a three-hit ground combo, a jump attack and a skill.
    static WeaponData[] Weapons()
    {
        WeaponData[] weapons = new WeaponData[8];
        for (int w = 0; w < weapons.Length; w++)
        {
            string name = ((e_WeaponType)w).ToString();
            WeaponData data = new WeaponData
            {
                n_MaxComboCount = 3, f_ComboAttackEndTime = 0.6f,
                LandAttack = new AttackType[3], LandAttackData = new WeaponData.LandAttackInfo[3],
                str_JumpAttackAnimName = name + "_JumpAttack", n_JumpAttackDamage = 10, n_JumpAttackRequireMana = 0,
                f_JumpAttackCoolTime = 0.3f, f_JumpAttackReservedTime = 0.1f, f_JumpAttackCancelableTime = 0.2f, f_JumpAttackEndTime = 0.4f,
                f_JumpMonsterKnockBackPowerX = 3f, f_JumpMonsterKnockBackPowerY = 2f,
                str_ActiveSkillAnimName = name + "_Skill", n_ActiveSkillDamage = 30, n_RequireMana = 30,
                f_ActiveSkillCoolTime = 1f, f_ActiveSkillReservedTime = 0.1f, f_ActiveSkillEndTime = 0.6f,
                f_ActiveSkillMonsterKnockBackPowerX = 5f, f_ActiveSkillMonsterKnockBackPowerY = 3f,
            };
            for (int i = 0; i < 3; i++)
                data.LandAttackData[i] = new WeaponData.LandAttackInfo
                {
                    str_AttackAnimName = name + "_Attack" + i, n_ComboAttackDamage = 10, f_AttackEndTime = 0.4f,
                    f_MonsterKnockBackPowerX = 3f, f_MonsterKnockBackPowerY = 1f, f_PlayerKnockBackPowerX = 1f, f_PlayerKnockBackTime = 0.1f,
                };
            weapons[w] = data;
        }
        return weapons;
    }

    // Each effect of the player: its animation per form and an effect object per form (off until played).
    static PlayerEffector.EffectData[] Effects(Transform player, params string[] names)
    {
        PlayerEffector.EffectData[] effects = new PlayerEffector.EffectData[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject[] objs = new GameObject[4];
            for (int f = 0; f < objs.Length; f++)
            {
                objs[f] = new GameObject(names[i] + "_Effect" + f);
                objs[f].transform.SetParent(player, false);
                objs[f].SetActive(false);
            }
            effects[i] = new PlayerEffector.EffectData { EffectName = names[i], str_animName = new string[4], sfxdata = new SFX_Manager.SFXData[4], Obj_Effect = objs };
        }
        return effects;
    }

    static PlayerEffector.EffectData[] Effects(Transform player, int count, string name)
    {
        string[] names = new string[count];
        for (int i = 0; i < count; i++) names[i] = name + i;
        return Effects(player, names);
    }

    static TMP_FontAsset[] Fonts(string kind)
    {
        return new[] { Font(kind + "_Kor"), Font(kind + "_Eng"), Font(kind + "_Jpn"), Font(kind + "_Chn") };
    }

    static TMP_FontAsset Font(string name)
    {
        TMP_FontAsset font = ScriptableObject.CreateInstance<TMP_FontAsset>();
        font.name = name;
        return font;
    }
}

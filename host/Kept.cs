/*
 * Builds in code the objects that the title scene keeps across scenes. Build makes the managers
 * under one root, with the HUD and the menus; BuildPlayer makes the player body with its
 * colliders, sensors, rays, hit box pool and per-form values. Both fill every field while their
 * root is off and switch the root on last. Per-form data keeps one order, Lilly, Aide,
 * Lilly_Umbrella, Lilly_Soul, in Moves, Body and Effects. Weapons and hit boxes share one
 * AttackType numbering: 3w, 3w+1 and 3w+2 for weapon w, then 24 to 27 for Aide's attacks and the
 * dash attack. Place copies one form's Body values onto the colliders and sensors.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The objects that live in the title scene and are kept across scenes (the game's managers, its menus and
// the player), built the first time the title loads, as the title scene file holds them.
public static class Kept
{
    public static void Build()
    {
        // The root is switched on only at the end of Build. Unity runs no Awake or OnEnable on a
        // component while its GameObject is inactive, so every field set below is in place before
        // any manager starts.
        GameObject root = Scenes.Inactive("Managers", null);
        Transform t = root.transform;
        Scenes.Make<BackButtonActionScript>("BackButtonActionScript", t);
        Scenes.Make<KeyMappingManager>("KeyMappingManager", t);
        KeyResource keys = Scenes.Make<KeyResource>("KeyResource", t);
        // GetFields() with no flags returns the public fields. Each one whose type is exactly
        // Sprite gets the sprite Scenes.Blank makes from the field's own name. Fields of any other
        // type, Sprite arrays included, are left alone.
        foreach (System.Reflection.FieldInfo f in typeof(KeyResource).GetFields())
            if (f.FieldType == typeof(Sprite)) f.SetValue(keys, Scenes.Blank(f.Name));
        Scenes.Make<OptionManager>("OptionManager", t);
        FontManager fonts = Scenes.Make<FontManager>("FontManager", t);
        // Each style gets four font assets, in the order Kor, Eng, Jpn, Chn, which is the same
        // language order the options banner uses. The Arrow font is a single asset, not a
        // per-language array.
        fonts.font_NormalSDF = Fonts("Normal");
        fonts.font_BoldSDF = Fonts("Bold");
        fonts.font_UIBoldSDF = Fonts("UIBold");
        fonts.font_UIExtraBoldSDF = Fonts("UIExtraBold");
        fonts.font_Arrow = Font("Arrow");
        BGM_Manager bgm = Scenes.Make<BGM_Manager>("BGM_Manager", t);
        // There is one entry per scene name, so only the title and the first stage have music. The
        // title's ambience path is the empty string.
        bgm.bgmdata = new[]
        {
            new BGM_Manager.BGMData { str_SceneName = Scenes.MainMenu, str_FmodBGM_Loc = "event:/BGM/Title", str_FmodAMB_Loc = "" },
            new BGM_Manager.BGMData { str_SceneName = Scenes.FirstStage, str_FmodBGM_Loc = "event:/BGM/Ch1", str_FmodAMB_Loc = "event:/AMB/Ch1" },
        };
        Scenes.Make<ScreenResolutionManager>("ScreenResolutionManager", t);
        Scenes.Make<ItemSellerData>("ItemSellerData", t);
        // MapSellerManager is handed the name MapPrice and ten prices that rise by 100, from 300
        // up to 1200.
        Npcs.Serialized(Scenes.Make<MapSellerManager>("MapSellerManager", t), "MapPrice", new[] { 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200 });
        Scenes.Make<UserData_WorldMap>("UserData_WorldMap", t);
        Scenes.Make<QuestLineManager>("QuestLineManager", t);
        Scenes.Make<TutorialManager>("TutorialManager", t);
        Scenes.Make<NPCManager>("NPCManager", t);
        Scenes.Make<StringManager>("StringManager", t);
        Scenes.Make<Manager_NPCProgress>("Manager_NPCProgress", t);
        Scenes.Make<ObjectManager>("ObjectManager", t);
        Scenes.Make<StopManager>("StopManager", t);
        CameraEffectManager effects = Scenes.Make<CameraEffectManager>("CameraEffectManager", t);
        // The camera's top and bottom masks start hidden. These objects must already be set on the
        // component when Make returns, because they are not created here.
        effects.obj_TopMask.SetActive(false);
        effects.obj_BotMask.SetActive(false);
        Scenes.Make<TimeManager>("TimeManager", t);
        Monsters.Particles(Scenes.Make<ParticleManager>("ParticleManager", t));
        World.DropPool(Scenes.Make<ObjectPooler_DropItem>("ObjectPooler_DropItem", t));
        Scenes.Make<Dialog_EffectLibrary>("Dialog_EffectLibrary", t);
        // The boss count list gets three slots, each left at its default value.
        Scenes.Make<BossMonsterCountManager>("BossMonsterCountManager", t).bosscountmgr = new BossCountMgr[3];
        Scenes.Make<PlayerForceMove>("PlayerForceMove", t);
        Scenes.Make<TeleportMover>("TeleportMover", t);
        // The HUD is built as a child of the managers root, so it stays off until the root is
        // switched on.
        BuildStatusUI(t);
        Npcs.PopUps(Scenes.Make<PopUpUICanvas>("PopUpUICanvas", t));
        WorldMapUI worldMap = Scenes.Make<WorldMapUI>("WorldMapUI", t);
        World.WorldMap(worldMap);
        Menus.WarpMapTexts(worldMap.worldMapObj.transform);
        // The order of these steps matters. ui_MenuKeyExplain must be set before InGameMenu.Build,
        // because Build passes it on to the options and controls pages. Build in turn sets
        // menu.ui_Ingame before MenuPages.Pages runs.
        UIMainMenu menu = Scenes.Make<UIMainMenu>("UIMainMenu", t);
        menu.mainMenuObj.SetActive(false);
        menu.ui_MenuKeyExplain = Menus.KeyExplain(menu.transform);
        InGameMenu.Build(menu);
        MenuPages.Pages(menu);
        StaticDataManager data = Scenes.Make<StaticDataManager>("StaticDataManager", t);
        // Two hundred event slots are made, and all of them start at zero.
        data.n_EventObjectActive = new int[200];
        data.Immotal = false;
        // The Awake and OnEnable calls of every manager above run from this step on.
        root.SetActive(true);
    }

    // The HUD (StatusUI): HP and MP bars (left, middle and right frame, back and fill, text), bonus hearts, the
    // potion, weapon and coin boxes, each part an Image on its own object, all under HUD.
    static void BuildStatusUI(Transform parent)
    {
        // The HUD parts hang under StatusUI/HUD. The Damaged image is the exception: it sits on
        // StatusUI itself, beside HUD.
        GameObject go = Menus.UI("StatusUI", parent);
        StatusUI status = go.AddComponent<StatusUI>();
        status.HUD = Menus.UI("HUD", go.transform);
        Transform hud = status.HUD.transform;
        status.HP = Menus.UI("HP", hud);
        status.img_HP_Frame_L = Menus.UI<Image>("HP_Frame_L", status.HP.transform);
        status.img_HP_Frame_M = Menus.UI<Image>("HP_Frame_M", status.HP.transform);
        status.img_HP_Frame_R = Menus.UI<Image>("HP_Frame_R", status.HP.transform);
        status.img_HP_Fill_Back = Menus.UI<Image>("HP_Fill_Back", status.HP.transform);
        status.img_HP_Fill_HP = Menus.UI<Image>("HP_Fill_HP", status.HP.transform);
        // StatusUI holds each HP part three ways: as the Image, as its GameObject and, for the
        // sized parts, as its RectTransform. All three fields name one object.
        status.HP_Frame_L = status.img_HP_Frame_L.gameObject;
        status.HP_Frame_M = status.img_HP_Frame_M.gameObject;
        status.HP_Frame_R = status.img_HP_Frame_R.gameObject;
        status.HP_Fill_Back = status.img_HP_Fill_Back.gameObject;
        status.HP_Fill_HP = status.img_HP_Fill_HP.gameObject;
        status.rect_HP_Frame_M = status.img_HP_Frame_M.rectTransform;
        status.rect_HP_Fill_Back = status.img_HP_Fill_Back.rectTransform;
        status.rect_HP_Fill_HP = status.img_HP_Fill_HP.rectTransform;
        // The HP slider is not a separate control. It is the fill Image itself.
        status.Slider_HP = status.img_HP_Fill_HP;
        status.txt_Hp = Menus.UI<TextMeshProUGUI>("txt_Hp", status.HP.transform);
        status.BonusHPBox = Menus.UI("BonusHPBox", status.HP.transform);
        // There are three bonus hearts, one Image each, inside BonusHPBox.
        status.Img_BonusHp = new[] { Menus.UI<Image>("BonusHp0", status.BonusHPBox.transform), Menus.UI<Image>("BonusHp1", status.BonusHPBox.transform), Menus.UI<Image>("BonusHp2", status.BonusHPBox.transform) };
        status.HP_Frame_Offset = new Vector2(2f, 0f);
        status.MP = Menus.UI("MP", hud);
        status.img_MP_Frame_L = Menus.UI<Image>("MP_Frame_L", status.MP.transform);
        status.img_MP_Frame_M = Menus.UI<Image>("MP_Frame_M", status.MP.transform);
        status.img_MP_Frame_R = Menus.UI<Image>("MP_Frame_R", status.MP.transform);
        status.img_MP_Fill_Back = Menus.UI<Image>("MP_Fill_Back", status.MP.transform);
        // MP has a second fill, Pre, beside the main one. Slider_PreMP points to it, just as
        // Slider_MP points to the main fill.
        status.img_MP_Fill_Pre = Menus.UI<Image>("MP_Fill_Pre", status.MP.transform);
        status.img_MP_Fill_MP = Menus.UI<Image>("MP_Fill_MP", status.MP.transform);
        status.MP_Frame_L = status.img_MP_Frame_L.gameObject;
        status.MP_Frame_M = status.img_MP_Frame_M.gameObject;
        status.MP_Frame_R = status.img_MP_Frame_R.gameObject;
        status.MP_Fill_Back = status.img_MP_Fill_Back.gameObject;
        status.MP_Fill_Pre = status.img_MP_Fill_Pre.gameObject;
        status.MP_Fill_MP = status.img_MP_Fill_MP.gameObject;
        status.rect_MP_Frame_M = status.img_MP_Frame_M.rectTransform;
        status.rect_MP_Fill_Back = status.img_MP_Fill_Back.rectTransform;
        status.rect_MP_Fill_Pre = status.img_MP_Fill_Pre.rectTransform;
        status.rect_MP_Fill_MP = status.img_MP_Fill_MP.rectTransform;
        status.Slider_MP = status.img_MP_Fill_MP;
        status.Slider_PreMP = status.img_MP_Fill_Pre;
        status.txt_Mp = Menus.UI<TextMeshProUGUI>("txt_Mp", status.MP.transform);
        status.MP_Frame_Offset = new Vector2(2f, 0f);
        // ManaBarPosition is added to the main MP fill's object only.
        status.MP_Fill_MP.AddComponent<ManaBarPosition>();
        status.Potion = Menus.UI("Potion", hud);
        status.img_Potion = Menus.UI<Image>("img_Potion", status.Potion.transform);
        status.txt_Potion = Menus.UI<TextMeshProUGUI>("txt_Potion", status.Potion.transform);
        // There are four potion sprites. The weapon list holds eight sprites, one per weapon in
        // the eight-weapon list that Weapons builds.
        status.spr_Potion = Scenes.Blanks("Potion", 4);
        status.Weapon = Menus.UI("Weapon", hud);
        status.img_Weapon = Menus.UI<Image>("img_Weapon", status.Weapon.transform);
        status.txt_Weapon = Menus.UI<TextMeshProUGUI>("txt_Weapon", status.Weapon.transform);
        status.sprite_Weapon = Scenes.Blanks("Weapon", 8);
        status.Coin = Menus.UI("Coin", hud);
        status.img_Coin = Menus.UI<Image>("img_Coin", status.Coin.transform);
        status.txt_Coin = Menus.UI<TextMeshProUGUI>("txt_Coin", status.Coin.transform);
        // Damaged is a one-element array, and its image is not inside HUD.
        status.Damaged = new[] { Menus.UI<Image>("Damaged", go.transform) };
        status.f_UpperTime = 0.1f;
        status.f_DelayTime = 0.1f;
        status.f_DownerTime = 0.2f;
        status.f_MaxAlpha = 0.5f;
        status.f_AlphaChangeSpeed = 5f;
    }

    // The player, as its prefab holds it: PlayerBase with its mover, attacker, status and effector on one body
    // whose pivot is at the feet (the colliders stand on it), the ground, wall and foot sensors as children placed
    // for Lilly (PlayerMover.SetPlayerCol places them for each form), the attack hit box pool, the values of each form.
    public static void BuildPlayer()
    {
        // As in Build, the body stays inactive until the last step, so the player components'
        // Awake and OnEnable calls see every field set here.
        GameObject go = Scenes.Inactive("Player", null);
        go.tag = "Player";
        go.layer = LayerMask.NameToLayer("Player_Physics");
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        // Freezing rotation keeps the body upright, so collisions only move it.
        body.constraints = RigidbodyConstraints2D.FreezeRotation;
        PlayerBase player = go.AddComponent<PlayerBase>();
        PlayerMover mover = go.AddComponent<PlayerMover>();
        PlayerAttacker attacker = go.AddComponent<PlayerAttacker>();
        PlayerStatus status = go.AddComponent<PlayerStatus>();
        PlayerEffector effector = go.AddComponent<PlayerEffector>();
        go.AddComponent<PlayerMaskController>();
        // Each part gets the references it needs: PlayerBase points to every part, and the mover
        // and effector point back to PlayerBase. All of them share one Animator.
        player._Mover = mover;
        player._Attacker = attacker;
        player._Status = status;
        player._Effector = effector;
        player._Animator = go.AddComponent<Animator>();
        player.stopAnim = new[] { player._Animator };
        effector._Anim = player._Animator;
        mover._Rigidbody = body;
        mover.player = player;
        effector.player = player;
        // Every collider sits on its own child with worldPositionStays false, so it starts at the
        // feet pivot. The hit capsule is on Player_Hit, and the rest are on Player_Physics.
        mover.MainCollider_Box = Child<BoxCollider2D>("MainCollider_Box", go, "Player_Physics");
        mover.BotCollider_Box = Child<BoxCollider2D>("BotCollider_Box", go, "Player_Physics");
        mover.MainCollider_Cap = Child<CapsuleCollider2D>("MainCollider_Cap", go, "Player_Physics");
        mover.CliffCollider = Child<BoxCollider2D>("CliffCollider", go, "Player_Physics");
        mover.DamagedCollider = Child<CapsuleCollider2D>("DamagedCollider", go, "Player_Hit");
        // Of the four physics colliders, the capsule and the bottom box start on. The main box and
        // the cliff collider start off.
        mover.MainCollider_Box.gameObject.SetActive(false);
        mover.CliffCollider.gameObject.SetActive(false);
        // The NPC checker is a child of the hit capsule's object, not of the body. Its trigger box
        // is sized later by Place.
        player.NPCChecker = Child<PlayerNPCChecker>("NPCChecker", mover.DamagedCollider.gameObject, "Player_Operator");
        BoxCollider2D npcArea = player.NPCChecker.gameObject.AddComponent<BoxCollider2D>();
        npcArea.isTrigger = true;
        CoinCollecter collecter = Child<CoinCollecter>("CoinCollecter", go, "Player_Operator");
        collecter.player = player;
        BoxCollider2D coinArea = collecter.gameObject.AddComponent<BoxCollider2D>();
        coinArea.isTrigger = true;
        // The collecter's box is fixed and does not follow the form. It is 0.7 by 1.7 with its
        // centre raised 0.85, so it spans Lilly's body from the feet to the head.
        coinArea.size = new Vector2(0.7f, 1.7f);
        coinArea.offset = new Vector2(0f, 0.85f);
        status.Coin_CoinMagnet = Child<CoinCollecter>("CoinMagnet", go, "Player_Operator");
        status.Coin_CoinMagnet.player = player;
        status.Coin_CoinMagnet.b_isCoinMagnet = true;
        // The magnet's trigger is a circle of radius 4 around the pivot. GetComponent on the next
        // step returns the circle that was just added.
        status.Coin_CoinMagnet.gameObject.AddComponent<CircleCollider2D>().radius = 4f;
        status.Coin_CoinMagnet.GetComponent<CircleCollider2D>().isTrigger = true;
        // The four forms are listed in form order. Moves derives the rest from speed and jump. For
        // Aide, with speed 5 and jump 14, that gives double jump 12, water speed 4 and water jump
        // 10.
        mover.playerstatus = new[] { Moves("Lilly", 7f, 16f), Moves("Aide", 5f, 14f), Moves("Lilly_Umbrella", 7f, 16f), Moves("Lilly_Soul", 7f, 16f) };
        // Only the umbrella form overrides these values. Its fall cap is 3 against the others' 18,
        // and its jump-down rate is 0.1 against 0.8.
        mover.playerstatus[2].f_JumpDownDecreaseRate = 0.1f;
        mover.playerstatus[2].f_MaxFallingSpeed = 3f;
        // Aide is 1.2 wide and 1.2 tall. The three Lilly forms share Lilly's 0.7 by 1.7 body.
        mover.playerColliders = new[] { Body("Lilly", 0.7f, 1.7f), Body("Aide", 1.2f, 1.2f), Body("Lilly_Umbrella", 0.7f, 1.7f), Body("Lilly_Soul", 0.7f, 1.7f) };
        mover._GroundChecker = new GroundChecker[5];
        mover.Tr_GroundChecker = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            // Five ground sensors are made, one for each entry in Body's ground arrays; Place
            // indexes those arrays by the mover's own array length.
            mover._GroundChecker[i] = Sensor<GroundChecker>("GroundChecker" + i, go, "GroundChecker");
            mover.Tr_GroundChecker[i] = mover._GroundChecker[i].transform;
        }
        // Sensor 0 is the main checker. It is the one Body puts at (0, 0), directly under the
        // pivot.
        mover._GroundChecker[0].b_isMainChecker = true;
        mover._GroundChecker[0].tag = "MainGroundChecker";
        mover._WallChecker = new WallChecker[3];
        mover.Tr_WallChecker = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // The three wall sensors match Body's three wall entries, in order: front, back, and
            // front high.
            mover._WallChecker[i] = Sensor<WallChecker>("WallChecker" + i, go, "Player_Operator");
            mover.Tr_WallChecker[i] = mover._WallChecker[i].transform;
        }
        // Every ray is a child on the GroundChecker layer and is cast against Platform,
        // Platform_PlayerPass and Object. Place later moves the ground and foot rays, but it does
        // not move the dash-limit and landing rays, which keep the 0.1 lift set here.
        mover._GroundRayCaster = new[] { Ray<GroundRayCastScript>("GroundRay0", go, 0.3f), Ray<GroundRayCastScript>("GroundRay1", go, 0.3f) };
        mover._FootRayCaster_Front = Ray<GroundRayCastScript>("FootRayFront", go, 0.3f);
        mover._FootRayCaster_Back = Ray<GroundRayCastScript>("FootRayBack", go, 0.3f);
        mover._FootRayCaster_DashLimit = Ray<GroundRayCastScript>("FootRayDashLimit", go, 1f);
        mover._FootRayCaster_DashLimit.transform.localPosition = new Vector3(0f, 0.1f, 0f);
        // The front pre-ray is first given length 0.3, but Place then sets it to the form's
        // f_FootRayCaster_PreLength, which is 0.4 for every body.
        mover._FootRayCaster_Pre = Ray<GroundRayCastScript_Horizontal>("FootRayPre", go, 0.3f);
        mover._FootRayCaster_Pre.n_LRType = 1;
        mover._LandPosRayCaster = Ray<LandPosRayCastScript>("LandPosRay", go, 10f);
        mover._LandPosRayCaster.transform.localPosition = new Vector3(0f, 0.1f, 0f);
        // This step must run after all the sensors and rays, and after the NPC checker's box,
        // exist, because Place writes to each of them. Lilly's body is the starting shape.
        Place(mover, mover.playerColliders[0]);
        // Lilly's and Aide's sprites sit on two child objects, and Aide's starts hidden. _Renderer
        // keeps that order, and RendererObj is Lilly's object.
        mover.PlayerSprite = new[] { new GameObject("LillySprite"), new GameObject("AideSprite") };
        foreach (GameObject sprite in mover.PlayerSprite) sprite.transform.SetParent(go.transform, false);
        mover.PlayerSprite[1].SetActive(false);
        player._Renderer = new[] { mover.PlayerSprite[0].AddComponent<SpriteRenderer>(), mover.PlayerSprite[1].AddComponent<SpriteRenderer>() };
        player.RendererObj = mover.PlayerSprite[0];
        effector.playerRend = player._Renderer[0];
        effector.aideRend = player._Renderer[1];
        // AideOnHead is a third sprite object. It stays active and is held by the status
        // component.
        status.AideSprite = new GameObject("AideOnHead");
        status.AideSprite.transform.SetParent(go.transform, false);
        status.AideSprite.AddComponent<SpriteRenderer>();
        mover.b_isFacingRight = true;
        mover.f_ChangePlayerTime = 0.3f;
        mover.f_ChangePlayerCooltime = 0.5f;
        mover.b_CanStopMoving = true;
        mover.f_StopMoveLength = 3f;
        mover.f_JumpReservedTime = 0.1f;
        // Each of the double jump, dash and wall hold can be used once before it resets.
        mover.n_DoubleJumpLimit = 1;
        mover.n_DashLimit = 1;
        mover.n_WallHoldLimit = 1;
        mover.f_DownJumpResetTime = 0.3f;
        mover.f_FallPassBlockTime = 0.1f;
        mover.f_HighLandingLength = 6f;
        mover.f_HighLandingDelayTime = 0.5f;
        mover.f_CliffFallJumpTime = 0.15f;
        mover.f_TurningTime = 0.1f;
        mover.f_PastFallPosTime = 0.5f;
        mover.f_FallJamFixTime = 0.2f;
        mover.f_KnockBack_Damaged_Power_X = 600f;
        mover.f_KnockBack_Damaged_Power_Y = 600f;
        mover.f_KnockBack_Damaged_ForceTime = 0.3f;
        mover.f_KnockBack_Damaged_EndTime = 0.5f;
        mover.f_SuperJumpCooltime = 1f;
        mover.f_SuperJumpChargetime = 0.5f;
        mover.f_SuperJumpSpeed = 20f;
        mover.f_SuperJumpTime = 0.3f;
        mover.f_WallSuperDashCooltime = 1f;
        mover.f_WallSuperDashChargetime = 0.5f;
        mover.f_WallSuperDashSpeed = 20f;
        mover.f_WallSuperDashTime = 0.3f;
        mover.f_LookUpRequireTime = 0.5f;
        mover.f_LookUpAmount = 3f;
        mover.f_LookDownRequireTime = 0.5f;
        mover.f_LookDownAmount = 3f;
        mover.b_UseKeyHold_UmbrellaGlide = true;
        attacker.WeaponData = Weapons();
        attacker.b_AttackMoveCliffBlock = true;
        attacker.f_RageStateLessThan = 0.3f;
        // These AttackTypes come after the 24 weapon types (8 weapons times 3), as 24 to 27. They
        // match HitBoxPool's entries 24 to 27: Aide's charge, down and super attacks, then the
        // dash attack.
        attacker.aide_Skill_Land = (AttackType)(3 * 8);
        attacker.aide_Skill_Down = (AttackType)(3 * 8 + 1);
        attacker.aide_Skill_Super = (AttackType)(3 * 8 + 2);
        attacker.DashAttack = (AttackType)(3 * 8 + 3);
        attacker.n_DashAttackDamage = 10;
        attacker.n_DashAttackMonsterKnockBackPowerX = 3;
        attacker.n_DashAttackMonsterKnockBackPowerY = 2;
        attacker.f_ChargeAttackChargetime = 1f;
        attacker.f_SpeChargeAttackChargeTimeReduce = 0.3f;
        attacker.f_ChargeAttackTime = 0.4f;
        attacker.f_ChargeAttackEndDelay = 0.3f;
        attacker.f_ChargeAttackMoveSpeed = 2f;
        // The attack points are children of the body, placed in local units from the feet pivot.
        // For example, the ground attack point is 0.3 ahead and 0.85 up, at half of Lilly's
        // height.
        attacker.Tr_AttackPos = Point("AttackPos", go, 0.3f, 0.85f);
        attacker.Tr_SuperDashPos = Point("SuperDashPos", go, 0f, 1.2f);
        attacker.Tr_DownAttackPos = Point("DownAttackPos", go, 0f, 0f);
        attacker.Tr_DashAttackPos = Point("DashAttackPos", go, 0.5f, 0.3f);
        HitBoxPool(go.transform);
        status.f_EvadeTime = 1f;
        status.f_SpeEvadeAdditionalTimer = 0.5f;
        status.f_Evade_AlphaTime = 0.1f;
        status.n_PotionRestoreAmount = 30;
        status.f_CurMPAddDelay = 1f;
        status.n_CurMPAddSpeed = 1f;
        status.n_CurMPAddAmount = 1;
        status.n_SpeMonDamageDown = 1;
        status.n_SpeObjDamageDown = 1;
        status.n_SpeAdditionalPotion = 1;
        status.n_SpeAdditionalPotion2 = 1;
        status.n_SpeAdditionalObjMP = 1;
        status.n_SpeAdditionalMonMP = 1;
        status.n_SpeAdditionalDamagedMP = 1;
        // Each name becomes one effect with four inactive objects and four animation names, one
        // per form. For example, "Jump" gives Jump_Effect0 to Jump_Effect3 and Jump_Lilly,
        // Jump_Aide, Jump_Umbrella and Jump_Soul.
        effector.Effdata_BasicMove = Effects(go.transform, "Idle", "Move", "Jump", "Highest", "Fall", "HighLanding", "Rolling", "Dash", "WallHold", "WallFall", "DoubleJump", "DownJump", "Land");
        effector.Effdata_AideOnly = Effects(go.transform, "WaterIdle", "PoisonWater", "Push", "Pull", "CarryIdle", "ChargeIdle", "ChargedIdle",
            "ChargeAttack", "ChargeAttackLoop", "ChargeAttackEnd", "ChargeMove", "ChargedMove", "ChargeDownAttack", "ChargeDownAttackLoop",
            "ChargeDownAttackEnd", "SuperJumpCharge", "SuperJumpCharged", "SuperJump", "WallSuperDashCharge", "WallSuperDashCharged",
            "WallSuperDash", "WaterLand", "WaterJump");
        effector.Effdata_Special = Effects(go.transform, "Pray", "PrayLoop", "Damaged", "Dead", "Change");
        effector.str_SFX_Status = new SFX_Manager.SFXData[4];
        string[] statusSounds = { "Coin", "Potion", "Status", "Tribute" };
        // The path is written into each array element in place. This needs SFXData to be a struct,
        // because a new array of a class type would hold only nulls.
        for (int i = 0; i < statusSounds.Length; i++) effector.str_SFX_Status[i].str_FmodSFX_Loc = "event:/SFX/Player/" + statusSounds[i];
        // The landing sounds, footsteps and water steps each get four empty slots, and nothing is
        // filled here.
        effector.str_SFX_HighLanding = new SFX_Manager.SFXData[4];
        effector.SFX_FootStepAudioLoc = new string[4];
        effector.SFX_WaterMoveAudioLoc = new string[4];
        effector.TwinkleColor = new Color(1f, 1f, 1f, 0.3f);
        effector.f_TwinkleTime = 0.2f;
        effector.f_ChangeSpeed = 2f;
        effector.BackLight = Point("BackLight", go, 0f, 1f).gameObject;
        // BackLight is an empty point one unit up, scaled 4 by 3.
        effector.BackLight.transform.localScale = new Vector3(4f, 3f, 1f);
        // The foot particle points sit 0.2 to each side of the pivot, at ground level.
        effector.particlePos = new[] { Point("FootFront", go, 0.2f, 0f), Point("FootBack", go, -0.2f, 0f) };
        effector.botPos = Point("BotPos", go, 0f, 0f);
        effector.jumpTrail = new GameObject("JumpTrail");
        effector.jumpTrail.transform.SetParent(go.transform, false);
        effector.jumpTrailOnOff = effector.jumpTrail.AddComponent<AutoOnOff>();
        // The jump trail's AutoOnOff is added first, and only then is the trail switched off.
        effector.jumpTrail.SetActive(false);
        GameObject potion = new GameObject("PotionParticle");
        potion.transform.SetParent(go.transform, false);
        // The potion particle object carries a ParticleSystem together with the BoomAndTracking
        // component that the effector holds. isTrackingToPlayer is set to true.
        potion.AddComponent<ParticleSystem>();
        effector.potionParticle = potion.AddComponent<BoomAndTracking>();
        effector.potionParticle.isTrackingToPlayer = true;
        GameObject wallMask = new GameObject("WallMaskEffector");
        wallMask.transform.SetParent(go.transform, false);
        effector.wallMaskEffector = wallMask.AddComponent<WallMaskEffector>();
        mover.FootPos = Point("FootPos", go, 0f, 0.1f);
        // HeadPos is at 1.7, which is Lilly's height. Place does not move it for other forms.
        mover.HeadPos = Point("HeadPos", go, 0f, 1.7f);
        foreach (MonoBehaviour mb in new MonoBehaviour[] { player, mover, attacker, status, effector }) Scenes.Wire(mb);
        // What the mover and attacker hold while playing (a carried object, a jump attack's hit box) starts empty.
        foreach (GameObject state in new[] { mover.CurrentCarryObject, mover.tmpGameObjToCarryObjsOriginalParent, attacker.JumpAttackObj }) Object.DestroyImmediate(state);
        // DestroyImmediate leaves a destroyed Unity object that only compares equal to null
        // through Unity's == operator. Assigning null makes each field a true null reference.
        mover.CurrentCarryObject = null;
        mover.tmpGameObjToCarryObjsOriginalParent = null;
        attacker.JumpAttackObj = null;
        // None of these three objects is created in this method, and they are only read after the
        // Wire calls above. They start switched off.
        mover.go_UmbrellaBlocker.SetActive(false);
        mover.obj_WaterMoveLeg.SetActive(false);
        effector.ChangePlayerEff.SetActive(false);
        // The player's components come alive from this step on.
        player.gameObject.SetActive(true);
    }

    static T Child<T>(string name, GameObject parent, string layer) where T : Component
    {
        GameObject go = new GameObject(name);
        // Because worldPositionStays is false, the child lands at its parent's origin with no
        // offset.
        go.transform.SetParent(parent.transform, false);
        // The layer is looked up by name, so each name used must exist in the project's layers.
        go.layer = LayerMask.NameToLayer(layer);
        return go.AddComponent<T>();
    }

    static Transform Point(string name, GameObject parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go.transform;
    }

    // A sensor is a unit trigger box: its transform's scale is its size (SetPlayerCol sets it per form). Ground
    // checkers are on their own layer, which the platforms look for (Platform_Base).
    static T Sensor<T>(string name, GameObject parent, string layer) where T : Component
    {
        T sensor = Child<T>(name, parent, layer);
        // The box keeps its default size, so the transform scale that Place writes is what sets
        // the sensor's size.
        sensor.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        return sensor;
    }

    static T Ray<T>(string name, GameObject parent, float length) where T : Component
    {
        // Rays always use the GroundChecker layer, whatever type they are.
        T ray = Child<T>(name, parent, "GroundChecker");
        // Both fields are found by name through reflection. This lets the step serve
        // GroundRayCastScript, GroundRayCastScript_Horizontal and LandPosRayCastScript alike, but
        // any T without public f_Length and layer fields makes GetField return null and the call
        // fail.
        typeof(T).GetField("f_Length").SetValue(ray, length);
        typeof(T).GetField("layer").SetValue(ray, (LayerMask)LayerMask.GetMask("Platform", "Platform_PlayerPass", "Object"));
        return ray;
    }

    // The colliders and sensors as the prefab holds them for one form (what PlayerMover.SetPlayerCol sets).
    static void Place(PlayerMover mover, PlayerMover.PlayerColliders c)
    {
        mover.MainCollider_Box.size = c.v_MainCol_BoxSize;
        mover.MainCollider_Box.offset = c.v_MainCol_BoxOffset;
        mover.BotCollider_Box.size = c.v_BotCol_BoxSize;
        mover.BotCollider_Box.offset = c.v_BotCol_BoxOffset;
        mover.MainCollider_Cap.size = c.v_MainCol_CapSize;
        mover.MainCollider_Cap.offset = c.v_MainCol_CapOffset;
        mover.DamagedCollider.size = c.v_DamagedColSize;
        mover.DamagedCollider.offset = c.v_DamagedColOffset;
        mover.CliffCollider.size = c.v_CliffColliderSize;
        mover.CliffCollider.offset = c.v_CliffColliderOffset;
        // Both loops run to the mover's array lengths, 5 and 3, so c must hold at least that many
        // ground and wall entries. Body gives exactly that many.
        for (int i = 0; i < mover.Tr_GroundChecker.Length; i++)
        {
            mover.Tr_GroundChecker[i].localScale = c.v_GroundCheckerSize[i];
            mover.Tr_GroundChecker[i].localPosition = c.v_GroundCheckerOffset[i];
        }
        for (int i = 0; i < mover._GroundRayCaster.Length; i++)
            mover._GroundRayCaster[i].transform.localPosition = new Vector2(c.v_GroundCheckerOffset[i].x - 0.2f, c.v_GroundCheckerOffset[i].y);
        mover._FootRayCaster_Front.transform.localPosition = c.v_FootRayCaster_FrontPos;
        mover._FootRayCaster_Back.transform.localPosition = c.v_FootRayCaster_BackPos;
        mover._FootRayCaster_Pre.transform.localPosition = c.v_FootRayCaster_PrePos;
        mover._FootRayCaster_Pre.f_Length = c.f_FootRayCaster_PreLength;
        for (int i = 0; i < mover.Tr_WallChecker.Length; i++)
        {
            mover.Tr_WallChecker[i].localScale = c.v_WallCheckerSize[i];
            mover.Tr_WallChecker[i].localPosition = c.v_WallCheckerOffset[i];
        }
        // The NPC area is the BoxCollider2D added to the NPC checker earlier. Place is its only
        // sizing step.
        BoxCollider2D npcArea = mover.player.NPCChecker.GetComponent<BoxCollider2D>();
        npcArea.size = c.v_NPCCheckerSize;
        npcArea.offset = c.v_NPCCheckerOffset;
    }

    static PlayerMover.PlayerStatus Moves(string name, float speed, float jump)
    {
        // Everything except the name, speed and jump is the same for every form. Double jump is
        // jump minus 2, water speed is speed minus 1, and water jump is jump minus 4; for Lilly
        // that gives 14, 6 and 12.
        return new PlayerMover.PlayerStatus
        {
            Name = name, f_MovingSpeed = speed, f_CliffFallBlocktime = 0.1f,
            f_JumpUpSpeed = jump, f_JumpUpDecreaseRate = 0.8f, f_JumpLeastPos = 1f,
            f_DoubleJumpUpSpeed = jump - 2f, f_DoubleJumpUpDecreaseRate = 0.8f, f_DoubleJumpLeastPos = 0.8f,
            f_ChangeToFallSpeed = 2f, f_JumpDownStartSpeed = 2f, f_JumpDownDecreaseRate = 0.8f, f_MaxFallingSpeed = 18f,
            f_RollingCooltime = 0.5f, f_SpeRoolingCooltimeReduce = 0.2f, f_RollingSpeed = 12f, f_RollingSpeed_Start = 14f, f_RollingSpeed_Mid = 12f,
            f_RollingSpeed_End = 8f, f_RollingDownSpeed = 1f, f_RollingTime = 0.4f, f_RollingTime_Start = 0.1f, f_RollingTime_Mid = 0.25f,
            f_RollingReservedTime = 0.1f,
            f_DashCooltime = 0.6f, f_SpeDashCooltimeReduce = 0.2f, f_DashSpeed = 18f, f_SpeDashSpeedAdd = 4f, f_DashTime = 0.25f, f_DashReservedTime = 0.1f,
            f_WallHoldFallingSpeed = 0.1f, f_MaxWallFallingSpeed = 3f, f_WallHoldTime = 0.3f, f_WallJumpMovingTime = 0.2f,
            f_WaterMovingSpeed = speed - 1f, f_WaterJumpSpeed = jump - 4f, f_WaterJumpUpDecreaseRate = 0.8f, f_CarryObjectSpeed = 3f,
        };
    }

    // A body of the given width and height standing on the pivot: the ground checkers at the feet (the main one
    // in the middle, the side ones at the feet's edges, a deeper one below the middle, the weapon's ahead), the
    // wall checkers a short way ahead of the body (WallHold moves the player half their offset toward the wall),
    // the foot rays down from just above the feet.
    static PlayerMover.PlayerColliders Body(string name, float width, float height)
    {
        // Lilly's body traces out as follows. With width 0.7, half is 0.35 and wallX is 1.1. The
        // side ground checkers land at ±0.3, and the weapon's checker at 0.95. The wall checkers
        // land at x ±1.1, y 0.595 and at 1.1, 1.36. The foot rays go to ±0.25, and the pre-ray to
        // 0.35, all at a height of 0.1.
        float half = width * 0.5f, wallX = width + 0.4f;
        return new PlayerMover.PlayerColliders
        {
            Name = name,
            v_MainCol_BoxSize = new Vector2(width, height), v_MainCol_BoxOffset = new Vector2(0f, height * 0.5f),
            v_BotCol_BoxSize = new Vector2(width - 0.2f, 0.2f), v_BotCol_BoxOffset = new Vector2(0f, 0.1f),
            v_MainCol_CapSize = new Vector2(width, height), v_MainCol_CapOffset = new Vector2(0f, height * 0.5f),
            v_DamagedColSize = new Vector2(width - 0.1f, height - 0.2f), v_DamagedColOffset = new Vector2(0f, height * 0.5f),
            v_GroundCheckerSize = new[] { new Vector2(0.2f, 0.1f), new Vector2(0.1f, 0.1f), new Vector2(0.1f, 0.1f), new Vector2(0.3f, 0.3f), new Vector2(0.6f, 0.1f) },
            v_GroundCheckerOffset = new[] { new Vector2(0f, 0f), new Vector2(half - 0.05f, 0f), new Vector2(0.05f - half, 0f), new Vector2(0f, -0.1f), new Vector2(half + 0.6f, 0f) },
            v_FootRayCaster_FrontPos = new Vector2(half - 0.1f, 0.1f), v_FootRayCaster_BackPos = new Vector2(0.1f - half, 0.1f),
            v_FootRayCaster_PrePos = new Vector2(half, 0.1f), f_FootRayCaster_PreLength = 0.4f,
            v_HeadCheckerSize = new[] { new Vector2(width - 0.2f, 0.1f) }, v_HeadCheckerOffset = new[] { new Vector2(0f, height) },
            v_CliffColliderSize = new Vector2(width, height), v_CliffColliderOffset = new Vector2(0f, height * 0.5f),
            v_WallCheckerSize = new[] { new Vector2(0.1f, height * 0.35f), new Vector2(0.1f, height * 0.35f), new Vector2(0.1f, height * 0.25f) },
            v_WallCheckerOffset = new[] { new Vector2(wallX, height * 0.35f), new Vector2(-wallX, height * 0.35f), new Vector2(wallX, height * 0.8f) },
            v_NPCCheckerSize = new Vector2(width + 0.3f, height), v_NPCCheckerOffset = new Vector2(0f, height * 0.5f),
        };
    }

    // The eight weapons (e_WeaponType order), each a three-hit ground combo, a jump attack and a skill; their hit
    // boxes are AttackType 3w (ground), 3w+1 (jump), 3w+2 (skill) in the pool.
    static WeaponData[] Weapons()
    {
        // Each weapon's index w is also its e_WeaponType value, and that value's name prefixes its
        // animation names. For example, weapon 2's hit boxes are 6, 7 and 8.
        WeaponData[] weapons = new WeaponData[8];
        for (int w = 0; w < weapons.Length; w++)
        {
            string name = ((e_WeaponType)w).ToString();
            AttackType land = (AttackType)(3 * w);
            WeaponData data = new WeaponData
            {
                n_MaxComboCount = 3, f_ComboAttackEndTime = 0.3f,
                LandAttack = new[] { land, land, land }, LandAttackData = new WeaponData.LandAttackInfo[3],
                JumpAttack = (AttackType)(3 * w + 1), str_JumpAttackAnimName = name + "_JumpAttack", n_JumpAttackDamage = 10, n_JumpAttackRequireMana = 0,
                f_JumpAttackCoolTime = 0.3f, f_JumpAttackReservedTime = 0.1f, f_JumpAttackCancelableTime = 0.2f, f_JumpAttackEndTime = 0.4f,
                f_JumpAttackMove_FrontTime = 0.1f, f_JumpAttackMove_FrontSpeed = 2f, f_JumpAttackMove_Front_DownSpeed = 1f,
                f_JumpMonsterKnockBackPowerX = 3f, f_JumpMonsterKnockBackPowerY = 2f, f_JumpPlayerKnockBackPowerX = 2f, f_JumpPlayerKnockBackTime = 0.1f,
                ActiveSkill = (AttackType)(3 * w + 2), str_ActiveSkillAnimName = name + "_Skill", n_ActiveSkillDamage = 30, n_RequireMana = 30,
                f_ActiveSkillCoolTime = 1f, f_ActiveSkillReservedTime = 0.1f, f_ActiveSkillEndTime = 0.6f,
                f_ActiveSkillMove_FrontBeforeDelayTime = 0.1f, f_ActiveSkillMove_FrontTime = 0.1f, f_ActiveSkillMove_FrontSpeed = 3f,
                f_ActiveSkillMonsterKnockBackPowerX = 5f, f_ActiveSkillMonsterKnockBackPowerY = 3f,
            };
            for (int i = 0; i < 3; i++)
                data.LandAttackData[i] = new WeaponData.LandAttackInfo
                {
                    str_AttackAnimName = name + "_Attack" + i, n_ComboAttackDamage = 10 + 5 * i, n_LandAttackRequireMana = w == 0 ? 0 : 5,
                    f_AttackEndTime = 0.4f, f_MoveFrontBeforeDelayTime = 0.1f, f_MoveFrontTime = 0.1f, f_MoveFrontSpeed = 2f,
                    f_MonsterKnockBackPowerX = 3f, f_MonsterKnockBackPowerY = 1f, f_PlayerKnockBackPowerX = 1f, f_PlayerKnockBackTime = 0.1f,
                };
            weapons[w] = data;
        }
        return weapons;
    }

    // ObjectPooler_Player on the player with its AttackPrefab prefabs (AttackType order): for each weapon its
    // ground, jump and skill hit boxes, then Aide's charge, down and super attacks and the dash attack.
    static void HitBoxPool(Transform player)
    {
        // There are 28 slots: 3 for each of 8 weapons, then 4 more. The slot numbers are the
        // AttackType values that Weapons and BuildPlayer use.
        GameObject[] prefabs = new GameObject[3 * 8 + 4];
        for (int w = 0; w < 8; w++)
        {
            string name = ((e_WeaponType)w).ToString();
            // The Aide weapon's ground and jump hit boxes need the Aide form, while every other
            // weapon's hit anything. Every skill box needs the special skill instead, whatever the
            // weapon.
            AttackHitBox.AttackSpeacialObj kind = (e_WeaponType)w == e_WeaponType.Aide ? AttackHitBox.AttackSpeacialObj.e_AideFormNeed : AttackHitBox.AttackSpeacialObj.e_AnyAttack;
            prefabs[3 * w] = HitBox(name + "_Attack", w, new Vector2(1.4f, 0f), new Vector2(1.4f, 1.2f), 0.2f, kind);
            prefabs[3 * w + 1] = HitBox(name + "_JumpAttack", w, new Vector2(1.2f, 0f), new Vector2(1.4f, 1.6f), 0.2f, kind);
            prefabs[3 * w + 2] = HitBox(name + "_Skill", w, new Vector2(2f, 0f), new Vector2(2f, 1.6f), 0.3f, AttackHitBox.AttackSpeacialObj.e_SpecialSkillNeed);
            prefabs[3 * w + 2].GetComponent<AttackHitBox>().b_isSKill = true;
        }
        // Only the Sythe's skill box gets the collect-runner flag.
        prefabs[3 * (int)e_WeaponType.Sythe + 2].GetComponent<AttackHitBox>().b_isCollectRunner = true;
        prefabs[24] = HitBox("Aide_ChargeAttack", (int)e_WeaponType.Aide, Vector2.zero, new Vector2(1.6f, 1.2f), 0.3f, AttackHitBox.AttackSpeacialObj.e_AideFormNeed);
        prefabs[25] = HitBox("Aide_DownAttack", (int)e_WeaponType.Aide, Vector2.zero, new Vector2(1.6f, 1f), 0.3f, AttackHitBox.AttackSpeacialObj.e_AideFormNeed);
        prefabs[26] = HitBox("Aide_SuperAttack", (int)e_WeaponType.Aide, Vector2.zero, new Vector2(1.2f, 1.6f), 0.3f, AttackHitBox.AttackSpeacialObj.e_AideFormNeed);
        // The dash attack box is tagged as weapon 0, and it has no offset.
        prefabs[27] = HitBox("DashAttack", 0, Vector2.zero, new Vector2(1.6f, 1f), 0.2f, AttackHitBox.AttackSpeacialObj.e_AnyAttack);
        GameObject go = new GameObject("ObjectPooler_Player");
        go.transform.SetParent(player, false);
        go.AddComponent<ObjectPooler_Player>().AttackPrefab = prefabs;
    }

    // A hit box prefab: its damage area (a child whose scale is the area's size) around its centre, which the
    // attacker puts half the offset ahead of the attack position.
    static GameObject HitBox(string name, int weapon, Vector2 offset, Vector2 area, float lifeTime, AttackHitBox.AttackSpeacialObj kind)
    {
        GameObject go = EngineLoop.CreatePrefab(name);
        // The hit box sits on the Attack layer, and it hits only the ObjMon_Hit layer.
        go.layer = LayerMask.NameToLayer("Attack");
        GameObject damageArea = new GameObject("DamageArea");
        damageArea.transform.SetParent(go.transform, false);
        // The damage area's scale is the area's size. The prefab itself keeps unit scale.
        damageArea.transform.localScale = area;
        AttackHitBox hitBox = go.AddComponent<AttackHitBox>();
        hitBox._Animator = go.AddComponent<Animator>();
        hitBox.DamageArea = damageArea.transform;
        hitBox.Layer_AttackAble = LayerMask.GetMask("ObjMon_Hit");
        hitBox.f_LifeTime = lifeTime;
        hitBox.n_WeaponNo = weapon;
        hitBox.PositionOffSet = offset;
        hitBox.e_attackspeacialobj = kind;
        hitBox.b_UseShowMonsterHP = true;
        return go;
    }

    // Each effect of the player: its animation per form and an effect object per form (off until played).
    static PlayerEffector.EffectData[] Effects(Transform player, params string[] names)
    {
        PlayerEffector.EffectData[] effects = new PlayerEffector.EffectData[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Each effect gets four objects, one per form. Each is a child of the player and
            // starts inactive.
            GameObject[] objs = new GameObject[4];
            for (int f = 0; f < objs.Length; f++)
            {
                objs[f] = new GameObject(names[i] + "_Effect" + f);
                objs[f].transform.SetParent(player, false);
                objs[f].SetActive(false);
            }
            effects[i] = new PlayerEffector.EffectData { EffectName = names[i], str_animName = new[] { names[i] + "_Lilly", names[i] + "_Aide", names[i] + "_Umbrella", names[i] + "_Soul" }, sfxdata = new SFX_Manager.SFXData[4], Obj_Effect = objs };
        }
        return effects;
    }

    static TMP_FontAsset[] Fonts(string kind)
    {
        // The kind name gets a language suffix in the order Kor, Eng, Jpn, Chn. For example,
        // "Bold" gives Bold_Kor through Bold_Chn.
        return new[] { Font(kind + "_Kor"), Font(kind + "_Eng"), Font(kind + "_Jpn"), Font(kind + "_Chn") };
    }

    static TMP_FontAsset Font(string name)
    {
        // CreateInstance makes a bare font asset that only has a name. No font data is loaded into
        // it.
        TMP_FontAsset font = ScriptableObject.CreateInstance<TMP_FontAsset>();
        font.name = name;
        return font;
    }
}

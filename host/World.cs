using UnityEngine;
using UnityEngine.UI;

// The world's objects as a stage scene holds them: drop items and their pool, breakables and switches,
// platforms, hazards, secret areas, doors and exits, warp gates and the world map, camera zones and scenery.
public static class World
{
    // The kept drop pool: coins of 1 and 5 and mana orbs, each off until something drops it.
    public static void DropPool(ObjectPooler_DropItem pooler)
    {
        pooler.Coin_1 = Drops("Coin_1", pooler.transform, 1, 0);
        pooler.Coin_5 = Drops("Coin_5", pooler.transform, 5, 0);
        pooler.RestoreMP = Drops("RestoreMP", pooler.transform, 0, 10);
    }

    static GameObject[] Drops(string name, Transform parent, int price, int mp)
    {
        GameObject[] drops = new GameObject[8];
        for (int i = 0; i < drops.Length; i++)
        {
            CoinScript coin = Coin(name + "_" + i, parent, price);
            coin.b_isRestore = mp > 0;
            coin.n_MP = mp;
            drops[i] = coin.gameObject;
        }
        return drops;
    }

    // A coin (or, with b_isRestore, a heal orb): a small falling body the player's coin collecter picks up.
    public static CoinScript Coin(string name, Transform parent, int price)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(false);
        go.layer = LayerMask.NameToLayer("Coin");
        CoinScript coin = go.AddComponent<CoinScript>();
        coin._rb = go.AddComponent<Rigidbody2D>();
        coin.col = go.AddComponent<CircleCollider2D>();
        coin.col.radius = 0.2f;
        coin.rend = go.AddComponent<SpriteRenderer>();
        coin.n_Price = price;
        coin.f_GetableTime = 0.3f;
        coin.f_MagneticSpeed = 7.5f;
        coin.v_AddForce = new Vector2(60f, 300f);
        return coin;
    }

    // An object on the stage: inactive, on its layer, at its place (activate it when set).
    public static GameObject Thing(string name, string layer, Vector3 position)
    {
        GameObject go = Scenes.Inactive(name, null);
        go.layer = LayerMask.NameToLayer(layer);
        go.transform.position = position;
        return go;
    }

    // A breakable crate (or wall): hit n_MaxHPCount times it breaks, plays its last state, lets the player
    // through and drops its items; its id goes to the ObjectManager unless b_DontSaveDestroyed.
    public static Object_Base Crate(string name, int id, Vector3 position, int hits)
    {
        return Breakable(Thing(name, "ObjMon_Hit", position), id, hits);
    }

    // The same as a prefab, for what spawns crates (the SceneItemManager).
    public static GameObject CratePrefab(int hits)
    {
        GameObject go = EngineLoop.CreatePrefab("Crate");
        go.layer = LayerMask.NameToLayer("ObjMon_Hit");
        Breakable(go, 0, hits);
        return go;
    }

    static Object_Base Breakable(GameObject go, int id, int hits)
    {
        go.AddComponent<Animator>();
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(1.5f, 1.5f);
        Object_Base crate = go.AddComponent<Object_Base>();
        crate.MySpawnID = id;
        crate.b_isBreakAble = true;
        crate.n_MaxHPCount = hits;
        crate.f_DestroyTime = 0.5f;
        crate.damageddata = new Object_Base.DamagedStatus[hits];
        for (int i = 0; i < hits; i++)
            crate.damageddata[i] = new Object_Base.DamagedStatus { n_HP = hits - 1 - i, str_anim = i == hits - 1 ? "Broken" : "Damaged" + i };
        crate.damageddata[hits - 1].col_DestroyedCollider = box;
        crate.sfx_Damaged = new[] { new SFX_Manager.SFXData { str_FmodSFX_Loc = "event:/SFX/Object/Crate_Hit" } };
        crate.sfx_Dead.str_FmodSFX_Loc = "event:/SFX/Object/Crate_Break";
        crate.dropitem = new[] { new DropItem { e_DropItem = new[] { EDropItem.Coin_5, EDropItem.Coin_1 }, f_DropRate = 100f } };
        return crate;
    }

    // A floor that gives way: a platform (a breakable that vanishes) with a player finder on its top; once the
    // player has landed on it, it breaks after its destroy time.
    public static Obj_BrokenFloor BrokenFloor(string name, int id, Vector3 position, float width)
    {
        GameObject go = Thing(name, "Platform", position);
        go.tag = "Ground";
        go.AddComponent<Animator>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, 0.5f);
        Object_Base floor = go.AddComponent<Object_Base>();
        floor.MySpawnID = id;
        floor.b_isDesappearable = true;
        floor.f_DestroyTime = 0.5f;
        Obj_BrokenFloor broken = go.AddComponent<Obj_BrokenFloor>();
        broken.obj = floor;
        broken.finder = Finder(go.transform, new Vector2(width, 0.6f));
        broken.finder.transform.localPosition = new Vector3(0f, 0.5f, 0f);
        return broken;
    }

    // A switch the player hits: each hit turns it on or off and its items with it (shown or hidden, their
    // animation changed, or a moving platform sent to another point); its state is kept by the SceneItemManager.
    public static Object_Base Switch(string name, Vector3 position, params GameObject[] items)
    {
        GameObject go = Thing(name, "ObjMon_Hit", position);
        go.AddComponent<Animator>();
        go.AddComponent<BoxCollider2D>();
        Object_Base sw = go.AddComponent<Object_Base>();
        sw.e_state = Object_Base.ObjectState.Switch;
        sw.MySpawnID = -1;
        sw.Str_SwitchOn = "On";
        sw.Str_SwitchOff = "Off";
        sw.SFX_SwitchOn = "event:/SFX/Object/Switch_On";
        sw.SFX_SwitchOff = "event:/SFX/Object/Switch_Off";
        sw.SwitchItems = items;
        sw.b_UseSwitchActive = true;
        sw.b_UseSwitchSave = true;
        return sw;
    }

    // The scene's SceneItemManager: the item spawned at each place (ids from firstItemId) and the switches
    // whose states it keeps (ids from firstSwitchId); it sets them up half a second after the scene starts.
    public static SceneItemManager SceneItems(GameObject item, Vector3[] places, int firstItemId, Object_Base[] switches, int firstSwitchId)
    {
        GameObject go = Scenes.Inactive("SceneItemManager", null);
        SceneItemManager manager = go.AddComponent<SceneItemManager>();
        SceneItemManager.ItemPosData[] posdata = new SceneItemManager.ItemPosData[places.Length];
        for (int i = 0; i < places.Length; i++)
        {
            Transform place = new GameObject("ItemPos" + i).transform;
            place.SetParent(go.transform, false);
            place.position = places[i];
            posdata[i] = new SceneItemManager.ItemPosData { ItemID = firstItemId + i, tr_itempos = place };
        }
        manager.itemdata = new[] { new SceneItemManager.SceneItemData { items = item, posdata = posdata } };
        manager.switchdata = new SceneItemManager.SwitchData[switches.Length];
        for (int i = 0; i < switches.Length; i++)
            manager.switchdata[i] = new SceneItemManager.SwitchData { ItemID = firstSwitchId + i, obj_switch = switches[i] };
        return manager;
    }

    // A floor switch: while the player stands on it (without a jump reserved), its items turn on (or off) and
    // its movers slide to their places; when the player leaves, all goes back.
    public static Obj_Switch_ObjOn FloorSwitch(string name, Vector3 position, GameObject[] items, GameObject[] movers, Vector3[] moveTo)
    {
        GameObject go = Thing(name, "Object", position);
        Scenes.Trigger(go, new Vector2(1.5f, 0.5f));
        Obj_Switch_ObjOn sw = go.AddComponent<Obj_Switch_ObjOn>();
        sw.b_UsePlayerOn = true;
        sw.b_ObjOnWhenSwitchOn = true;
        sw.SwitchItems = items;
        sw.ObjMoveItems = movers;
        sw.v_MoveToPos = moveTo;
        sw.v_OriginalPos = new Vector3[movers.Length];
        sw.f_MoveTime = new float[movers.Length];
        sw.SFX_MoveToPos = new string[movers.Length];
        sw.SFX_MoveToOrigin = new string[movers.Length];
        for (int i = 0; i < movers.Length; i++)
        {
            sw.v_OriginalPos[i] = movers[i].transform.position;
            sw.f_MoveTime[i] = 0.5f;
            sw.SFX_MoveToPos[i] = "event:/SFX/Object/Door_Open";
            sw.SFX_MoveToOrigin[i] = "event:/SFX/Object/Door_Close";
        }
        return sw;
    }

    // A moving platform (a Platform_Base with Platform_Moving) going through its points in turn, each leg in
    // f_MoveTime; the player standing on it rides along.
    public static Platform_Moving MovingPlatform(string name, Platform_Moving.E_Platform_MovingType type, params Vector3[] points)
    {
        GameObject go = Thing(name, "Platform", points[0]);
        go.tag = "Ground";
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(3f, 0.5f);
        Platform_Base platform = go.AddComponent<Platform_Base>();
        platform.boxcol = box;
        Platform_Moving moving = go.AddComponent<Platform_Moving>();
        platform.movingplatform = moving;
        platform.FootChecker = go.transform;
        moving.e_platformmovingtype = type;
        moving.b_UseAccelation = true;
        moving.f_MoveTime = 1f;
        moving.Tr_MoveToThisPos = new Transform[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            moving.Tr_MoveToThisPos[i] = new GameObject(name + "_Point" + i).transform;
            moving.Tr_MoveToThisPos[i].position = points[i];
        }
        return moving;
    }

    // The map number of a stage scene ("ChX_Y" is map X*100+Y; 0 for other scenes), as its SceneNumber holds it.
    public static int MapNumber(string scene)
    {
        string[] parts = scene.Replace("Ch", "").Split('_');
        int chapter, stage;
        if (parts.Length != 2 || !int.TryParse(parts[0], out chapter) || !int.TryParse(parts[1], out stage)) return 0;
        return chapter * 100 + stage;
    }

    // The maps of the world map, left to right: Ch1_1 to Ch1_3 (maps 101 to 103), each a tile that shows
    // when visited, as a box or (with the chapter's detail map bought) in detail; the player teleports
    // between them. Map 102 has a secret area and a wall Aide breaks (object 700) drawn on its detail.
    public static readonly string[] MapScenes = { "Ch1_1", "Ch1_2", "Ch1_3" };

    public static void WorldMap(WorldMapUI ui)
    {
        SpriteManager sprites = Scenes.Make<SpriteManager>("SpriteManager", ui.transform.parent);
        sprites.spr_WorldMap_AideWall = Scenes.Blank("AideWall");
        sprites.spr_WorldMap_AideBrokenWall = Scenes.Blank("AideBrokenWall");
        ui.worldMapObj.SetActive(false);
        ui.n_MaxMapCount = MapScenes.Length;
        ui.mapInfos = new MapInfomation[MapScenes.Length];
        for (int i = 0; i < MapScenes.Length; i++)
        {
            MapInfomation map = ui.mapInfos[i] = Menus.UI<MapInfomation>("Map" + MapScenes[i], ui.worldMapObj.transform);
            map.mapNumber = MapNumber(MapScenes[i]);
            map.SceneName = MapScenes[i];
            map.isTeleportPossible = true;
            map.leftTeleportMap = map.leftMap = i > 0 ? MapNumber(MapScenes[i - 1]) : 0;
            map.rightTeleportMap = map.rightMap = i < MapScenes.Length - 1 ? MapNumber(MapScenes[i + 1]) : 0;
            map.mainImg.transform.SetParent(map.imgsObj.transform, false);
            map.nonDetailObj.transform.SetParent(map.imgsObj.transform, false);
            map.detailObj.transform.SetParent(map.imgsObj.transform, false);
            map.detailSprite = Scenes.Blank("Detail" + MapScenes[i]);
            map.boxSprite = Scenes.Blank("Box" + MapScenes[i]);
            map.boxOutline = Menus.UI<BoxMapOutline>("Outline", map.nonDetailObj.transform);
            map.boxOutline.img_Outlines = new[] { Menus.UI<Image>("Outline0", map.boxOutline.transform), Menus.UI<Image>("Outline1", map.boxOutline.transform) };
            map.ia_SecretAreaIndex = i == 1 ? new[] { 1 } : new int[0];
            map.secretAreaImgs = i == 1 ? new[] { Menus.UI<Image>("SecretArea1", map.detailObj.transform) } : new Image[0];
            map.ia_AideWallIndex = i == 1 ? new[] { 700 } : new int[0];
            map.img_AideWall = i == 1 ? new[] { Menus.UI<Image>("AideWall700", map.detailObj.transform) } : new Image[0];
        }
        UI_SymbolMap symbols = Scenes.Make<UI_SymbolMap>("UI_SymbolMap", ui.transform.parent);
        symbols.SymbolMap.SetActive(false);
        symbols.str_MoveSceneName = MapScenes;
        symbols.n_StartPos = new int[MapScenes.Length];
        symbols.b_Actived = new bool[MapScenes.Length];
    }

    // The world map's player marker: PosCalc_Local maps the player's place in a stage (from its lower left
    // corner, over its size) onto the 1920x1080 map.
    public static PosCalc_Local MapMarker(Vector3 lowerLeft, Vector2 size)
    {
        GameObject area = Scenes.Inactive("MapArea", null);
        area.transform.position = lowerLeft;
        area.transform.localScale = new Vector3(size.x, size.y, 1f);
        PosCalc_Local calc = area.AddComponent<PosCalc_Local>();
        Scenes.Wire(calc);
        return calc;
    }

    // A warp gate: with the player in front of it, Up opens it (if its map was visited), and its "Open" clip
    // opens the world map (OpenCanvas, called as the clip's event).
    public static WarpGate Gate(string name, Vector3 position, params int[] mapIndexes)
    {
        GameObject go = Thing(name, "Object", position);
        WarpGate gate = go.AddComponent<WarpGate>();
        gate._Anim = go.AddComponent<Animator>();
        gate.n_mapInfos = mapIndexes;
        gate.n_MapStartPos = new int[mapIndexes.Length];
        gate.sfx_DoorOpen = new SFX_Manager.SFXData { str_SFXName = "DoorOpen", str_FmodSFX_Loc = "event:/SFX/GAME OBJECTS/sfx_dungeon_door_open" };
        gate.finder = Finder(go.transform, new Vector2(2f, 2f));
        gate.keyexplainbox = KeyBox(go.transform, KEY.UP);
        return gate;
    }

    // A player finder area on the PlayerFinder layer: b_isPlayerOn while the player's hit box is in it.
    public static PlayerFinder Finder(Transform parent, Vector2 size)
    {
        GameObject go = new GameObject("PlayerFinder");
        go.transform.SetParent(parent, false);
        go.layer = LayerMask.NameToLayer("PlayerFinder");
        Scenes.Trigger(go, size);
        return go.AddComponent<PlayerFinder>();
    }

    // The key hint shown over a door or gate while the player is in front of it.
    public static KeyExplainBox KeyBox(Transform parent, KEY key)
    {
        GameObject go = new GameObject("KeyExplainBox");
        go.transform.SetParent(parent, false);
        KeyExplainBox box = go.AddComponent<KeyExplainBox>();
        box.key = key;
        Scenes.Wire(box);
        return box;
    }

    // Parallax backgrounds: MoveBackGroundX puts itself under the main camera and shifts each layer against
    // the camera's move by its offset.
    public static MoveBackGroundX Parallax(params float[] offsets)
    {
        GameObject go = Scenes.Inactive("Background", null);
        MoveBackGroundX parallax = go.AddComponent<MoveBackGroundX>();
        parallax.layerTrans = Sprites(go.transform, "Layer", offsets.Length);
        parallax.layer_Xoffset = offsets;
        parallax.use_Y_Axis = new bool[offsets.Length];
        parallax.layer_Yoffset = new float[offsets.Length];
        return parallax;
    }

    static Transform[] Sprites(Transform parent, string name, int count)
    {
        Transform[] layers = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            layers[i] = new GameObject(name + i).transform;
            layers[i].SetParent(parent, false);
            layers[i].gameObject.AddComponent<SpriteRenderer>().sprite = Scenes.Blank(name + i);
        }
        return layers;
    }

    // Clouds scrolling left: each piece that passes the end goes back behind the last one.
    public static MoveScroll Scroll(int pieces, float width, float speed)
    {
        GameObject go = Scenes.Inactive("Clouds", null);
        MoveScroll scroll = go.AddComponent<MoveScroll>();
        scroll.trans = Sprites(go.transform, "Cloud", pieces);
        for (int i = 0; i < pieces; i++) scroll.trans[i].localPosition = new Vector3(i * width, 0f, 0f);
        scroll.speed = speed;
        scroll.localOffsetX = width;
        scroll.endXLocalPosition = -width;
        return scroll;
    }

    // A background sprite walking left and right between two x positions (BM_HorizontalMover, turning round
    // and flipping at each end) and one rising and falling (BM_VerticalMover).
    public static BM_HorizontalMover Walker(float startX, float endX, float speed)
    {
        GameObject go = Thing("Walker", "Default", new Vector3(startX, 3f, 0f));
        BM_HorizontalMover mover = go.AddComponent<BM_HorizontalMover>();
        mover.sprr = go.AddComponent<SpriteRenderer>();
        mover.isRotation = true;
        mover.isFlip = true;
        mover.moveDirection = endX < startX ? E_Horizontal.Left : E_Horizontal.Right;
        mover.startPostion_X = startX;
        mover.endPostion_X = endX;
        mover.moveSpeed = speed;
        return mover;
    }

    public static BM_VerticalMover Floater(float startY, float endY, float speed)
    {
        GameObject go = Thing("Floater", "Default", new Vector3(0f, startY, 0f));
        BM_VerticalMover mover = go.AddComponent<BM_VerticalMover>();
        mover.isRepeat = true;
        mover.moveDirection = endY > startY ? E_Vertical.Up : E_Vertical.Down;
        mover.startPostion_Y = startY;
        mover.endPostion_Y = endY;
        mover.moveSpeed = speed;
        return mover;
    }

    // A light that blinks a word in Morse code: dots and lines on, gaps off, a longer wait between letters.
    public static MorseCode Morse(string word)
    {
        GameObject go = Scenes.Inactive("MorseLight", null);
        MorseCode morse = go.AddComponent<MorseCode>();
        morse.obj = new GameObject("Light");
        morse.obj.transform.SetParent(go.transform, false);
        morse.morseChar = word;
        return morse;
    }

    // A hanging chain whose end is pushed every autoForceDelay seconds.
    public static ChainObject Chain(float power, float delay)
    {
        GameObject go = Scenes.Inactive("Chain", null);
        ChainObject chain = go.AddComponent<ChainObject>();
        GameObject end = new GameObject("ChainEnd");
        end.transform.SetParent(go.transform, false);
        chain.addforceBody = end.AddComponent<Rigidbody2D>();
        chain.addforceBody.gravityScale = 0f;
        chain.isAutoForce = true;
        chain.power = power;
        chain.autoForceDelay = delay;
        return chain;
    }

    // Two backdrops passing each other round (MakingRotation): the one past the offset goes behind the other.
    public static MakingRotation Rotation(float offset, float speed)
    {
        GameObject go = Scenes.Inactive("Rotation", null);
        MakingRotation rotation = go.AddComponent<MakingRotation>();
        Transform[] pair = Sprites(go.transform, "Backdrop", 2);
        rotation.first = pair[0];
        rotation.second = pair[1];
        rotation.second.localPosition = new Vector3(-offset, 0f, 0f);
        rotation.offset = offset;
        rotation.moveSpeed = speed;
        return rotation;
    }

    // A flickering burn (BurnControl over 2DxFX's burn effect): its values swing between their bounds.
    public static BurnControl Burn()
    {
        GameObject go = Scenes.Inactive("Burn", null);
        go.AddComponent<SpriteRenderer>();
        BurnControl burn = go.AddComponent<BurnControl>();
        burn.burn = go.AddComponent<_2dxFX_BurnFX>();
        burn.minDestroyedValue = 0.2f;
        burn.maxDestroyedValue = 0.4f;
        burn.DestroyedSpeed = 0.5f;
        burn.minSeed = 0f;
        burn.maxSeed = 1f;
        burn.SeedSpeed = 1f;
        burn.burn.Destroyed = 0.3f;
        burn.burn.Seed = 0.5f;
        return burn;
    }

    // A floor of one chapter's material (a Platform_Base the footsteps read) and the player's footstep sound:
    // a trigger at the player's feet keeping one FMOD instance, its ground_type set by the floor it touches.
    public static Platform_Base Floor(string name, Vector3 position, Vector2 size, E_PlatformMaterial material)
    {
        GameObject go = Thing(name, "Platform", position);
        go.tag = "Ground";
        go.AddComponent<BoxCollider2D>().size = size;
        Platform_Base floor = go.AddComponent<Platform_Base>();
        floor.PlatformMaterial = material;
        return floor;
    }

    public static FMod_FootStep FootSteps(PlayerBase player)
    {
        GameObject go = new GameObject("FootSteps");
        go.SetActive(false);
        go.transform.SetParent(player.transform, false);
        go.layer = LayerMask.NameToLayer("GroundChecker");
        go.AddComponent<GroundChecker>();
        Scenes.Trigger(go, new Vector2(0.5f, 0.2f));
        FMod_FootStep steps = go.AddComponent<FMod_FootStep>();
        steps.InputFootSteps = "event:/SFX/Player/FootSteps";
        return steps;
    }

    // A footstep dust effect whose colour follows the scene's chapter.
    public static PlayerEff_FootStep FootDust(params EffColorSet[] colors)
    {
        GameObject go = Scenes.Inactive("FootDust", null);
        PlayerEff_FootStep dust = go.AddComponent<PlayerEff_FootStep>();
        dust.particle = go.AddComponent<ParticleSystem>();
        dust.effcolorset = colors;
        return dust;
    }

    // A platform that crumbles: once the player has landed on it, it warns, vanishes (dropping the player) and
    // comes back after f_DisAppearedTime.
    public static Platform_Disappeared CrumblingPlatform(string name, Vector3 position)
    {
        GameObject go = Thing(name, "Platform", position);
        go.tag = "Ground";
        go.AddComponent<BoxCollider2D>().size = new Vector2(3f, 0.5f);
        go.AddComponent<Animator>();
        go.AddComponent<Platform_Base>();
        Platform_Disappeared crumbling = go.AddComponent<Platform_Disappeared>();
        crumbling.b_isAppered = true;
        crumbling.E_disappeartype = Platform_Moving.E_Platform_MovingType.e_OnlyPlayerOn;
        crumbling.f_AppearedTime = 1f;
        crumbling.f_DisAppearedTime = 2f;
        crumbling.animName_Appeared = "Appeared";
        crumbling.animName_Alert = "Alert";
        crumbling.animName_DisAppeared = "DisAppeared";
        crumbling.animName_Recreate = "Recreate";
        crumbling.sfx_Alert = new[] { new SFX_Manager.SFXData { str_FmodSFX_Loc = "event:/SFX/Object/Platform_Crack" } };
        return crumbling;
    }

    // A stair going up from start to end: Platform_StairUpDownCalc keeps it solid (Platform) under a player
    // standing on its slope and passable (Platform_PlayerPass) otherwise.
    public static Platform_StairUpDownCalc Stair(string name, Vector3 start, Vector3 end)
    {
        GameObject go = Thing(name, "Platform_PlayerPass", (start + end) * 0.5f);
        go.tag = "Stair";
        go.AddComponent<BoxCollider2D>().size = new Vector2(end.x - start.x, 0.3f);
        Platform_Base platform = go.AddComponent<Platform_Base>();
        platform.PlaformType = E_PlatformType.Stair;
        Platform_StairUpDownCalc stair = go.AddComponent<Platform_StairUpDownCalc>();
        stair.platformbase = platform;
        stair.StairStartPos = new GameObject(name + "_Start").transform;
        stair.StairStartPos.position = start;
        stair.StairEndPos = new GameObject(name + "_End").transform;
        stair.StairEndPos.position = end;
        stair.StairPoint = new GameObject(name + "_Point");
        return stair;
    }

    // A floor that hurts whoever stands on it, n_Damage every f_DOTDelay seconds.
    public static Platform_Base DamageFloor(string name, Vector3 position, float width, int damage, float delay)
    {
        Platform_Base floor = Floor(name, position, new Vector2(width, 0.5f), E_PlatformMaterial.Ch1);
        floor.b_UseDamage = true;
        floor.n_Damage = damage;
        floor.f_DOTDelay = delay;
        return floor;
    }

    // Spikes (an ObstacleBase trigger): whoever its type lets it hurt takes n_Damage on touching it, the player
    // at most once every f_KnockBackPlayerCoolTime; a waterfall instead pushes the player away and blocks input.
    public static ObstacleBase Spikes(string name, Vector3 position, ObstacleType type, int damage)
    {
        GameObject go = Thing(name, "Obstacle", position);
        Scenes.Trigger(go, new Vector2(1.5f, 0.6f));
        ObstacleBase spikes = go.AddComponent<ObstacleBase>();
        spikes.obstacletype = type;
        spikes.n_Damage = damage;
        spikes.f_KnockBackPlayerCoolTime = 1f;
        spikes.b_UseCamShake = true;
        return spikes;
    }

    public static ObstacleBase Waterfall(string name, Vector3 position, float push)
    {
        ObstacleBase fall = Spikes(name, position, ObstacleType.isWaterfall, 0);
        fall.GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 4f);
        fall.f_KnockBackPowerX = push;
        fall.f_KnockBackTime = 0.3f;
        GameObject center = new GameObject(name + "_Center");
        center.transform.SetParent(fall.transform, false);
        center.transform.localPosition = new Vector3(-1f, 0f, 0f);
        fall.Tr_KnockBackCenterTransform = center.transform;
        return fall;
    }

    // A hazard switched on and off (Object_OnOff): by time (on for f_OnTime, off for f_OffTime), or while the
    // player is in its areas.
    public static Object_OnOff OnOff(string name, Object_OnOff.E_OnOffType type, params GameObject[] hazards)
    {
        GameObject go = Scenes.Inactive(name, null);
        go.AddComponent<Animator>();
        Object_OnOff onoff = go.AddComponent<Object_OnOff>();
        onoff.e_OnOffType = type;
        onoff.OnOffObject = hazards;
        onoff.f_OnTime = 1f;
        onoff.f_OffTime = 0.5f;
        onoff.b_ActivePlayerOn = true;
        onoff.OnOffEffectData = new[]
        {
            new Object_OnOff.EffectData { EffectName = "Idle", str_animName = "Idle" },
            new Object_OnOff.EffectData { EffectName = "On", str_animName = "On" },
            new Object_OnOff.EffectData { EffectName = "Off", str_animName = "Off" },
        };
        return onoff;
    }

    // A rotating hazard: Object_Rotate turns its center (with its arms) and keeps its platforms level.
    public static Object_Rotate Rotator(string name, Vector3 position, float speed)
    {
        GameObject go = Thing(name, "Default", position);
        Object_Rotate rotate = go.AddComponent<Object_Rotate>();
        rotate.Center = new GameObject("Center");
        rotate.Center.transform.SetParent(go.transform, false);
        GameObject platform = new GameObject("Platform");
        platform.transform.SetParent(rotate.Center.transform, false);
        platform.transform.localPosition = new Vector3(3f, 0f, 0f);
        rotate.Platform = new[] { platform };
        rotate.f_RotateSpeed = speed;
        return rotate;
    }

    // Looping movers: Obj_CyclelyMove runs right from one mark to the other and starts over; Obj_UpDown goes
    // up and down, turning every f_MoveTime.
    public static Obj_CyclelyMove Cycler(string name, Vector3 from, Vector3 to, float speed)
    {
        GameObject go = Thing(name, "Obstacle", from);
        Obj_CyclelyMove cycler = go.AddComponent<Obj_CyclelyMove>();
        cycler.b_MoveRight = true;
        cycler.v_MoveSpeed = new Vector3(speed, 0f, 0f);
        cycler.tr_TargetPos = new Transform[2];
        cycler.tr_TargetPos[0] = new GameObject(name + "_From").transform;
        cycler.tr_TargetPos[0].position = from;
        cycler.tr_TargetPos[1] = new GameObject(name + "_To").transform;
        cycler.tr_TargetPos[1].position = to;
        return cycler;
    }

    public static Obj_UpDown UpDown(string name, Vector3 position, float speed, float time)
    {
        GameObject go = Thing(name, "Obstacle", position);
        Obj_UpDown updown = go.AddComponent<Obj_UpDown>();
        updown.b_MoveUp = true;
        updown.v_MoveSpeed = new Vector3(0f, speed, 0f);
        updown.f_MoveTime = time;
        return updown;
    }

    // The death wall: a body that chases the player to the right (faster when far behind) and hurts what it
    // touches, with its start switch (Alpha0) and a zone that speeds it up while the player is in it.
    public static SuddenDeathScript DeathWall(string name, Vector3 position)
    {
        GameObject go = Thing(name, "Obstacle", position);
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.bodyType = RigidbodyType2D.Kinematic;
        Scenes.Trigger(go, new Vector2(2f, 10f));
        go.AddComponent<ObstacleBase>().n_Damage = 30;
        SuddenDeathScript wall = go.AddComponent<SuddenDeathScript>();
        wall.v_MoveSpeed = new Vector2(3f, 0f);
        wall.v_ApproachSpeed = new Vector2(3f, 0f);
        wall.f_FarAwayAmount = 10f;
        wall.f_SlowDownAmount = 4f;
        wall.f_WavingTime = 0.5f;
        wall.v_MoveWaving = new Vector2(0f, 0.5f);
        wall.v_CamOffset = new Vector2(3f, 0f);
        go.AddComponent<SuddenDeathStart>().suddendeathobj = wall;
        return wall;
    }

    public static SuddenDeathSpeedChanger DeathWallSpeedZone(SuddenDeathScript wall, Vector3 position, Vector2 add)
    {
        GameObject go = Thing("SpeedZone", "PlayerFinder", position);
        BoxCollider2D area = Scenes.Trigger(go, new Vector2(4f, 4f));
        SuddenDeathSpeedChanger zone = go.AddComponent<SuddenDeathSpeedChanger>();
        zone.suddendeath = wall;
        zone.finder = go.AddComponent<PlayerFinder>();
        zone.v_SpeedToAdd = add;
        return zone;
    }

    // A secret area (Obj_SetActiver on a player finder): the cover hiding it fades out while the player is
    // inside and back when they leave; the first entry records the area on the world map. With a wall mask,
    // the player's mask opens instead and the scene blacks out around it (MaskingManager).
    public static Obj_SetActiver SecretArea(string name, Vector3 position, int number, bool wallMask)
    {
        GameObject go = Thing(name, "PlayerFinder", position);
        Scenes.Trigger(go, new Vector2(4f, 3f));
        go.AddComponent<PlayerFinder>();
        Obj_SetActiver secret = go.AddComponent<Obj_SetActiver>();
        secret.e_Type = Obj_SetActiver.E_ActiverType.e_PlayerOn;
        secret.b_IsSecretArea = true;
        secret.i_SecretAreaNumber = number;
        secret.b_StartEnabled = true;
        secret.b_SpriteAlphaChange = true;
        secret.f_AlphaChangeSpeed = 4f;
        secret.isHideMask = wallMask;
        secret.isHideBlackOut = wallMask;
        secret.hideMaskMaxSize = 5f;
        GameObject cover = new GameObject(name + "_Cover");
        cover.transform.SetParent(go.transform, false);
        cover.AddComponent<SpriteRenderer>();
        secret.obj = new[] { cover };
        secret.SFX_Appear = new[] { "event:/SFX/Object/Secret_Close" };
        secret.SFX_Disappear = new[] { "event:/SFX/Object/Secret_Open" };
        return secret;
    }

    // The scene's MaskingManager with its black-out sheet.
    public static MaskingManager Masking()
    {
        MaskingManager masking = Scenes.Make<MaskingManager>("MaskingManager", null);
        masking.secretBlack = masking.gameObject.AddComponent<SecretBlackOut>();
        masking.secretBlack.sprr_BlackOut = masking.gameObject.AddComponent<SpriteRenderer>();
        return masking;
    }

    // The scene's story gates: its EventDisableManager with an Event_DisableObj of events, each hiding its
    // objects while the main progress compares to n_DisableNum as its inequality says (showing them otherwise).
    public static EventDisableManager StoryGates(params Event_DisableObj.DisableEvent[] events)
    {
        EventDisableManager manager = Scenes.Make<EventDisableManager>("EventDisableManager", null);
        Event_DisableObj gates = manager.gameObject.AddComponent<Event_DisableObj>();
        gates.disableEvent = events;
        manager.eventDisabler = new[] { gates };
        return manager;
    }

    public static Event_DisableObj.DisableEvent ByProgress(int progress, e_InEquality inequality, params GameObject[] objects)
    {
        return new Event_DisableObj.DisableEvent { DisableObject = objects, e_DisableType = Event_DisableObj.EventDisableType.Static_Progress, n_DisableNum = progress, e_inequality = inequality };
    }

    // An area that moves the story on to a progress when the player walks into it.
    public static EventProgressChanger ProgressArea(string name, Vector3 position, int progress)
    {
        GameObject go = Thing(name, "PlayerFinder", position);
        BoxCollider2D area = Scenes.Trigger(go, new Vector2(2f, 3f));
        go.AddComponent<PlayerFinder>();
        EventProgressChanger changer = go.AddComponent<EventProgressChanger>();
        changer.n_ProgressToChange = progress;
        return changer;
    }

    // Scenery drawn in front of the player that goes behind them while they stand in its area.
    public static Obj_SpriteLayerChange LayerArea(string name, Vector3 position, int order, int orderWhileIn)
    {
        GameObject go = Thing(name, "PlayerFinder", position);
        Scenes.Trigger(go, new Vector2(2f, 3f));
        Obj_SpriteLayerChange change = go.AddComponent<Obj_SpriteLayerChange>();
        SpriteRenderer sprite = new GameObject(name + "_Sprite").AddComponent<SpriteRenderer>();
        sprite.transform.SetParent(go.transform, false);
        sprite.sortingOrder = order;
        change.spr = new[] { sprite };
        change.n_ToChangeLayer = new[] { orderWhileIn };
        return change;
    }

    // What a cutscene's clips switch through their events: an Obj_SetActiver receiver (its objects shown while
    // it is activated), an Obj_Disabler sending to its receiver, Obj_SetByAnim, and an object whose
    // Obj_DisabledSetActiverFalse deactivates a receiver and shows its objects when it goes off.
    public static Obj_SetActiver Receiver(string name, params GameObject[] objects)
    {
        GameObject go = Scenes.Inactive(name, null);
        Obj_SetActiver receiver = go.AddComponent<Obj_SetActiver>();
        receiver.e_Type = Obj_SetActiver.E_ActiverType.e_Receiver;
        receiver.b_SetTrueAtActive = true;
        receiver.b_SetTrueOnPlayer = true;
        receiver.obj = objects;
        return receiver;
    }

    public static Obj_Disabler Disabler(string name, params GameObject[] objects)
    {
        GameObject go = Scenes.Inactive(name, null);
        Obj_Disabler sender = go.AddComponent<Obj_Disabler>();
        GameObject target = new GameObject(name + "_Reciever");
        target.transform.SetParent(go.transform, false);
        sender.Reciever = target.AddComponent<Obj_Disabler>();
        sender.Reciever.objs = objects;
        return sender;
    }

    public static Obj_SetByAnim SetByAnim(params GameObject[] objects)
    {
        GameObject go = Scenes.Inactive("SetByAnim", null);
        Obj_SetByAnim setter = go.AddComponent<Obj_SetByAnim>();
        setter.objs = objects;
        return setter;
    }

    public static Obj_DisabledSetActiverFalse DisabledSetActiverFalse(Obj_SetActiver receiver, params GameObject[] toEnable)
    {
        GameObject go = Scenes.Inactive("Disabler(0)", null);
        Obj_DisabledSetActiverFalse disabled = go.AddComponent<Obj_DisabledSetActiverFalse>();
        disabled.setactiver = receiver;
        disabled.ObjToenable = toEnable;
        return disabled;
    }

    // A scene exit: the player walking into it (while in control) fades out to the next scene's start position.
    public static SceneMover Exit(string name, Vector3 position, string nextScene, int nextStartPos)
    {
        GameObject go = Thing(name, "PlayerFinder", position);
        Scenes.Trigger(go, new Vector2(1f, 3f));
        SceneMover exit = go.AddComponent<SceneMover>();
        exit.PosData.StartPos = go.transform;
        exit.str_NextSceneName = nextScene;
        exit.n_NextStartPos = nextStartPos;
        return exit;
    }

    // A building's door: with the player in front, Up opens it, and its clip's event (AnimFunc_Active) turns on
    // the exits inside; they go off again once the door is no longer open.
    public static BuildingDoorScript Door(string name, Vector3 position, string nextScene, int nextStartPos)
    {
        GameObject go = Thing(name, "PlayerFinder", position);
        go.AddComponent<Animator>();
        Scenes.Trigger(go, new Vector2(2f, 3f));
        go.AddComponent<PlayerFinder>();
        BuildingDoorScript door = go.AddComponent<BuildingDoorScript>();
        door.KeyExplainBox = KeyBox(go.transform, KEY.UP).gameObject;
        SceneMover inside = Exit(name + "_Exit", position, nextScene, nextStartPos);
        inside.transform.SetParent(go.transform, true);
        inside.gameObject.SetActive(false);
        door.SceneMover = new[] { inside.gameObject };
        return door;
    }

    // Two boundary movers joined to each other inside one scene: operating one fades the player over to the
    // other's start point, from where they walk (or jump) to its target point.
    public static BoundaryMover[] BoundaryPair(Vector3 startA, Vector3 targetA, Vector3 startB, Vector3 targetB)
    {
        BoundaryMover a = Boundary("BoundaryA", startA, targetA), b = Boundary("BoundaryB", startB, targetB);
        a.TargetBoundaryMover = b;
        b.TargetBoundaryMover = a;
        return new[] { a, b };
    }

    static BoundaryMover Boundary(string name, Vector3 start, Vector3 target)
    {
        GameObject go = Thing(name, "PlayerFinder", start);
        BoundaryMover mover = go.AddComponent<BoundaryMover>();
        mover.PosData.StartPos = go.transform;
        mover.PosData.TargetPos = new GameObject(name + "_Target").transform;
        mover.PosData.TargetPos.SetParent(go.transform, false);
        mover.PosData.TargetPos.position = target;
        mover.PosData.b_UseFadeInOut = true;
        return mover;
    }

    // An entrance cutscene on the scene's StartPosSetter (added before it starts): while the main progress is
    // still `progress`, the player comes in through its clip (the StartPosOperation turning them into their
    // soul form, held still, with the cutscene's music) instead of walking in; the clip's end calls AnimPlayed.
    public static void EntranceCutscene(StartPosSetter setter, int progress)
    {
        setter.anim = setter.gameObject.AddComponent<Animator>();
        setter.str_AnimName = "Entrance";
        setter.e_EventType = CinematicEventType.byMainProgress;
        setter.e_InEquality = e_InEquality.Same;
        setter.n_ProgressChecker = progress;
        CinematicEvent cinematic = setter.gameObject.AddComponent<CinematicEvent>();
        cinematic.bgmdata = new[] { new BGM_Manager.BGMData { str_FmodBGM_Loc = "event:/BGM/Cutscene" } };
        setter.startoper = setter.gameObject.AddComponent<StartPosOperation>();
        setter.startoper.cinem = cinematic;
    }

    // A camera zone pointing the camera at its target (instead of the player) while the player is inside.
    public static ForceCamTargetTrigger CamTargetZone(string name, Vector3 position, Vector3 target)
    {
        GameObject go = Thing(name, "Default", position);
        ForceCamTargetTrigger zone = go.AddComponent<ForceCamTargetTrigger>();
        zone.finder = Finder(go.transform, new Vector2(4f, 4f));
        zone.CamTarget = new GameObject(name + "_Target").transform;
        zone.CamTarget.SetParent(go.transform, false);
        zone.CamTarget.position = target;
        return zone;
    }

    // A camera zone moving the camera's view off the player by an offset while the player is inside.
    public static CamOffSetChanger CamOffsetZone(string name, Vector3 position, Vector2 offset)
    {
        GameObject go = Thing(name, "PlayerFinder", position);
        Scenes.Trigger(go, new Vector2(4f, 4f));
        CamOffSetChanger zone = go.AddComponent<CamOffSetChanger>();
        zone.finder = go.AddComponent<PlayerFinder>();
        zone.v_OffSetToChange = offset;
        return zone;
    }

    // A zoom event: StartZoomIn brings the camera in to f_EndMinSize, StartZoomOut takes it back to f_EndMaxSize.
    public static Event_ZoomInOut Zoom(float speed, float closest)
    {
        GameObject go = Scenes.Inactive("ZoomEvent", null);
        Event_ZoomInOut zoom = go.AddComponent<Event_ZoomInOut>();
        zoom.f_ZoomInSpeed = speed;
        zoom.f_ZoomOutSpeed = speed;
        zoom.f_EndMinSize = closest;
        return zoom;
    }
}

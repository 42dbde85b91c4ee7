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
        coin.str_SFX_GetLoc = "event:/SFX/Object/Coin_Get";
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
        BoxCollider2D area = go.AddComponent<BoxCollider2D>();
        area.size = new Vector2(1.5f, 0.5f);
        area.isTrigger = true;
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
        calc.upRightEnd.localPosition = new Vector3(1f, 1f, 0f);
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
        BoxCollider2D area = go.AddComponent<BoxCollider2D>();
        area.size = size;
        area.isTrigger = true;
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
        BoxCollider2D feet = go.AddComponent<BoxCollider2D>();
        feet.size = new Vector2(0.5f, 0.2f);
        feet.isTrigger = true;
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
}

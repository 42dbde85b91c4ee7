using UnityEngine;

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
        GameObject top = new GameObject("PlayerFinder");
        top.transform.SetParent(go.transform, false);
        top.transform.localPosition = new Vector3(0f, 0.5f, 0f);
        top.layer = LayerMask.NameToLayer("PlayerFinder");
        BoxCollider2D area = top.AddComponent<BoxCollider2D>();
        area.size = new Vector2(width, 0.6f);
        area.isTrigger = true;
        broken.finder = top.AddComponent<PlayerFinder>();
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

    // One of the player's attack hit boxes, taken from the player's pool (ObjectPooler_Player; one is made
    // when the player has none) and swung at a place: for its life time it damages what its area touches.
    public static AttackHitBox Swing(Vector3 position, int damage)
    {
        if (ObjectPooler_Player.current == null)
        {
            GameObject pool = Scenes.Inactive("ObjectPooler_Player", null);
            pool.AddComponent<ObjectPooler_Player>().AttackPrefab = new[] { HitBoxPrefab() };
            pool.SetActive(true);
        }
        GameObject go = ObjectPooler_Player.current.GetObject((AttackType)0);
        go.transform.position = position;
        AttackHitBox hit = go.GetComponent<AttackHitBox>();
        hit.n_Damage = damage;
        go.SetActive(true);
        return hit;
    }

    static GameObject HitBoxPrefab()
    {
        GameObject go = EngineLoop.CreatePrefab("AttackHitBox");
        AttackHitBox hit = go.AddComponent<AttackHitBox>();
        hit._Animator = go.AddComponent<Animator>();
        hit.Layer_AttackAble = LayerMask.GetMask("ObjMon_Hit", "Attack");
        hit.f_LifeTime = 0.2f;
        hit.DamageArea = new GameObject("DamageArea").transform;
        hit.DamageArea.SetParent(go.transform, false);
        hit.DamageArea.localScale = new Vector3(1.5f, 1f, 1f);
        return go;
    }
}

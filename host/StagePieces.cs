using UnityEngine;

// Stage pieces the player's moves meet, as a stage scene holds them: solid blocks (walls, ledges), thin
// platforms, stairs, water, a crate, a stone, a dummy monster, a form-change zone.
public static class StagePieces
{
    // A solid block of ground (walls and ledges are ground too: tag Ground on the Platform layer) with its
    // Platform_Base, by its bottom-left corner and size.
    public static Platform_Base Block(string name, float left, float bottom, float width, float height)
    {
        GameObject go = Stage.Ground(name, new Vector3(left + width * 0.5f, bottom + height * 0.5f, 0f), new Vector2(width, height));
        go.SetActive(false);
        Platform_Base platform = go.AddComponent<Platform_Base>();
        platform.boxcol = go.GetComponent<BoxCollider2D>();
        go.SetActive(true);
        return platform;
    }

    // A thin platform the player can drop through (Down + jump) and jump up through, by its top's middle.
    public static Platform_Base ThinPlatform(string name, float x, float top, float width)
    {
        Platform_Base platform = Block(name, x - width * 0.5f, top - 0.2f, width, 0.2f);
        platform.gameObject.SetActive(false);
        platform.tag = "Platformer_NonPass";
        platform.PlaformType = E_PlatformType.CanDownJump;
        platform.gameObject.SetActive(true);
        return platform;
    }

    // A zone that turns the player into the given form when it walks in (fading out and in), saving if asked.
    public static Event_PlayerForceChanger FormChangeZone(string name, float left, float width, PlayerMover.PlayerType form, bool autoSave)
    {
        GameObject go = Scenes.Inactive(name, null);
        go.transform.position = new Vector3(left + width * 0.5f, 1.5f, 0f);
        BoxCollider2D area = go.AddComponent<BoxCollider2D>();
        area.isTrigger = true;
        area.size = new Vector2(width, 3f);
        Event_PlayerForceChanger zone = go.AddComponent<Event_PlayerForceChanger>();
        zone.playerType = form;
        zone.b_UseAutoSave = autoSave;
        zone.f_FadeSpeedToChange = 2f;
        go.SetActive(true);
        return zone;
    }

    // Water the player walks on as Aide (tag Water on the Platform layer), by its top's middle.
    public static Platform_Base Water(string name, float x, float top, float width)
    {
        Platform_Base water = Block(name, x - width * 0.5f, top - 1f, width, 1f);
        water.tag = "Water";
        return water;
    }

    // A stone Aide pushes or carries (Object_Moveable on the Object layer), standing on the ground at x: ground
    // checkers under it, wall checkers at its sides, player finders around it.
    public static Object_Moveable Stone(string name, float x, float ground)
    {
        GameObject go = Scenes.Inactive(name, Scenes.Inactive("Objects", null).transform);
        go.SetActive(false);
        go.layer = LayerMask.NameToLayer("Object");
        go.tag = "Object_Moveable";
        go.transform.position = new Vector3(x, ground + 0.6f, 0f);
        go.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        go.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
        go.AddComponent<Animator>();
        Object_Moveable stone = go.AddComponent<Object_Moveable>();
        stone.OriginalPos = go.transform.position;
        stone.groundchecker = new[] { Part<GroundChecker>("GroundChecker0", go, "GroundChecker", 0f, -0.6f, 0.4f, 0.1f),
            Part<GroundChecker>("GroundChecker1", go, "GroundChecker", 0.5f, -0.6f, 0.1f, 0.1f), Part<GroundChecker>("GroundChecker2", go, "GroundChecker", -0.5f, -0.6f, 0.1f, 0.1f) };
        stone.wallchecker = new[] { Part<WallChecker>("WallChecker0", go, "Player_Operator", 0.65f, 0f, 0.1f, 0.8f),
            Part<WallChecker>("WallChecker1", go, "Player_Operator", -0.65f, 0f, 0.1f, 0.8f) };
        stone.playerchecker = new[] { Part<PlayerFinder>("PlayerFinder", go, "PlayerFinder", 0f, 0f, 6f, 2f) };
        stone.DamageNeedle = new[] { new GameObject("DamageNeedle") };
        stone.DamageNeedle[0].transform.SetParent(go.transform, false);
        stone.SFX_SlideObj = new GameObject("SFX_Slide");
        stone.SFX_SlideObj.transform.SetParent(go.transform, false);
        stone.SFX_SlideObj.SetActive(false);
        go.SetActive(true);
        go.transform.parent.gameObject.SetActive(true);
        return stone;
    }

    // A part of a piece with a trigger box of the given size at the given offset.
    static T Part<T>(string name, GameObject parent, string layer, float x, float y, float width, float height) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.layer = LayerMask.NameToLayer(layer);
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(width, height);
        return go.AddComponent<T>();
    }
}

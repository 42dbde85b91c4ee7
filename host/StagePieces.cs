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
}

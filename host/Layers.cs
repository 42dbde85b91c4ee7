using UnityEngine;

// The project's layer collision matrix (Unity's Physics 2D settings), applied once at start: the pairs of layers
// whose colliders neither block each other nor touch.
public static class Layers
{
    /// <summary>
    /// Physics2D's collision matrix is global, so these pairs hold in every scene until changed.
    /// The PlayerFinder loop passes false for Player_Hit, which turns that pair back on even if it
    /// was ignored before. The other calls only ever ignore.
    /// </summary>
    public static void Apply()
    {
        // The player's body passes through the platforms it may pass (Platform_Base switches a thin platform to
        // Platform_PlayerPass while the player jumps up through it or drops down from it).
        Ignore("Platform_PlayerPass", "Player_Physics", "Player_Physics_Evade", "Player_Physics_PassPlatform");
        // The player's ground checkers meet only what they stand on (GroundChecker reads these layers).
        for (int layer = 0; layer < 32; layer++)
            if (System.Array.IndexOf(Standable, LayerMask.LayerToName(layer)) < 0) Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("GroundChecker"), layer);
        // The areas that look for the player (PlayerFinder) see only its hit box.
        for (int i = 0; i < 32; i++)
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("PlayerFinder"), i, i != LayerMask.NameToLayer("Player_Hit"));
        // The player's body passes through monster bodies and is stopped by their blockers, a Blocker_Evadeable one
        // only while not rolling or dashing.
        Ignore("Monster_Physics", "Player_Physics", "Player_Physics_Evade", "Player_Physics_PassPlatform");
        Ignore("Monster_Physics_Evade", "Player_Physics", "Player_Physics_Evade", "Player_Physics_PassPlatform");
        // Only the evading body passes Blocker_Evadeable; the other player body layers still
        // collide with it.
        Ignore("Blocker_Evadeable", "Player_Physics_Evade");
        // Coins lie on the ground for the player's coin collecter to pick up; the body walks through them.
        Ignore("Coin", "Player_Physics", "Player_Physics_Evade", "Player_Physics_PassPlatform");
    }

    /// <summary>
    /// The ground checkers keep colliding with these layers; the loop in Apply ignores every other
    /// one.
    /// </summary>
    static readonly string[] Standable = { "Platform", "Platform_PlayerPass", "Object", "Monster_Physics", "Monster_Physics_Evade" };

    static void Ignore(string layer, params string[] others)
    {
        foreach (string other in others) Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer(layer), LayerMask.NameToLayer(other));
    }
}

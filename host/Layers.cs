using UnityEngine;

// The project's layer collision matrix (Unity's Physics 2D settings), applied once at start: the pairs of layers
// whose colliders neither block each other nor touch.
public static class Layers
{
    public static void Apply()
    {
        // The player's body passes through the platforms it may pass (Platform_Base switches a thin platform to
        // Platform_PlayerPass while the player jumps up through it or drops down from it).
        Ignore("Platform_PlayerPass", "Player_Physics", "Player_Physics_Evade", "Player_Physics_PassPlatform");
        // Areas that look for the player (PlayerFinder) see only its hit box, not its body, sensors or operators.
        Ignore("PlayerFinder", "Player_Physics", "Player_Physics_Evade", "Player_Physics_PassPlatform", "Player_Operator", "GroundChecker");
        // The player's ground sensors feel the ground, not the hazards standing on it.
        Ignore("GroundChecker", "Obstacle");
    }

    static void Ignore(string layer, params string[] others)
    {
        foreach (string other in others) Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer(layer), LayerMask.NameToLayer(other));
    }
}

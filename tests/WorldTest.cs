using UnityEngine;

// Base of the world's tests: the player's attack, a scene reload and the wait for the player after a scene change.
public abstract class WorldTest : GameTest
{
    // X swings the current weapon; the swing's clip spawns the hit box (its event, called here as the clip would).
    protected static void Attack()
    {
        Press(KeyCode.X);
        Player._Attacker.BasicLandAttack();
        EngineLoop.Run(40);
    }

    protected static void ReloadScene()
    {
        // Loading the scene again rebuilds it from the saved data, and one step lets the load take
        // place.
        SceneLoader.loadScene(ActiveScene);
        EngineLoop.Step();
    }

    protected static void RunUntilPlayable(string scene)
    {
        // This waits for the scene name, then two more steps, then until the player takes input,
        // with each wait capped at 300 steps.
        for (int i = 0; i < 300 && ActiveScene != scene; i++) EngineLoop.Step();
        EngineLoop.Run(2);
        for (int i = 0; i < 300 && !Player.b_CanGetInput; i++) EngineLoop.Step();
    }
}

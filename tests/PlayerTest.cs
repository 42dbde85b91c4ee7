using System;
using UnityEngine;

// Base of the player's tests: a new game with the abilities the player has gained (PlayerStatus.SetAbilityTrue,
// as the game grants them), keys held and let go, frames run until something happens.
public abstract class PlayerTest : GameTest
{
    protected static PlayerMover Mover { get { return Player._Mover; } }
    protected static PlayerAttacker Attacker { get { return Player._Attacker; } }
    protected static PlayerStatus Status { get { return Player._Status; } }
    protected static PlayerData Data { get { return Singleton<StaticDataManager>.Instance.playerstatusdata; } }
    protected static Vector3 Position { get { return Player.transform.position; } }

    protected static void NewGameWith(params int[] abilities)
    {
        // Abilities are granted after NewGame, on the fresh game.
        NewGame();
        foreach (int ability in abilities) Status.SetAbilityTrue(ability);
    }

    // The weapons the player gains (as NPC_StatusIncreaser.GainWeapon gives them).
    protected static void GainWeapons(params e_WeaponType[] weapons)
    {
        foreach (e_WeaponType weapon in weapons) Status.SetWeaponTrue((int)weapon);
        // CheckWeapon follows the flags so the status takes up the gained weapons.
        Status.CheckWeapon();
    }

    protected static void Hold(KeyCode key) { Input.SetKey(key, true); }
    protected static void Release(KeyCode key) { Input.SetKey(key, false); }

    // A key pressed for one frame, then let go.
    protected static void Tap(KeyCode key) { Press(key, 1); }

    // Runs frames until the condition holds (at most the given frames); says whether it did.
    protected static bool RunUntil(Func<bool> condition, int frames = 300)
    {
        // The condition is checked before each step, so with 0 frames it is only checked once.
        for (int i = 0; i < frames && !condition(); i++) EngineLoop.Step();
        // Checked once more, so a condition met on the last step still counts.
        return condition();
    }

    /// <summary>
    /// Looks only at the animator's base layer, index 0.
    /// </summary>
    protected static bool Playing(string state) { return Player._Animator.GetCurrentAnimatorStateInfo(0).IsName(state); }
}

/*
 * Checks switches and the scene item manager. A struck switch toggles its bridge, and its state
 * survives reloading the scene. Items spawn with ids, and one the manager has blocked comes back
 * broken. A floor switch stays on while the player or a stone is on it, and a switch sends a
 * moving platform to its target. A reload rebuilds every object, so BridgeSwitch is called again
 * after each ReloadScene to read the saved state back.
 */
using UnityEngine;
using Xunit;

public class SwitchTests : WorldTest
{
    /// <summary>
    /// Builds the bridge, a switch 1.8 units right of the player wired to it, and a scene item
    /// manager that lists the switch; 40 frames let them settle before the switch is returned.
    /// </summary>
    static Object_Base BridgeSwitch(out GameObject bridge)
    {
        bridge = World.Thing("Bridge", "Platform", Player.transform.position + new Vector3(6f, 2f, 0f));
        bridge.AddComponent<BoxCollider2D>();
        Object_Base sw = World.Switch("Switch", Player.transform.position + new Vector3(1.8f, 0.75f, 0f), bridge);
        World.SceneItems(World.CratePrefab(1), new Vector3[0], 10, new[] { sw }, 40).gameObject.SetActive(true);
        sw.gameObject.SetActive(true);
        EngineLoop.Run(40);
        return sw;
    }

    [Fact]
    public void HittingASwitchTurnsItsItemsOnAndTheStateComesBackWithTheScene()
    {
        NewGame();
        GameObject bridge;
        Object_Base sw = BridgeSwitch(out bridge);
        Assert.False(bridge.activeSelf);

        // Attack strikes the switch within reach, turning it on, showing the bridge and playing
        // the On state.
        Attack();
        Assert.True(sw.b_isSwitchOn);
        Assert.True(bridge.activeSelf);
        Assert.True(sw._Anim.GetCurrentAnimatorStateInfo(0).IsName("On"));

        // After the reload the rebuilt switch must come back on; a second strike turns it off, and
        // that state also survives a reload.
        ReloadScene();
        sw = BridgeSwitch(out bridge);
        Assert.True(sw.b_isSwitchOn, "the saved state is restored");
        Assert.True(bridge.activeSelf);

        Attack();
        Assert.False(bridge.activeSelf);
        ReloadScene();
        sw = BridgeSwitch(out bridge);
        Assert.False(sw.b_isSwitchOn);
        Assert.False(bridge.activeSelf);
    }

    [Fact]
    public void TheSceneItemManagerSpawnsItsItemsAndOneItHasBlockedComesBackBroken()
    {
        NewGame();
        Vector3[] places = { new Vector3(8f, 0f, 0f), new Vector3(12f, 0f, 0f) };
        SceneItemManager items = World.SceneItems(World.CratePrefab(2), places, 20, new Object_Base[0], 0);
        items.gameObject.SetActive(true);
        EngineLoop.Run(40);
        Object_Base second = items.itemdata[0].posdata[1].tr_itempos.GetComponentInChildren<Object_Base>();
        // The id is group 0 × 1000 plus position 1, which gives 1 for the second position.
        Assert.Equal(1000 * 0 + 1, second.MySpawnID);
        Assert.Equal(2, second.n_CurrentHPCount);

        // Blocking position 1 before the reload makes its crate come back destroyed with its
        // collider off, while the crate at position 0 comes back idle.
        items.SetCanSpawnFalse(1);
        ReloadScene();
        items = World.SceneItems(World.CratePrefab(2), places, 20, new Object_Base[0], 0);
        items.gameObject.SetActive(true);
        EngineLoop.Run(40);
        Object_Base first = items.itemdata[0].posdata[0].tr_itempos.GetComponentInChildren<Object_Base>();
        second = items.itemdata[0].posdata[1].tr_itempos.GetComponentInChildren<Object_Base>();
        Assert.Equal(Object_Base.ObjectState.Idle, first.e_state);
        Assert.Equal(Object_Base.ObjectState.Destroyed, second.e_state);
        Assert.False(second.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void AFloorSwitchWorksWhileThePlayerStandsOnItAndUndoesWhenLeft()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        GameObject light = World.Thing("Light", "Default", at + new Vector3(3f, 3f, 0f));
        light.SetActive(false);
        GameObject gate = World.Thing("Gate", "Platform", at + new Vector3(8f, 1f, 0f));
        gate.SetActive(true);
        Obj_Switch_ObjOn sw = World.FloorSwitch("FloorSwitch", at + new Vector3(2f, 0.25f, 0f), new[] { light }, new[] { gate }, new[] { at + new Vector3(8f, 4f, 0f) });
        sw.b_UseObjOn = true;
        // The ray starts 0.75 above the switch and reaches 0.3 units on the Object layer, so an
        // object resting on the switch is detected as well as the player.
        GroundRayCastScript ray = new GameObject("StoneRay").AddComponent<GroundRayCastScript>();
        ray.transform.SetParent(sw.transform, false);
        ray.transform.localPosition = new Vector3(0f, 0.75f, 0f);
        ray.f_Length = 0.3f;
        ray.layer = LayerMask.GetMask("Object");
        sw.groundraycast = new[] { ray };
        sw.gameObject.SetActive(true);
        EngineLoop.Run(5);
        Assert.False(light.activeSelf);

        // Walks right one frame at a time, up to 60 frames, until the switch reports the player on
        // it.
        for (int i = 0; i < 60 && !sw.b_isPlayerOn; i++) Press(KeyCode.RightArrow, 1);
        EngineLoop.Run(40);
        Assert.True(sw.b_isSwitchOn);
        Assert.True(light.activeSelf);
        // While the switch is on, the light shows and the gate moves from 1 to 4 units above the
        // start.
        Assert.Equal(at.y + 4f, gate.transform.position.y, 2);

        // Walking on leaves the switch, which undoes both the light and the gate.
        Press(KeyCode.RightArrow, 30);
        EngineLoop.Run(40);
        Assert.False(sw.b_isSwitchOn);
        Assert.False(light.activeSelf);
        Assert.Equal(at.y + 1f, gate.transform.position.y, 2);

        // A stone placed on the switch keeps it on without the player.
        StagePieces.Stone("Stone", at.x + 2f, at.y);
        EngineLoop.Run(10);
        Assert.True(sw.b_isSwitchOn, "a stone holds it down");
        Assert.True(light.activeSelf);
    }

    [Fact]
    public void ASwitchSendsItsMovingPlatformToTheOnTarget()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        Platform_Moving lift = World.MovingPlatform("Lift", Platform_Moving.E_Platform_MovingType.e_Switch, at + new Vector3(6f, 1f, 0f), at + new Vector3(6f, 5f, 0f), at + new Vector3(10f, 5f, 0f));
        lift.gameObject.SetActive(true);
        Object_Base sw = World.Switch("LiftSwitch", at + new Vector3(1.8f, 0.75f, 0f), lift.gameObject);
        // Toggling objects and saving are turned off, so the switch only moves the platform, to
        // target 1 when on and -1 when off.
        sw.b_UseSwitchActive = false;
        sw.b_UseSwitchSave = false;
        sw.b_UseSwitchMovePlatform = true;
        sw.n_SetMovePlatformTarget_Positive = 1;
        sw.n_SetMovePlatformTarget_Negative = -1;
        sw.gameObject.SetActive(true);
        EngineLoop.Run(90);
        // 90 frames without a strike leave the lift at its first point.
        Assert.Equal(at.y + 1f, lift.transform.position.y, 2);

        Attack();
        EngineLoop.Run(80);
        // After the strike the lift reaches its second point within 80 frames.
        Assert.Equal(at + new Vector3(6f, 5f, 0f), lift.transform.position);
        Assert.True(sw.b_isSwitchOn);
    }
}

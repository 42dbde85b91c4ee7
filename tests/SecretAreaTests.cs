/*
 * Walks the player into trigger areas and checks what those areas switch on and off. A secret
 * room's cover hides while the player is inside, returns fully opaque outside, and the room's id
 * is recorded once on the world map. A walled secret grows the player's wall mask and blacks out
 * around it. Story gates swap which objects show as progress changes, and cutscene receivers,
 * disablers and animation setters show and hide objects. A layer area changes a pillar's sorting
 * order. WalkRightTo is the movement helper the area tests share.
 */
using UnityEngine;
using Xunit;

public class SecretAreaTests : WorldTest
{
    /// <summary>
    /// Presses right one frame at a time until the player's x reaches the target, giving up after
    /// 120 presses so a blocked player cannot keep the loop running.
    /// </summary>
    static void WalkRightTo(float x)
    {
        for (int i = 0; i < 120 && Player.transform.position.x < x; i++) Press(KeyCode.RightArrow, 1);
    }

    [Fact]
    public void EnteringASecretAreaRevealsItAndRecordsItOnTheMap()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        // Secret area id 7 sits 5 units right and 1.5 up of the player; its first listed object is
        // the cover the assertions follow.
        Obj_SetActiver secret = World.SecretArea("SecretRoom", at + new Vector3(5f, 1.5f, 0f), 7, false);
        secret.gameObject.SetActive(true);
        GameObject cover = secret.obj[0];
        EngineLoop.Run(30);
        Assert.True(cover.activeSelf);
        Assert.Equal(1f, cover.GetComponent<SpriteRenderer>().color.a);

        // Walking to 5 units right puts the player inside the area; 30 more frames let the reveal
        // finish.
        WalkRightTo(at.x + 5f);
        EngineLoop.Run(30);
        Assert.True(secret.b_Active);
        Assert.True(Singleton<UserData_WorldMap>.Instance.CheckVisitSecretArea(7));
        Assert.False(cover.activeSelf);

        // Walking on to 9 units right leaves the area, which is expected to undo the reveal but
        // keep the map record.
        WalkRightTo(at.x + 9f);
        EngineLoop.Run(30);
        Assert.False(secret.b_Active);
        Assert.True(cover.activeSelf);
        Assert.Equal(1f, cover.GetComponent<SpriteRenderer>().color.a);
        // Entering once leaves exactly one id, 7, in the visited list, with no duplicate from
        // leaving.
        Assert.Equal(new[] { 7 }, Singleton<UserData_WorldMap>.Instance.GetSecretArea());
    }

    [Fact]
    public void AWalledSecretOpensThePlayersMaskAndBlacksOutAroundThem()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        MaskingManager masking = World.Masking();
        masking.gameObject.SetActive(true);
        // The same kind of area built with true as its last argument is the walled kind, linked to
        // the masking manager built above.
        Obj_SetActiver secret = World.SecretArea("SecretWall", at + new Vector3(5f, 1.5f, 0f), 8, true);
        secret.gameObject.SetActive(true);
        WallMaskEffector mask = Player._Effector.wallMaskEffector;

        WalkRightTo(at.x + 5f);
        EngineLoop.Run(60);
        // After 60 frames inside, the mask has reached its target scale of 5 on every axis and the
        // blackout is fully opaque.
        Assert.Equal(5f, mask.f_TargetScale);
        Assert.Equal(Vector3.one * 5f, mask.transform.localScale);
        Assert.True(masking.secretBlack.b_isBlackOut);
        Assert.Equal(1f, masking.secretBlack.sprr_BlackOut.color.a);

        WalkRightTo(at.x + 9f);
        EngineLoop.Run(60);
        // Leaving shrinks the mask to zero and brings the blackout alpha back to 0.
        Assert.Equal(Vector3.zero, mask.transform.localScale);
        Assert.False(masking.secretBlack.b_isBlackOut);
        Assert.Equal(0f, masking.secretBlack.sprr_BlackOut.color.a);
    }

    [Fact]
    public void StoryGatesShowTheirObjectsOnceTheStoryMovesOn()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        GameObject bridge = World.Thing("Bridge", "Platform", at + new Vector3(10f, 0f, 0f));
        bridge.SetActive(true);
        GameObject guard = World.Thing("Guard", "Default", at + new Vector3(12f, 0f, 0f));
        guard.SetActive(true);
        // The bridge is gated on progress 0 with Same and the guard on progress 1 with LessThan;
        // at the starting progress the bridge is expected hidden and the guard shown.
        World.StoryGates(World.ByProgress(0, e_InEquality.Same, bridge), World.ByProgress(1, e_InEquality.LessThan, guard)).gameObject.SetActive(true);
        // Crossing this area, 4 units right, sets story progress to 1, which flips both gates.
        World.ProgressArea("StoryTrigger", at + new Vector3(4f, 1.5f, 0f), 1).gameObject.SetActive(true);
        EngineLoop.Run(2);
        Assert.False(bridge.activeSelf);
        Assert.True(guard.activeSelf);

        WalkRightTo(at.x + 4f);
        EngineLoop.Run(2);
        Assert.Equal(1, Singleton<StaticDataManager>.Instance.n_Progress);
        Assert.True(bridge.activeSelf);
        Assert.False(guard.activeSelf);
    }

    [Fact]
    public void CutsceneEventsShowAndHideTheirObjects()
    {
        NewGame();
        GameObject door = World.Thing("Door", "Platform", Vector3.zero), rubble = World.Thing("Rubble", "Default", Vector3.zero);
        GameObject boss = World.Thing("Boss", "Default", Vector3.zero), exit = World.Thing("Exit", "Default", Vector3.zero);
        Obj_SetActiver receiver = World.Receiver("BossRoomDoor", door);
        Obj_Disabler disabler = World.Disabler("Disabler", boss);
        Obj_SetByAnim setter = World.SetByAnim(rubble);
        // This object is tied to the receiver and the exit, and its own deactivation is expected
        // to switch the receiver off and show the exit.
        Obj_DisabledSetActiverFalse onDisable = World.DisabledSetActiverFalse(receiver, exit);
        foreach (Component c in new Component[] { receiver, disabler, setter, onDisable }) c.gameObject.SetActive(true);
        EngineLoop.Run(2);
        Assert.False(door.activeSelf);

        // These calls do what a cutscene event would do; one step lets them take effect.
        receiver.Activer_True();
        disabler.SendActive();
        EngineLoop.Step();
        Assert.True(door.activeSelf);
        Assert.True(boss.activeSelf);

        setter.ObjSetByAnim(0);
        disabler.SendDisable();
        // Turning this object off drives the receiver's reset, the hidden door and the shown exit
        // checked below.
        onDisable.gameObject.SetActive(false);
        EngineLoop.Step();
        Assert.True(rubble.activeSelf);
        Assert.False(boss.activeSelf);
        Assert.False(receiver.b_Active);
        Assert.False(door.activeSelf);
        Assert.True(exit.activeSelf);
    }

    [Fact]
    public void SceneryInFrontGoesBehindThePlayerWhileTheyAreInItsArea()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        // Sorting order 10 applies outside the area and -10 inside it, so the pillar draws behind
        // the player only while they stand in it.
        Obj_SpriteLayerChange pillar = World.LayerArea("Pillar", at + new Vector3(3f, 1.5f, 0f), 10, -10);
        pillar.gameObject.SetActive(true);
        PlayerMaskController mask = Player.GetComponent<PlayerMaskController>();
        EngineLoop.Step();
        WalkRightTo(at.x + 3f);
        EngineLoop.Step();
        Assert.Equal(-10, pillar.spr[0].sortingOrder);
        // OnPlayerWallMask sets the mask's target scale directly, and OffPlayerWallMask sets it
        // back to 0 and clears isPlayerMaskON.
        mask.OnPlayerWallMask(3f);
        Assert.Equal(3f, Player._Effector.wallMaskEffector.f_TargetScale);

        WalkRightTo(at.x + 6f);
        EngineLoop.Step();
        Assert.Equal(10, pillar.spr[0].sortingOrder);
        mask.OffPlayerWallMask();
        Assert.Equal(0f, Player._Effector.wallMaskEffector.f_TargetScale);
        Assert.False(mask.isPlayerMaskON);
    }
}

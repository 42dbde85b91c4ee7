/*
 * Checks ProCamera2D targets and offsets while the player walks through camera zones, and the
 * camera's z during a zoom event. Walking presses right one frame at a time until a given x,
 * capped at 120 presses.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class CameraZoneTests : WorldTest
{
    static ProCamera2D Cam { get { return ProCamera2D.Instance; } }

    static void WalkRightTo(float x)
    {
        for (int i = 0; i < 120 && Player.transform.position.x < x; i++) Press(KeyCode.RightArrow, 1);
    }

    [Fact]
    public void ACameraZoneHoldsTheCameraOnItsTargetWhileThePlayerIsInside()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        ForceCamTargetTrigger zone = World.CamTargetZone("BossView", at + new Vector3(5f, 1.5f, 0f), at + new Vector3(8f, 4f, 0f));
        zone.gameObject.SetActive(true);
        EngineLoop.Step();
        // Before the player enters, the player's own transform is the first camera target.
        Assert.Same(Player.transform, Cam.CameraTargets[0].TargetTransform);

        WalkRightTo(at.x + 5f);
        EngineLoop.Step();
        Assert.Single(Cam.CameraTargets);
        // Inside the zone the camera has a single target, the zone's CamTarget, which replaces the
        // player instead of being added.
        Assert.Same(zone.CamTarget, Cam.CameraTargets[0].TargetTransform);

        WalkRightTo(at.x + 9f);
        EngineLoop.Step();
        Assert.Single(Cam.CameraTargets);
        Assert.Same(Player.transform, Cam.CameraTargets[0].TargetTransform);
        // Past the zone's far corner at +8, the player is again the only target and the zone's
        // b_isSetted flag is cleared.
        Assert.False(zone.b_isSetted);
    }

    [Fact]
    public void AnOffsetZoneShiftsTheViewWhileThePlayerIsInsideAndPutsItBack()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        World.CamOffsetZone("LookUp", at + new Vector3(5f, 1.5f, 0f), new Vector2(0f, 3f)).gameObject.SetActive(true);
        WalkRightTo(at.x + 5f);
        EngineLoop.Step();
        // The target offset is (0, 3) while the player is inside and zero again once they are past
        // x + 9.
        Assert.Equal(new Vector2(0f, 3f), Cam.CameraTargets[0].TargetOffset);
        WalkRightTo(at.x + 9f);
        EngineLoop.Step();
        Assert.Equal(Vector2.zero, Cam.CameraTargets[0].TargetOffset);
    }

    [Fact]
    public void TheZoomEventBringsTheCameraInAndBackOut()
    {
        NewGame();
        Event_ZoomInOut zoom = World.Zoom(0.25f, -15f);
        zoom.gameObject.SetActive(true);
        // The camera starts at z -20. Zooming in reaches the halfway value -17.5 after 10 frames
        // and -15 after 30. Zooming out returns to -20, and each flag is cleared when its move
        // ends.
        Assert.Equal(-20f, Cam.transform.position.z);
        zoom.StartZoomIn();
        EngineLoop.Run(10);
        Assert.Equal(-17.5f, Cam.transform.position.z, 3);
        EngineLoop.Run(20);
        Assert.Equal(-15f, Cam.transform.position.z, 3);
        Assert.False(zoom.b_IsZoomIn);
        zoom.StartZoomOut();
        EngineLoop.Run(30);
        Assert.Equal(-20f, Cam.transform.position.z, 3);
        Assert.False(zoom.b_IsZoomOut);
    }
}

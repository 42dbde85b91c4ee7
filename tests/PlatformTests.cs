/*
 * Builds platforms with World helpers next to the player in a new game and steps the engine frame
 * by frame. The tests cover a lift that carries the player along its points, a crumbling platform
 * that warns, vanishes and comes back, a stair whose layer makes it solid or passable depending on
 * where the player is, and a floor that deals damage on a timer.
 */
using UnityEngine;
using Xunit;

public class PlatformTests : WorldTest
{
    /// <summary>
    /// Places the player 1.5 above the given top and runs 30 frames so they land.
    /// </summary>
    static void DropPlayerOnto(Vector3 top)
    {
        Player.transform.position = top + Vector3.up * 1.5f;
        EngineLoop.Run(30);
    }

    [Fact]
    public void AMovingPlatformTravelsItsPointsInTurnCarryingThePlayer()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        Platform_Moving lift = World.MovingPlatform("Lift", Platform_Moving.E_Platform_MovingType.e_Always, at + new Vector3(0f, 2f, 0f), at + new Vector3(0f, 5f, 0f), at + new Vector3(6f, 5f, 0f));
        lift.gameObject.SetActive(true);
        // One step first, so the lift is at its start before the player is dropped on it.
        EngineLoop.Step();
        DropPlayerOnto(lift.transform.position);
        // The player becomes a child of the lift, so the offset taken here must stay fixed at
        // every stop.
        Assert.Same(lift.transform, Player.transform.parent);
        Vector3 offset = Player.transform.position - lift.transform.position;

        // The expected order is 5 up, across to (6, 5), straight back to (0, 2), then 5 up again.
        // After its last point the lift goes straight back to the first one instead of retracing
        // its path. Each leg may take at most 120 steps.
        foreach (Vector3 point in new[] { at + new Vector3(0f, 5f, 0f), at + new Vector3(6f, 5f, 0f), at + new Vector3(0f, 2f, 0f), at + new Vector3(0f, 5f, 0f) })
        {
            for (int i = 0; i < 120 && lift.transform.position != point; i++) EngineLoop.Step();
            Assert.Equal(point, lift.transform.position);
            Assert.Equal(lift.transform.position + offset, Player.transform.position);
        }
    }

    [Fact]
    public void ACrumblingPlatformWarnsVanishesUnderThePlayerAndComesBack()
    {
        NewGame();
        Vector3 ground = Player.transform.position;
        Platform_Disappeared platform = World.CrumblingPlatform("Crumbling", ground + new Vector3(0f, 2f, 0f));
        platform.gameObject.SetActive(true);
        EngineLoop.Step();
        DropPlayerOnto(platform.transform.position);
        // Right after landing, the animator is in Alert and the platform is still there.
        Assert.True(platform._Anim.GetCurrentAnimatorStateInfo(0).IsName("Alert"));
        Assert.True(platform.b_isAppered);

        // 40 frames later the platform is gone with its collider off. After 30 more frames the
        // player has fallen back to ground height.
        EngineLoop.Run(40);
        Assert.False(platform.b_isAppered);
        Assert.False(platform.GetComponent<BoxCollider2D>().enabled);
        EngineLoop.Run(30);
        Assert.Equal(ground.y, Player.transform.position.y, 2);

        // After 100 more frames the platform is back, collider on, in the Appeared state.
        EngineLoop.Run(100);
        Assert.True(platform.b_isAppered);
        Assert.True(platform.GetComponent<BoxCollider2D>().enabled);
        Assert.True(platform._Anim.GetCurrentAnimatorStateInfo(0).IsName("Appeared"));

        // With b_UseResetPlayerOn set, the platform is still there 30 frames after landing and
        // gone 50 frames later.
        platform.b_UseResetPlayerOn = true;
        DropPlayerOnto(platform.transform.position);
        Assert.True(platform.b_isAppered, "with the timer reset it still holds the player a while");
        EngineLoop.Run(50);
        Assert.False(platform.b_isAppered);
    }

    [Fact]
    public void AStairIsSolidWhereThePlayerIsOnItsSlopeAndPassableElsewhere()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        Platform_StairUpDownCalc stair = World.Stair("Stair", at + new Vector3(1f, 0f, 0f), at + new Vector3(7f, 3f, 0f));
        stair.gameObject.SetActive(true);
        EngineLoop.Step();
        Assert.False(stair.b_PlayerInArea);
        // While the player is outside its area, the stair sits on the Platform_PlayerPass layer.
        Assert.Equal("Platform_PlayerPass", LayerMask.LayerToName(stair.gameObject.layer));

        // The player steps right one frame at a time until reaching 1.5 past the start, with a cap
        // on the loop. There the layer is Platform.
        for (int i = 0; i < 30 && Player.transform.position.x < at.x + 1.5f; i++) Press(KeyCode.RightArrow, 1);
        Assert.True(stair.b_PlayerInArea);
        Assert.Equal("Platform", LayerMask.LayerToName(stair.gameObject.layer));

        // At 5 past the start the player is still in the area, yet the layer is
        // Platform_PlayerPass again, so b_PlayerInArea alone does not set the layer.
        for (int i = 0; i < 60 && Player.transform.position.x < at.x + 5f; i++) Press(KeyCode.RightArrow, 1);
        Assert.True(stair.b_PlayerInArea);
        Assert.Equal("Platform_PlayerPass", LayerMask.LayerToName(stair.gameObject.layer));
        for (int i = 0; i < 60 && Player.transform.position.x < at.x + 8f; i++) Press(KeyCode.RightArrow, 1);
        Assert.False(stair.b_PlayerInArea);
    }

    [Fact]
    public void ADamageFloorHurtsOnItsTimerWhileThePlayerStandsOnIt()
    {
        NewGame();
        PlayerData data = Singleton<StaticDataManager>.Instance.playerstatusdata;
        int hp = data.n_CurrentHP;
        // The floor sits 0.25 below the player's position. The asserts expect no damage after 20
        // frames, 5 damage after 40 frames and 10 damage after 70 frames.
        Platform_Base thorns = World.DamageFloor("Thorns", Player.transform.position + new Vector3(0f, -0.25f, 0f), 3f, 5, 0.5f);
        thorns.gameObject.SetActive(true);
        EngineLoop.Run(20);
        Assert.True(thorns.b_isPlayerOn);
        Assert.Equal(hp, data.n_CurrentHP);
        EngineLoop.Run(20);
        Assert.Equal(hp - 5, data.n_CurrentHP);
        EngineLoop.Run(30);
        Assert.Equal(hp - 10, data.n_CurrentHP);
    }
}

/*
 * Covers hazards the player and monsters meet: spikes for player or monster only, a waterfall,
 * timed and area on-off objects, a rotator and two movers, and a death wall that chases. Each test
 * places its hazards with the World or Monsters helpers and steps frames. It then reads HP from
 * the shared player data, along with positions and active flags.
 */
using UnityEngine;
using Xunit;

public class HazardTests : WorldTest
{
    static int HP { get { return Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentHP; } }

    static void WalkRightTo(float x)
    {
        for (int i = 0; i < 120 && Player.transform.position.x < x; i++) Press(KeyCode.RightArrow, 1);
    }

    [Fact]
    public void SpikesHurtThePlayerOnceACooldownButMonsterOnlyOnesDoNot()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        ObstacleBase spikes = World.Spikes("Spikes", at + new Vector3(2f, 0.3f, 0f), ObstacleType.OnlyPlayer, 10);
        ObstacleBase monsterSpikes = World.Spikes("MonsterSpikes", at + new Vector3(6f, 0.3f, 0f), ObstacleType.OnlyMonster, 10);
        spikes.gameObject.SetActive(true);
        monsterSpikes.gameObject.SetActive(true);
        // 70 frames let the stage settle before HP is sampled as the baseline.
        EngineLoop.Run(70);
        int hp = HP;

        // Walks right until the first hit, which takes exactly 10. Forty more frames in the spikes
        // take nothing more.
        for (int i = 0; i < 60 && HP == hp; i++) Press(KeyCode.RightArrow, 1);
        Assert.Equal(hp - 10, HP);
        EngineLoop.Run(40);
        Assert.Equal(hp - 10, HP);

        // In the monster-only spikes at +6.5 the player counts as inside and on the ground. At
        // most one more 10-point hit comes from the first spikes on the way, and 70 frames
        // standing there cost nothing.
        WalkRightTo(at.x + 6.5f);
        EngineLoop.Run(70);
        Assert.True(monsterSpikes.b_IsPlayerIn);
        Assert.True(Player._Mover._GroundChecker[0].b_isOnGround, "standing in spikes is standing on the ground");
        Assert.True(HP >= hp - 20, "no more than one more hit from the first spikes on the way out");
        int left = HP;
        EngineLoop.Run(70);
        Assert.Equal(left, HP);
    }

    [Fact]
    public void MonsterSpikesHurtMonstersAndPlayerOnlySpikesSpareThem()
    {
        NewGame();
        World.Spikes("MonsterSpikes", new Vector3(20f, 0.3f, 0f), ObstacleType.OnlyMonster, 10).gameObject.SetActive(true);
        World.Spikes("PlayerSpikes", new Vector3(30f, 0.3f, 0f), ObstacleType.OnlyPlayer, 10).gameObject.SetActive(true);
        // Each monster is built at the x of one spike strip. After 10 frames only the one on
        // monster spikes has lost HP.
        MonsterBase caught = Monsters.Build("Caught", new Vector3(20f, 0.5f, 0f), Monsters.Kind.Patrol);
        MonsterBase spared = Monsters.Build("Spared", new Vector3(30f, 0.5f, 0f), Monsters.Kind.Patrol);
        EngineLoop.Run(10);
        Assert.True(caught.n_CurHP < caught.n_MaxHP);
        Assert.Equal(spared.n_MaxHP, spared.n_CurHP);
    }

    [Fact]
    public void AWaterfallSweepsThePlayerAwayFromItsCenterAndTakesTheControlsForAMoment()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        World.Waterfall("Waterfall", at + new Vector3(2f, 2f, 0f), 300f).gameObject.SetActive(true);
        EngineLoop.Run(5);
        // Walks to x + 1.3, then keeps pressing right for up to ten frames until input is taken.
        // At that point the player moves right faster than 5, and 30 frames later has control back
        // beyond x + 4.
        WalkRightTo(at.x + 1.3f);
        for (int i = 0; i < 10 && Player.b_CanGetInput; i++) Press(KeyCode.RightArrow, 1);
        Assert.False(Player.b_CanGetInput);
        Assert.True(Player._Mover._Rigidbody.velocity.x > 5f);
        EngineLoop.Run(30);
        Assert.True(Player.b_CanGetInput);
        Assert.True(Player.transform.position.x > at.x + 4f, "carried through by the water");
    }

    [Fact]
    public void TimedHazardsComeAndGoAndAreaHazardsFollowThePlayer()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        GameObject flame = World.Thing("Flame", "Obstacle", at + new Vector3(20f, 0f, 0f));
        Object_OnOff timed = World.OnOff("FlameTimer", Object_OnOff.E_OnOffType.Time, flame);
        timed.gameObject.SetActive(true);
        GameObject trap = World.Thing("Trap", "Obstacle", at + new Vector3(6f, 0f, 0f));
        Object_OnOff area = World.OnOff("TrapArea", Object_OnOff.E_OnOffType.AreaPlayerOn, trap);
        // The player check area is one finder built on the area's transform. It is set before the
        // area is moved to x + 3 and activated.
        area.Tr_PlayerCheckArea = new[] { World.Finder(area.transform, new Vector2(2f, 3f)).transform };
        area.transform.position = at + new Vector3(3f, 1f, 0f);
        area.gameObject.SetActive(true);

        // The flame is on at 40 frames, off with the Off state by 100, and on again by 135. The
        // trap stays off until the player reaches x + 3 and is off again at x + 5.
        EngineLoop.Run(40);
        Assert.True(flame.activeSelf);
        Assert.False(trap.activeSelf);
        EngineLoop.Run(60);
        Assert.False(flame.activeSelf);
        Assert.True(timed._Anim.GetCurrentAnimatorStateInfo(0).IsName("Off"));
        EngineLoop.Run(35);
        Assert.True(flame.activeSelf);

        WalkRightTo(at.x + 3f);
        EngineLoop.Run(2);
        Assert.True(trap.activeSelf);
        WalkRightTo(at.x + 5f);
        EngineLoop.Run(2);
        Assert.False(trap.activeSelf);
    }

    [Fact]
    public void RotatorsTurnWithLevelPlatformsAndMoversLoop()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        Object_Rotate rotator = World.Rotator("Rotator", at + new Vector3(10f, 3f, 0f), 90f);
        Obj_CyclelyMove cycler = World.Cycler("Saw", at + new Vector3(-6f, 1f, 0f), at + new Vector3(-2f, 1f, 0f), 10f);
        Obj_UpDown updown = World.UpDown("Piston", at + new Vector3(-8f, 1f, 0f), 5f, 0.5f);
        foreach (Component c in new Component[] { rotator, cycler, updown }) c.gameObject.SetActive(true);
        EngineLoop.Run(60);
        // After 60 frames the centre has turned to between 87 and 90 degrees. Its first platform
        // stays unrotated and sits at x + 10, y + 6, which is 3 above the centre.
        Assert.InRange(rotator.Center.transform.eulerAngles.z, 87f, 90f);
        Assert.Equal(Quaternion.identity, rotator.Platform[0].transform.rotation);
        Assert.Equal(at.x + 10f, rotator.Platform[0].transform.position.x, 0);
        Assert.Equal(at.y + 6f, rotator.Platform[0].transform.position.y, 0);

        float furthest = 0f;
        // Over 120 frames the saw stays between x - 6 and x - 2, within a small margin, and must
        // pass x - 2.2. The piston stays between its start and 1.6 above it.
        for (int i = 0; i < 120; i++)
        {
            EngineLoop.Step();
            furthest = Mathf.Max(furthest, cycler.transform.position.x);
            Assert.InRange(cycler.transform.position.x, at.x - 6.01f, at.x - 1.89f);
            Assert.InRange(updown.transform.position.y, at.y + 1f - 0.01f, at.y + 1f + 1.6f);
        }
        Assert.True(furthest > at.x - 2.2f);
    }

    [Fact]
    public void TheDeathWallChasesThePlayerCatchingUpFromAfarAndHurtsOnContact()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        SuddenDeathScript wall = World.DeathWall("DeathWall", at + new Vector3(-14f, 0f, 0f));
        wall.gameObject.SetActive(true);
        SuddenDeathSpeedChanger zone = World.DeathWallSpeedZone(wall, at + new Vector3(0f, 1f, 0f), new Vector2(2f, 0f));
        zone.gameObject.SetActive(true);
        EngineLoop.Run(5);
        Assert.False(wall.b_isMoving);
        int hp = HP;

        // Alpha0 toggles the wall. After the first press the wall moves at speed 8 with
        // n_isFarAway and n_isSpeedAddedbyCol both 1, and the camera target is offset 3 to the
        // right.
        Press(KeyCode.Alpha0);
        EngineLoop.Step();
        Assert.True(wall.b_isMoving);
        Assert.Equal(1, wall.n_isFarAway);
        Assert.Equal(1, wall.n_isSpeedAddedbyCol);
        Assert.Equal(8f, wall._Velocity.x, 3);
        Assert.Equal(new Vector2(3f, 0f), Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.CameraTargets[0].TargetOffset);
        for (int i = 0; i < 300 && HP == hp; i++) EngineLoop.Step();
        // Contact with the wall costs exactly 30 HP.
        Assert.Equal(hp - 30, HP);

        // A second press stops the wall, and its x is back within 0.2 of where it was placed.
        Press(KeyCode.Alpha0);
        Assert.False(wall.b_isMoving);
        Assert.InRange(wall.transform.position.x, at.x - 14f, at.x - 13.8f);
    }
}

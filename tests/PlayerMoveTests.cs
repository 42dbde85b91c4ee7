/*
 * Checks the player's movement through held and tapped keys on a fresh game. Most tests build
 * simple stage pieces with StagePieces (blocks, thin platforms, water, stones, form-change zones)
 * beside the player, then run frames until a PlayerMover flag shows the move. RunUntil bounds each
 * wait, so a move that never starts fails the assert instead of hanging. The last test checks that
 * each move stays off until its ability is granted.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

public class PlayerMoveTests : PlayerTest
{
    [Fact]
    public void HoldingAnArrowRunsThatWayFacingItAndLettingGoStops()
    {
        NewGame();
        // playerstatus[0] is Lilly's row, the form a new game starts in.
        float speed = Mover.playerstatus[0].f_MovingSpeed, x = Position.x;
        Hold(KeyCode.RightArrow);
        EngineLoop.Run(30);
        Assert.Equal(speed, Mover._Velocity.x);
        Assert.True(Mover.b_isFacingRight && Player.transform.localScale.x == 1f);
        // 30 frames at 60 per second are half a second, so the distance lies between 0.45 and 0.5
        // times the speed. For example, a speed of 6 gives 2.7 to 3 units. The lower bound leaves
        // room for the first frames.
        Assert.InRange(Position.x - x, speed * 0.45f, speed * 0.5f);
        Release(KeyCode.RightArrow);
        Hold(KeyCode.LeftArrow);
        EngineLoop.Run(30);
        Assert.Equal(-speed, Mover._Velocity.x);
        Assert.True(!Mover.b_isFacingRight && Player.transform.localScale.x == -1f);
        Release(KeyCode.LeftArrow);
        EngineLoop.Step();
        x = Position.x;
        EngineLoop.Run(10);
        // One step after release, the horizontal velocity is 0 and the position stays put for 10
        // frames.
        Assert.Equal(0f, Mover._Velocity.x);
        Assert.Equal(x, Position.x);
        Assert.True(Mover.b_isIdle);
    }

    [Fact]
    public void ZJumpsASecondZDoubleJumpsThenThePlayerLandsAndAHighFallLandsHard()
    {
        NewGameWith(Jump, DoubleJump);
        Hold(KeyCode.Z);
        EngineLoop.Step();
        Assert.True(Mover.b_isJumping && Mover._Velocity.y > 0f);
        Assert.True(RunUntil(() => Mover.b_isFalling));
        Release(KeyCode.Z);
        EngineLoop.Step();
        float top = Position.y;
        // A second Z tapped after the apex starts the double jump, which must rise more than 0.5
        // above that apex.
        Tap(KeyCode.Z);
        Assert.True(Mover.b_isDoubleJumping);
        Assert.True(RunUntil(() => Position.y > top + 0.5f));
        Assert.True(RunUntil(() => Mover.b_isLanded));
        Assert.Equal(0f, Position.y, 3);
        // Ground type 1 is reported on the stage's ground, while a thin platform reports 4.
        Assert.Equal(1, Mover._GroundChecker[0].n_GroundType);
        Assert.False(Mover.b_IsHighLanding);

        // The player starts on top of an 8-high block and walks off its edge. The fall to the
        // ground counts as a high landing and plays the Areum_HighLanding animation.
        StagePieces.Block("Ledge", 10f, 0f, 4f, 8f);
        Player.transform.position = new Vector3(11f, 8f, 0f);
        Hold(KeyCode.RightArrow);
        Assert.True(RunUntil(() => Mover.b_isFalling));
        Assert.True(RunUntil(() => Mover.b_isLanded && Position.y < 1f));
        Assert.True(Mover.b_IsHighLanding);
        Assert.True(Playing("Areum_HighLanding"));
    }

    [Fact]
    public void ShiftRollsOnTheGroundAndDashesInTheAirEachWithItsCooldown()
    {
        NewGameWith(Jump, Roll, Dash);
        Tap(KeyCode.LeftShift);
        // A roll is faster than walking. A Shift right after a roll ends is refused, and the same
        // Shift 10 frames later rolls again.
        Assert.True(Mover.b_isRolling && Mover._Velocity.x > Mover.f_MovingSpeed);
        Assert.True(RunUntil(() => !Mover.b_isRolling));
        Tap(KeyCode.LeftShift);
        Assert.False(Mover.b_isRolling);
        EngineLoop.Run(10);
        Tap(KeyCode.LeftShift);
        Assert.True(Mover.b_isRolling);

        Assert.True(RunUntil(() => !Mover.b_isRolling));
        EngineLoop.Run(40);
        Hold(KeyCode.Z);
        Assert.True(RunUntil(() => Position.y > 2f));
        Tap(KeyCode.LeftShift);
        float height = Position.y;
        // An air dash moves at f_DashSpeed and keeps the height unchanged for 5 frames. A second
        // Shift after the dash is refused.
        Assert.True(Mover.b_isDashing && Mover._Velocity.x == Mover.f_DashSpeed);
        EngineLoop.Run(5);
        Assert.Equal(height, Position.y);
        Assert.True(RunUntil(() => !Mover.b_isDashing));
        Tap(KeyCode.LeftShift);
        Assert.False(Mover.b_isDashing);
    }

    [Fact]
    public void JumpingAtAWallHoldsItThenSlidesDownAndZJumpsOffIt()
    {
        NewGameWith(Jump, WallHold);
        StagePieces.Block("Wall", Position.x + 3f, 0f, 1f, 10f);
        Hold(KeyCode.RightArrow);
        Hold(KeyCode.Z);
        EngineLoop.Run(15);
        Release(KeyCode.Z);
        Assert.True(RunUntil(() => Mover.b_isWallholding, 60));
        EngineLoop.Step();
        // A wall hold stops the player completely. A wall fall follows within 60 frames and slides
        // the player down.
        Assert.Equal(Vector2.zero, Mover._Velocity);
        Assert.True(RunUntil(() => Mover.b_isWallfalling, 60));
        float y = Position.y;
        Assert.True(RunUntil(() => Position.y < y - 0.2f, 30));
        Tap(KeyCode.Z);
        // A Z on the wall jumps up and away from the wall, turning the player to face left.
        Assert.True(Mover.b_isWallJumping && !Mover.b_isFacingRight);
        Assert.True(Mover._Velocity.x < 0f && Mover._Velocity.y > 0f);
    }

    [Fact]
    public void DownAndJumpOnAThinPlatformDropsThroughIt()
    {
        NewGameWith(Jump, DownJump);
        StagePieces.ThinPlatform("Thin", Position.x, 2f, 4f);
        // The player is lifted above a thin platform at height 2 and lands on it.
        Player.transform.position += Vector3.up * 2.5f;
        EngineLoop.Step();
        Assert.True(RunUntil(() => Mover.b_isLanded));
        Assert.Equal(2f, Position.y, 3);
        Assert.Equal(4, Mover._GroundChecker[0].n_GroundType);
        Hold(KeyCode.DownArrow);
        Tap(KeyCode.Z);
        Assert.True(Mover.b_isDownJumping);
        Assert.True(RunUntil(() => Mover.b_isLanded && Position.y < 1f));
        // Down plus Z drops through the thin platform onto the ground at height 0.
        Assert.Equal(0f, Position.y, 3);
    }

    [Fact]
    public void FSwitchesLillyAndAideAndAFormChangeZoneChangesTheFormAndSaves()
    {
        NewGameWith(ChangeForm);
        GainWeapons(e_WeaponType.Aide);
        Tap(KeyCode.F);
        Assert.Equal(PlayerMover.PlayerType.Aide, Mover.playertype);
        Assert.Equal(1, Data.n_CurrentPlayerType);
        Assert.Equal(e_WeaponType.Aide, Status.weapontype);
        // Switching to Aide takes the collider size from playerColliders[1], shows sprite 1, hides
        // sprite 0, sets the weapon to Aide and plays the change effect.
        Assert.Equal(Mover.playerColliders[1].v_MainCol_CapSize, Mover.MainCollider_Cap.size);
        Assert.True(Mover.PlayerSprite[1].activeSelf && !Mover.PlayerSprite[0].activeSelf);
        Assert.True(Player._Effector.ChangePlayerEff.activeSelf);
        Tap(KeyCode.F);
        // An immediate second F is ignored. After 30 frames, F returns to Lilly and the Sythe.
        Assert.Equal(PlayerMover.PlayerType.Aide, Mover.playertype);
        EngineLoop.Run(30);
        Tap(KeyCode.F);
        Assert.Equal(PlayerMover.PlayerType.Lilly, Mover.playertype);
        Assert.Equal(0, Data.n_CurrentPlayerType);
        Assert.Equal(e_WeaponType.Sythe, Status.weapontype);

        // Walking into this zone forces the Aide form and saves. Input is locked during the
        // change. Afterwards the start position is 2 and the save mark is on.
        StagePieces.FormChangeZone("AideZone", Position.x + 2f, 2f, PlayerMover.PlayerType.Aide, true);
        Hold(KeyCode.RightArrow);
        Assert.True(RunUntil(() => !Player.b_CanGetInput, 60));
        Release(KeyCode.RightArrow);
        Assert.True(RunUntil(() => Player.b_CanGetInput));
        Assert.Equal(PlayerMover.PlayerType.Aide, Mover.playertype);
        Assert.Equal(2, Singleton<StaticDataManager>.Instance.n_StartPos);
        Assert.True(Singleton<PopUpUICanvas>.Instance.saveImg.b_isOn);
    }

    [Fact]
    public void AideSuperJumpsWallSuperDashesCarriesAStoneAndWalksOnWater()
    {
        NewGameWith(Jump, WallHold, ChangeForm, WaterWalk, Carry, SuperJump, WallSuperDash);
        GainWeapons(e_WeaponType.Aide);
        Tap(KeyCode.F);
        EngineLoop.Run(30);
        Hold(KeyCode.C);
        Assert.True(RunUntil(() => Mover.b_SuperJumpChargeFinished, 60));
        Release(KeyCode.C);
        EngineLoop.Step();
        // The super jump fires one step after a fully charged C is released, with upward velocity
        // f_SuperJumpSpeed. Its landing does not count as a high landing, even from above 4.
        Assert.True(Mover.b_isSuperJumping && Mover._Velocity.y == Mover.f_SuperJumpSpeed);
        Assert.True(RunUntil(() => Position.y > 4f, 30));
        Assert.True(RunUntil(() => Mover.b_isLanded && !Mover.b_IsHighLanding));

        StagePieces.Block("Wall", Position.x + 3f, 0f, 1f, 10f);
        Hold(KeyCode.RightArrow);
        Hold(KeyCode.Z);
        EngineLoop.Run(10);
        Release(KeyCode.Z);
        Assert.True(RunUntil(() => Mover.b_isWallholding, 60));
        Release(KeyCode.RightArrow);
        // Right is released before charging, and the wall super dash then goes away from the wall,
        // leftward, at f_WallSuperDashSpeed.
        Hold(KeyCode.C);
        Assert.True(RunUntil(() => Mover.b_WallSuperDashChargeFinished, 60));
        Release(KeyCode.C);
        EngineLoop.Step();
        Assert.True(Mover.b_isWallSuperDashing && !Mover.b_isFacingRight);
        Assert.True(RunUntil(() => Mover._Velocity.x == -Mover.f_WallSuperDashSpeed, 5));
        Assert.True(RunUntil(() => Mover.b_isLanded));

        Object_Moveable stone = StagePieces.Stone("Stone", Position.x + 3f, 0f);
        Hold(KeyCode.RightArrow);
        // Walking continues until the front wall checker touches the stone itself.
        Assert.True(RunUntil(() => Mover._WallChecker[0].CurrentCol != null && Mover._WallChecker[0].CurrentCol.GetComponentInParent<Object_Moveable>() == stone, 60));
        Release(KeyCode.RightArrow);
        Hold(KeyCode.LeftShift);
        Assert.True(RunUntil(() => Mover.b_isCarryingObject, 5));
        // Holding Shift against the stone parents it to the player. Pushing right for 30 frames
        // moves it more than 1 unit. Releasing Shift unparents it.
        Assert.Equal(Player.transform, stone.transform.parent);
        float x = stone.transform.position.x;
        Hold(KeyCode.RightArrow);
        EngineLoop.Run(30);
        Assert.True(Mover.b_isPushing && stone.transform.position.x > x + 1f);
        Release(KeyCode.RightArrow);
        Release(KeyCode.LeftShift);
        EngineLoop.Step();
        Assert.False(Mover.b_isCarryingObject || stone.transform.parent == Player.transform);

        StagePieces.Water("Water", Position.x + 10f, 1f, 6f);
        Player.transform.position += new Vector3(10f, 1.5f, 0f);
        EngineLoop.Step();
        Assert.True(RunUntil(() => Mover.b_isLanded));
        Assert.True(Mover.b_isInWater && Mover.b_isWaterMoving);
        // On water, Aide walks instead of sinking, at playerstatus[1]'s f_WaterMovingSpeed.
        Assert.Equal(Mover.playerstatus[1].f_WaterMovingSpeed, Mover.f_MovingSpeed);
    }

    [Fact]
    public void HoldingUpOrDownWhileStandingMovesTheCameraTargetThatWay()
    {
        NewGame();
        CameraTarget target = ProCamera2D.Instance.CameraTargets[0];
        Hold(KeyCode.UpArrow);
        EngineLoop.Run(20);
        // Holding Up for 20 frames does not yet move the camera target. By 40 frames its offset is
        // f_LookUpAmount upward.
        Assert.Equal(Vector2.zero, ProCamera2D.Instance.CameraTargets[0].TargetOffset);
        EngineLoop.Run(20);
        target = ProCamera2D.Instance.CameraTargets[0];
        Assert.Equal(Player.transform, target.TargetTransform);
        Assert.Equal(new Vector2(0f, Mover.f_LookUpAmount), target.TargetOffset);
        Release(KeyCode.UpArrow);
        EngineLoop.Step();
        // Releasing Up resets the offset the next step. Holding Down for 40 frames offsets it by
        // f_LookDownAmount downward.
        Assert.Equal(Vector2.zero, ProCamera2D.Instance.CameraTargets[0].TargetOffset);
        Hold(KeyCode.DownArrow);
        EngineLoop.Run(40);
        Assert.Equal(new Vector2(0f, -Mover.f_LookDownAmount), ProCamera2D.Instance.CameraTargets[0].TargetOffset);
    }

    [Fact]
    public void AMoveDoesNothingUntilItsAbilityIsGained()
    {
        NewGame();
        // With no abilities granted, Z, Shift and F do nothing.
        Tap(KeyCode.Z);
        Assert.False(Mover.b_isJumping);
        Tap(KeyCode.LeftShift);
        Assert.False(Mover.b_isRolling);
        Tap(KeyCode.F);
        Assert.Equal(PlayerMover.PlayerType.Lilly, Mover.playertype);

        Status.SetAbilityTrue(Jump);
        StagePieces.ThinPlatform("Thin", Position.x, 2f, 4f);
        Player.transform.position += Vector3.up * 2.5f;
        EngineLoop.Step();
        Assert.True(RunUntil(() => Mover.b_isLanded));
        Hold(KeyCode.DownArrow);
        Tap(KeyCode.Z);
        Release(KeyCode.DownArrow);
        EngineLoop.Run(10);
        // Jump alone does not allow a down jump, so the player stays on the platform at height 2.
        // A double jump and a dash are refused too.
        Assert.True(Mover.b_isLanded && Position.y == 2f);
        Hold(KeyCode.Z);
        Assert.True(RunUntil(() => Mover.b_isFalling));
        Release(KeyCode.Z);
        EngineLoop.Step();
        Tap(KeyCode.Z);
        Assert.False(Mover.b_isDoubleJumping);
        Tap(KeyCode.LeftShift);
        Assert.False(Mover.b_isDashing);
    }
}

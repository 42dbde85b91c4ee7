/*
 * Builds scenery pieces in a new game, runs the engine loop and checks the state each piece
 * reaches. The pieces are parallax layers and scrolling clouds against the camera, a walker and a
 * floater, an object that follows the player, a morse light's on and off timing, swinging chains,
 * leapfrogging rotations and a flickering burn. It also covers footstep sounds by floor material
 * and foot dust colour by chapter. Each test calls NewGame, turns its objects on, then steps a set
 * number of frames or presses keys before it asserts.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
    [Fact]
    public void BackgroundsShiftWithTheCameraScrollRoundAndWalkBackAndForth()
    {
        NewGame();
        MoveBackGroundX parallax = World.Parallax(0.2f, 0.5f);
        parallax.gameObject.SetActive(true);
        MoveScroll clouds = World.Scroll(3, 10f, 12f);
        clouds.gameObject.SetActive(true);
        BM_HorizontalMover walker = World.Walker(-2f, 2f, 4f);
        walker.gameObject.SetActive(true);
        BM_VerticalMover floater = World.Floater(0f, 3f, 4f);
        floater.gameObject.SetActive(true);
        GameObject follower = World.Thing("Follower", "Default", Vector3.zero);
        follower.AddComponent<PlayerFollowObject>().offsetY = 2f;
        follower.SetActive(true);

        // With the camera at x 10, factors of 0.2 and 0.5 give local x values of -10 × 0.2 = -2
        // and -10 × 0.5 = -5 once the layers hang under the camera.
        Camera.main.transform.position = new Vector3(10f, 0f, -20f);
        EngineLoop.Run(60);
        Assert.Same(Camera.main.transform, parallax.transform.parent);
        Assert.Equal(-2f, parallax.layerTrans[0].localPosition.x, 3);
        Assert.Equal(-5f, parallax.layerTrans[1].localPosition.x, 3);
        // The first and third of the three clouds are expected to end up 10 units apart after 60
        // frames.
        Assert.Equal(10f, clouds.trans[0].localPosition.x - clouds.trans[2].localPosition.x, 2);
        // After 60 frames the walker built with Walker(-2, 2, 4) is expected to be heading left
        // with its sprite flipped to match.
        Assert.Equal(E_Horizontal.Left, walker.moveDirection);
        Assert.True(walker.sprr.flipX);
        Assert.InRange(floater.transform.localPosition.y, 0.5f, 1.5f);
        // An offsetY of 2 puts the follower exactly two units above the player, compared as whole
        // vectors.
        Assert.Equal(Player.transform.position + Vector3.up * 2f, follower.transform.position);
    }

    [Fact]
    public void TheMorseLightBlinksEachLetterThenWaitsAndRepeats()
    {
        NewGame();
        MorseCode morse = World.Morse("ET");
        morse.gameObject.SetActive(true);
        EngineLoop.Step();
        // After one step the word "ET" has been turned into this event list, and the light is
        // already on for the first letter.
        Assert.Equal(new[] { 0, 2, 3, 1, 2, 3, 4 }, morse.morseEvents.ToArray());
        Assert.True(morse.obj.activeSelf, "E: a dot");
        EngineLoop.Run(35);
        Assert.False(morse.obj.activeSelf);
        EngineLoop.Run(90);
        Assert.True(morse.obj.activeSelf, "T: a line, on for a second");
        EngineLoop.Run(50);
        Assert.True(morse.obj.activeSelf);
        // These 225 frames run through the rest of the word and the wait after it; a morseCount of
        // 0 shows the sequence started again from its first event.
        EngineLoop.Run(15 + 30 + 60 + 120);
        Assert.True(morse.obj.activeSelf, "after the wait the word starts again");
        Assert.Equal(0, morse.morseCount);
    }

    [Fact]
    public void ChainsSwingRotationsLeapfrogAndBurnsFlickerWithinTheirBounds()
    {
        NewGame();
        ChainObject chain = World.Chain(2f, 0.5f);
        MakingRotation rotation = World.Rotation(10f, 5f);
        BurnControl burn = World.Burn();
        foreach (Component c in new Component[] { chain, rotation, burn }) c.gameObject.SetActive(true);
        // lowest starts at 1 and highest at 0, so the first sample replaces both; over 150 frames
        // they record the range the flicker covered, expected to be 0.2 to 0.4.
        float lowest = 1f, highest = 0f;
        for (int i = 0; i < 150; i++)
        {
            EngineLoop.Step();
            lowest = Mathf.Min(lowest, burn.burn.Destroyed);
            highest = Mathf.Max(highest, burn.burn.Destroyed);
        }
        // A velocity above 3 is taken as proof that the chain's body was pushed more than once.
        Assert.True(chain.addforceBody.velocity.x > 3f, "pushed twice");
        Assert.Equal(1, rotation.currentIndex);
        // After one swap the first transform sits 10 units left of the second, the 10 passed as
        // Rotation's first argument.
        Assert.Equal(-10f, rotation.first.localPosition.x - rotation.second.localPosition.x, 3);
        Assert.Equal(0.2f, lowest, 3);
        Assert.Equal(0.4f, highest, 3);
    }

    [Fact]
    public void FootstepsTakeTheFloorsMaterialAndPauseWhileStanding()
    {
        NewGame();
        World.Floor("Floor", Player.transform.position + new Vector3(0f, -0.5f, 0f), new Vector2(20f, 1f), E_PlatformMaterial.Ch2).gameObject.SetActive(true);
        FMod_FootStep steps = World.FootSteps(Player);
        steps.gameObject.SetActive(true);
        EngineLoop.Run(30);
        // Standing on a floor of material Ch2 reads as ground type 2 before the player moves at
        // all.
        Assert.Equal(2f, steps.f_GroundType);
        Assert.False(steps.b_isMoving);
        Input.SetKey(KeyCode.RightArrow, true);
        // ErrorsLogged counts the errors raised while the player walks for 30 frames; footstep
        // playback must raise none.
        Assert.Equal(0, ErrorsLogged(() => EngineLoop.Run(30)));
        Input.SetKey(KeyCode.RightArrow, false);
        Assert.True(steps.b_isMoving);
        Assert.Equal(2f, steps.f_GroundType);
    }

    [Fact]
    public void FootDustTakesTheColourOfTheChapter()
    {
        NewGame();
        PlayerEff_FootStep dust = World.FootDust(
            new EffColorSet { b_useChangeBySceneName = true, str_SceneName = "Ch1", color = Color.green },
            new EffColorSet { b_useChangeBySceneName = true, str_SceneName = "Ch2", color = Color.blue });
        dust.gameObject.SetActive(true);
        // In a freshly started game the green of the Ch1 entry is expected, not the blue of Ch2,
        // so the set whose scene name matches is the one applied.
        Assert.Equal(Color.green, dust.particle.startColor);
    }
}

/*
 * Each test starts a new game, builds a scene exit, building door, boundary mover pair or cutscene
 * with the World helpers, switches it on, then presses keys or steps the engine loop and checks
 * where the player lands. Losing input (b_CanGetInput false) shows that a transition has begun.
 * RunUntilPlayable or a capped step loop then waits for it to finish, so a transition that never
 * ends fails an assertion instead of hanging the run.
 */
using UnityEngine;
using Xunit;

public class DoorTests : WorldTest
{
    /// <summary>
    /// Holds right one frame at a time and stops at x, when an exit takes input away, or after 120
    /// presses, so a blocked player cannot loop forever.
    /// </summary>
    static void WalkRightTo(float x)
    {
        for (int i = 0; i < 120 && Player.transform.position.x < x && Player.b_CanGetInput; i++) Press(KeyCode.RightArrow, 1);
    }

    [Fact]
    public void ASceneExitLoadsTheNextSceneAtItsStartPosition()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        // The exit sits 4 units right and 1.5 up. Walking 6 units right is enough to cross it, and
        // its last argument, 1, is expected to become n_StartPos in Ch1_2.
        World.Exit("EastExit", at + new Vector3(4f, 1.5f, 0f), "Ch1_2", 1).gameObject.SetActive(true);
        WalkRightTo(at.x + 6f);
        Assert.False(Player.b_CanGetInput);
        RunUntilPlayable("Ch1_2");
        Assert.Equal("Ch1_2", ActiveScene);
        Assert.Equal(1, Singleton<StaticDataManager>.Instance.n_StartPos);
        // Precision 0 compares after rounding to whole units. Start position 1 puts the player at
        // the east target, facing left.
        Assert.Equal(Stage.EastTargetPosition.x, Player.transform.position.x, 0);
        Assert.False(Player._Mover.b_isFacingRight);
        Assert.True(Singleton<UserData_WorldMap>.Instance.CheckVisitMap(102));
    }

    [Fact]
    public void UpAtABuildingDoorOpensItAndItsExitTakesThePlayerIn()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        BuildingDoorScript door = World.Door("Door", at + new Vector3(0f, 1.5f, 0f), "Ch1_3", 1);
        door.gameObject.SetActive(true);
        EngineLoop.Run(3);
        Assert.True(door.finder.b_isPlayerOn);
        // Moving the finder onto the Default layer must not lose the player: three frames later it
        // still reports them inside.
        door.finder.gameObject.layer = LayerMask.NameToLayer("Default");
        EngineLoop.Run(3);
        Assert.True(door.finder.b_isPlayerOn, "the player's body in the area with its hit box");
        Assert.True(door.KeyExplainBox.GetComponent<KeyExplainBox>().b_isActive);
        Assert.False(door.SceneMover[0].activeSelf);

        // Up held for two frames starts the Open state. The test then calls the animation's
        // AnimFunc_Active itself, after which the player, already standing in the doorway, loses
        // input and is taken into Ch1_3.
        Press(KeyCode.UpArrow, 2);
        Assert.True(door._Anim.GetCurrentAnimatorStateInfo(0).IsName("Open"));
        door.AnimFunc_Active();
        EngineLoop.Run(3);
        Assert.False(Player.b_CanGetInput);
        RunUntilPlayable("Ch1_3");
        Assert.Equal("Ch1_3", ActiveScene);
        Assert.Equal(Stage.EastTargetPosition.x, Player.transform.position.x, 0);
    }

    [Fact]
    public void ADoorLeftShutKeepsItsExitsOff()
    {
        NewGame();
        BuildingDoorScript door = World.Door("Door", Player.transform.position + new Vector3(0f, 1.5f, 0f), "Ch1_3", 1);
        door.gameObject.SetActive(true);
        // Asking for the movers while the door was never opened leaves exit 0 off and the scene
        // unchanged.
        door.SetActiveMover(true);
        EngineLoop.Run(3);
        Assert.False(door.SceneMover[0].activeSelf);
        Assert.Equal(Scenes.FirstStage, ActiveScene);
    }

    [Fact]
    public void ABoundaryMoverFadesThePlayerToItsPartnerWhoWalksToItsTarget()
    {
        NewGame();
        Vector3 at = Player.transform.position;
        // The partner is 20 units right. Operating the first mover should place the player there,
        // then walk them to the point 17 units right, facing left.
        BoundaryMover[] pair = World.BoundaryPair(at, at + new Vector3(1f, 0f, 0f), at + new Vector3(20f, 0f, 0f), at + new Vector3(17f, 0f, 0f));
        foreach (BoundaryMover mover in pair) mover.gameObject.SetActive(true);
        EngineLoop.Step();
        pair[0].BoundaryMoverOperate();
        Assert.False(Player.b_CanGetInput);
        // Steps until the player has passed the halfway mark, then checks they appeared at the
        // partner to one decimal.
        for (int i = 0; i < 120 && Player.transform.position.x < at.x + 10f; i++) EngineLoop.Step();
        Assert.Equal(at.x + 20f, Player.transform.position.x, 1);
        // Up to 300 frames for the walk and the fade to finish. At the end the fade image must be
        // fully clear.
        for (int i = 0; i < 300 && !Player.b_CanGetInput; i++) EngineLoop.Step();
        Assert.True(Player.b_CanGetInput);
        Assert.Equal(at.x + 17f, Player.transform.position.x, 0);
        Assert.False(Player._Mover.b_isFacingRight);
        Assert.Equal(Color.clear, Singleton<FadeCanvas>.Instance.FadeImage.color);

        // Back again from a mover with no target point, to a partner with no start point (its own centre).
        pair[1].PosData.TargetPos = null;
        pair[0].PosData.StartPos = null;
        pair[1].BoundaryMoverOperate();
        // Steps until the player jumps back past the halfway mark. They should land on the first
        // mover's own centre.
        for (int i = 0; i < 120 && Player.transform.position.x > at.x + 10f; i++) EngineLoop.Step();
        Assert.Equal(at.x, Player.transform.position.x, 1);
        for (int i = 0; i < 300 && !Player.b_CanGetInput; i++) EngineLoop.Step();
        Assert.True(Player.b_CanGetInput);
    }

    [Fact]
    public void AnExitCutsceneSetsTheNPCsProgressAtItsStartAndEndThenLeaves()
    {
        NewGame();
        Manager_NPCProgress npcs = Singleton<Manager_NPCProgress>.Instance;
        SceneMover exit = World.Exit("CutsceneExit", Player.transform.position + new Vector3(6f, 1.5f, 0f), "Ch1_2", 0);
        Cinematic_SceneOut cutscene = exit.gameObject.AddComponent<Cinematic_SceneOut>();
        // The arrays run in parallel: NPC 5 goes to progress 2 at the start and 3 at the end, and
        // NPC 6 goes to 0 and then 4.
        cutscene.n_NPCID = new[] { 5, 6 };
        cutscene.n_ProgressStart = new[] { 2, 0 };
        cutscene.n_ProgressEnd = new[] { 3, 4 };
        exit.gameObject.SetActive(true);

        // The start marks the exit as playing a cinematic and takes input away. After the end
        // call, the exit still loads its scene.
        cutscene.setNPCProgress_Start();
        Assert.True(exit.b_isCinematicPlaying);
        Assert.False(Player.b_CanGetInput);
        Assert.Equal(2, npcs.NpcProgress[5].n_NPCProgress);
        Assert.Equal(0, npcs.NpcProgress[6].n_NPCProgress);

        cutscene.setNPCProgress_End();
        Assert.Equal(3, npcs.NpcProgress[5].n_NPCProgress);
        Assert.Equal(4, npcs.NpcProgress[6].n_NPCProgress);
        RunUntilPlayable("Ch1_2");
        Assert.Equal("Ch1_2", ActiveScene);
    }

    [Fact]
    public void ASceneWithAnEntranceCutscenePlaysItWithThePlayerHeldThenPutsThemAtTheStart()
    {
        NewGame();
        World.Exit("EastExit", Player.transform.position + new Vector3(4f, 1.5f, 0f), "Ch1_2", 0).gameObject.SetActive(true);
        WalkRightTo(Player.transform.position.x + 6f);
        // Waits only until Ch1_2 is active, not until it is playable, so the entrance cutscene can
        // be attached to the new scene's StartPosSetter before it plays.
        for (int i = 0; i < 300 && ActiveScene != "Ch1_2"; i++) EngineLoop.Step();
        StartPosSetter setter = Singleton<StartPosSetter>.Instance;
        World.EntranceCutscene(setter, 0);
        EngineLoop.Run(60);
        Assert.True(setter.anim.GetCurrentAnimatorStateInfo(0).IsName("Entrance"));
        Assert.True(setter.GetComponent<CinematicEvent>().b_isPlaying);
        Assert.Equal(PlayerMover.PlayerType.Lilly_Soul, Player._Mover.playertype);
        Assert.Equal("event:/BGM/Cutscene", Singleton<BGM_Manager>.Instance.str_CurrentBGM);
        Assert.False(Player.b_isPlaying);

        // AnimPlayed ends the entrance. One step later the player is playing again at the stage
        // start position.
        setter.AnimPlayed();
        EngineLoop.Step();
        Assert.True(setter.b_AnimPlayed);
        Assert.True(Player.b_isPlaying);
        Assert.Equal(Stage.StartPosition, Player.transform.position);
    }
}

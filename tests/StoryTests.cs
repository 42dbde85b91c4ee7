/*
 * Checks story progress. A trigger moves an NPC's progress and page and saves the change. The
 * cutscene scene plays with the player held and reaches the next scene once its clip events are
 * called in turn, or it is skipped with a key and Escape. EnterCutscene is shared by both cutscene
 * tests; it returns once a CinematicEvent is playing, or after 120 frames in whatever state it is
 * in.
 */
using UnityEngine;
using Xunit;

// Story progress, the NPCs that follow it, and cutscenes.
public class StoryTests : GameTest
{
    [Fact]
    public void AProgressTriggerChangesAnNpcsProgressAndPageAndSavesIt()
    {
        NewGame();
        NPC_Base npc = Npcs.Npc<NPC_Base>("Villager", 2, 12f, "NPC_Villager");
        // A second progress entry is copied from the first and set to progress 1 and page 2, so
        // moving the NPC to progress 1 should select page 2.
        npc.progressdata = new[] { npc.progressdata[0], npc.progressdata[0] };
        npc.progressdata[1].n_MyProgress = 1;
        npc.progressdata[1].n_SavedPage = 2;
        npc.gameObject.SetActive(true);
        // The trigger sits 6 units right and moves NPC 2 to progress 1 when used.
        ProgressChanger changer = Npcs.ProgressTrigger(6f, ProgressChanger.e_Type.NPCProgress, 2, 1);
        EngineLoop.Step();
        Assert.Equal(0, npc.n_CurrentPage);

        // 40 frames of walking right carry the player through the trigger.
        Press(KeyCode.RightArrow, 40);
        Assert.True(changer.b_Used);
        Manager_NPCProgress progress = Singleton<Manager_NPCProgress>.Instance;
        Assert.Equal(1, progress.NpcProgress[2].n_NPCProgress);
        Assert.Equal(2, npc.n_CurrentPage);
        // Resetting the NPC data and reloading all NPC progress shows that the change was saved.
        progress.InitNPCData();
        Singleton<StaticDataManager>.Instance.Load_NPCProgress_ALL();
        Assert.Equal(1, progress.NpcProgress[2].n_NPCProgress);
    }
    // From the first stage into the cutscene scene, until its clip plays.
    static CinematicEvent EnterCutscene()
    {
        NewGame();
        Singleton<OptionManager>.Instance.langType = LangType.Eng;
        SceneLoader.loadScene(Npcs.CutsceneScene);
        CinematicEvent cinematic = null;
        // The object is looked up every frame because it is found only once the new scene has
        // loaded; cinematic stays null if 120 frames pass first.
        for (int i = 0; i < 120 && (cinematic == null || !cinematic.b_isPlaying); i++)
        {
            EngineLoop.Step();
            cinematic = Object.FindObjectOfType<CinematicEvent>();
        }
        return cinematic;
    }

    [Fact]
    public void ACutscenePlaysWithThePlayerBlockedAndGoesOnToTheNextScene()
    {
        CinematicEvent cinematic = EnterCutscene();
        Assert.True(cinematic.b_isPlaying, "the story being at 0, the scene starts with its cutscene");
        Assert.True(cinematic.anim.GetCurrentAnimatorStateInfo(0).IsName(Npcs.CutsceneClip));

        // These calls run the clip's events in order: hold the player, switch the music, aim the
        // camera and start the first talk.
        cinematic.BlockPlayer();
        cinematic.ChangeBGM(0);
        cinematic.SetCamTarget(0);
        cinematic.StartTalk(0);
        EngineLoop.Run(60);
        Assert.False(Player.b_isPlaying || Player.b_CanGetInput, "the player is held");
        Press(KeyCode.RightArrow, 20);
        Assert.Equal("event:/BGM/Cinematic", Singleton<BGM_Manager>.Instance.str_CurrentBGM);
        Assert.True(Singleton<BGM_Manager>.Instance.b_BGMBlocked);
        Assert.Equal("Hello, traveller.", cinematic.npc[0].txtscaler._Effector[0].TxtMeshPro.text);
        // Progress is then set to 1, and the scene ends with a fade and a load, which the test
        // waits on for up to 240 frames.
        cinematic.NextTalk(0);
        cinematic.ChangeMainProgress(1);
        cinematic.EndDialog(0);
        cinematic.UnblockPlayer();
        cinematic.FadeOutStart();
        cinematic.GoToNextScene();
        for (int i = 0; i < 240 && ActiveScene != "Ch1_2"; i++) EngineLoop.Step();
        Assert.Equal("Ch1_2", ActiveScene);
        Assert.Equal(1, Singleton<StaticDataManager>.Instance.n_Progress);
    }

    [Fact]
    public void ACutsceneIsSkippedWithAKeyThenCancel()
    {
        CinematicEvent cinematic = EnterCutscene();
        cinematic.BlockPlayer();
        // Waits up to 180 frames, until the fade reports no action, before pressing Z.
        for (int i = 0; i < 180 && !Singleton<FadeCanvas>.Instance.CheckIsNonAction(); i++) EngineLoop.Step();
        Press(KeyCode.Z);
        EngineLoop.Step();
        Assert.True(cinematic.SkipNotice.activeSelf, "a key shows how to skip");
        EngineLoop.Run(10);
        // Z brought up the skip notice, and Escape then leaves the cutscene for the next scene.
        Press(KeyCode.Escape);
        for (int i = 0; i < 240 && ActiveScene != "Ch1_2"; i++) EngineLoop.Step();
        Assert.Equal("Ch1_2", ActiveScene);
    }
}

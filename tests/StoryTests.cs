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
        npc.progressdata = new[] { npc.progressdata[0], npc.progressdata[0] };
        npc.progressdata[1].n_MyProgress = 1;
        npc.progressdata[1].n_SavedPage = 2;
        npc.gameObject.SetActive(true);
        ProgressChanger changer = Npcs.ProgressTrigger(6f, ProgressChanger.e_Type.NPCProgress, 2, 1);
        EngineLoop.Step();
        Assert.Equal(0, npc.n_CurrentPage);

        Press(KeyCode.RightArrow, 40);
        Assert.True(changer.b_Used);
        Manager_NPCProgress progress = Singleton<Manager_NPCProgress>.Instance;
        Assert.Equal(1, progress.NpcProgress[2].n_NPCProgress);
        Assert.Equal(2, npc.n_CurrentPage);
        progress.InitNPCData();
        Singleton<StaticDataManager>.Instance.Load_NPCProgress_ALL();
        Assert.Equal(1, progress.NpcProgress[2].n_NPCProgress);
    }
}

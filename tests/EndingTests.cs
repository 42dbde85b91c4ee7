/*
 * Talks to an NPC carrying NPC_CallEndingScene, then follows the game into the demo ending scene
 * and works its menu with the arrow keys and Z. In between, it checks that HP is refilled and that
 * the save now holds start position 2.
 */
using UnityEngine;
using Xunit;

// The demo ending: the last NPC leaves, the ending screen, back to the title.
public class EndingTests : GameTest
{
    [Fact]
    public void TheLastNpcLeavingRefillsSavesAndShowsTheDemoEndingWhoseEntriesLeadBackToTheTitle()
    {
        NewGame();
        Singleton<OptionManager>.Instance.langType = LangType.Eng;
        PlayerData data = Singleton<StaticDataManager>.Instance.playerstatusdata;
        Player._Status.SetCurrentHP(30);
        NPC_Base elder = Npcs.Npc<NPC_Base>("Elder", 10, 1f, "NPC_Elder");
        elder.progressdata = new[] { elder.progressdata[0], elder.progressdata[0] };
        elder.progressdata[1].n_MyProgress = 1;
        elder.progressdata[1].b_Enable = false;
        elder.gameObject.AddComponent<NPC_CallEndingScene>();
        elder.gameObject.SetActive(true);

        // Up starts the talk, and 60 frames let the dialog run. Z then closes it, after which the
        // elder is gone and HP is at max.
        Press(KeyCode.UpArrow);
        for (int i = 0; i < 180 && !elder.b_isOnDialog; i++) EngineLoop.Step();
        EngineLoop.Run(60);
        Press(KeyCode.Z);
        Assert.False(elder.gameObject.activeSelf, "the elder leaves");
        Assert.Equal(data.n_MaxHP, data.n_CurrentHP);
        // n_StartPos is zeroed before loading the save, so the 2 read back must come from the save
        // itself.
        Singleton<StaticDataManager>.Instance.n_StartPos = 0;
        Singleton<StaticDataManager>.Instance.Load_SaveBase();
        Assert.Equal(2, Singleton<StaticDataManager>.Instance.n_StartPos);

        for (int i = 0; i < 600 && ActiveScene != Npcs.DemoEndingScene; i++) EngineLoop.Step();
        Assert.Equal(Npcs.DemoEndingScene, ActiveScene);
        EngineLoop.Run(2);
        // In the ending scene the player object is inactive and the texts are in English,
        // following the language set at the start.
        Assert.False(Player.gameObject.activeSelf);
        UI_DemoEnding ending = Object.FindObjectOfType<UI_DemoEnding>();
        Assert.Equal("Thank you for playing", ending.txt_Thanks1.text);
        Assert.Equal("Back to the title", ending.txt_Exit.text);
        // Down from entry 0 selects entry 1, whose button shows its positive sprite while entry 0
        // shows its negative one. Z on entry 1 opens the English homepage link.
        Press(KeyCode.DownArrow);
        Assert.Equal(1, ending.n_currentSelected);
        Assert.Equal(ending.btnDemo[1].SprPositive[0], ending.btnDemo[1].ImgToChange[0].sprite);
        Assert.Equal(ending.btnDemo[0].SprNegative[0], ending.btnDemo[0].ImgToChange[0].sprite);
        Press(KeyCode.Z);
        Assert.Equal(ending.HomePamgeLink_Eng, Application.lastOpenedURL);
        // Two presses of up from entry 1 go to 0 and then wrap to the last entry, 4, whose Z
        // returns to the main menu.
        Press(KeyCode.UpArrow);
        Press(KeyCode.UpArrow);
        Assert.Equal(4, ending.n_currentSelected);
        Press(KeyCode.Z);
        for (int i = 0; i < 300 && ActiveScene != Scenes.MainMenu; i++) EngineLoop.Step();
        Assert.Equal(Scenes.MainMenu, ActiveScene);
    }
}

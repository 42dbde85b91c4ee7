/*
 * Drives the debug menu and the map capture tools by calling their button methods directly. It
 * then checks monster and coin state, the active scene, and the files written.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DebugToolTests : GameTest
{
    [Fact]
    public void StaticDebugsButtonsSetMonstersHPKillThemAddCoinsAndGoToAScene()
    {
        NewGame();
        StaticDebug debug = MenuPages.Debugger();
        MonsterBase[] monsters = { Monsters.Build("Slime0", new Vector3(15f, 0.5f, 0f), Monsters.Kind.Patrol), Monsters.Build("Slime1", new Vector3(20f, 0.5f, 0f), Monsters.Kind.Patrol) };
        EngineLoop.Step();
        // ChangeMonsterHP(0.5) must leave the monster at its max HP integer-divided by 2. KillAll
        // marks both monsters dead, and CoinUp brings coins to 100 with the HUD text following.
        debug.ChangeMonsterHP(0.5f);
        Assert.Equal(monsters[0].n_MaxHP / 2, monsters[0].n_CurHP);
        debug.KillAll();
        Assert.True(monsters[0].b_isDead && monsters[1].b_isDead);
        debug.CoinUp();
        Assert.Equal(100, Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentCoin);
        Assert.Equal("100", Singleton<StatusUI>.Instance.txt_Coin.text);

        // "1" and "2" lead to Ch1_2. That load destroys the old debug object, so a new one is
        // fetched to go back to the main menu with an empty second part.
        debug.GoToScene("1", "2");
        EngineLoop.Step();
        Assert.Equal("Ch1_2", ActiveScene);
        Assert.False(debug, "the debug object belongs to the scene it left");
        MenuPages.Debugger().GoToScene(Scenes.MainMenu, "");
        EngineLoop.Step();
        Assert.Equal(Scenes.MainMenu, ActiveScene);
    }

    [Fact]
    public void TheCaptureToolsWriteTheirFilesAroundTheMapsBoundaries()
    {
        NewGame();
        string folder = Directory.GetCurrentDirectory();
        // The capture files are looked for in the current directory, so it is switched to this
        // test's save folder and restored in finally even if an assertion fails.
        Directory.CreateDirectory(saveFolder);
        Directory.SetCurrentDirectory(saveFolder);
        try
        {
            MenuPages.MapCapture(1, 1);
            Press(KeyCode.Space);
            Assert.True(File.Exists("Chapter_1_1.png"));

            MapEndLineAuto lines = MenuPages.MapEndLine(1, 2);
            lines.TestBtn();
            // For map 1_2, TestBtn puts the upper line at y 60 and the left line at x -60 and
            // writes Chapter_1_2.png.
            Assert.Equal(60f, lines.upLine.transform.position.y, 3);
            Assert.Equal(-60f, lines.leftLine.transform.position.x, 3);
            Assert.True(File.Exists("Chapter_1_2.png"));
            lines.CaptureWhiteBoxWithDoor();
            Assert.True(File.Exists("Chapter_1_2_Box_Door.png"));
            Assert.Equal(Color.black, lines.door_Left.GetComponent<SpriteRenderer>().color);
            lines.SetDoor();
            Assert.Equal(-50f, lines.door_Left.transform.localPosition.x, 3);

            // With chapter 0, CaptureWhiteBox writes no file.
            lines.chapter = 0;
            lines.CaptureWhiteBox();
            Assert.False(File.Exists("Chapter_0_2_Box.png"), "no chapter number: nothing is captured");
        }
        finally { Directory.SetCurrentDirectory(folder); }
    }
}

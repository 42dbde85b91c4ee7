/*
 * Opens the pause menu over seeded data and checks which rows it shows, then that each page opens
 * with its own selector and closes back to the main page. The passive and plate rows stay hidden
 * until the save has a skill point and the Emotion item. One Escape on the main page closes the
 * whole menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuPageTests : GameTest
{
    [Fact]
    public void ThePauseMenuOpensEachPageAndTheBackKeyReturns()
    {
        NewGame();
        StaticDataManager data = Singleton<StaticDataManager>.Instance;
        data.SetPlayerDataAbility(Jump, true);
        data.SetPlayerDataAbility((int)STATUS.Spirit, true);
        UI_Ingame ingame = Singleton<UIMainMenu>.Instance.ui_Ingame;
        GameObject[] pages = ingame.obj_UI;
        Press(KeyCode.Escape);
        // A row counts as hidden only when its button object and its selector slot are both off:
        // slot 3 for passive, slot 5 for plate.
        Assert.False(ingame.obj_Btn[InGameMenu.PassiveButton].activeSelf || ingame.selecter.b_Actived[3], "no points, no skill: no passive row");
        Assert.False(ingame.obj_Btn[InGameMenu.PlateButton].activeSelf || ingame.selecter.b_Actived[5], "no plate yet");
        Press(KeyCode.Escape);
        EngineLoop.Run(10);

        // The item and the point are added while the menu is closed; reopening it then shows both
        // rows.
        data.playerstatusdata.Item_Importantdata[(int)ItemName.Emotion].b_ItemEnabled = true;
        Player._Status.AddCurrentSpecificPoint(1);
        Press(KeyCode.Escape);
        Assert.True(ingame.obj_Btn[InGameMenu.PassiveButton].activeSelf && ingame.obj_Btn[InGameMenu.PlateButton].activeSelf);
        Assert.True(pages[InGameMenu.MainPage].activeSelf);
        Press(KeyCode.Z);
        Assert.True(pages[InGameMenu.InventoryPage].activeSelf && !pages[InGameMenu.MainPage].activeSelf);
        // Opening a page swaps selectors: the main one is hidden and the inventory's own is shown.
        Assert.False(ingame.selecter.gameObject.activeSelf);
        Assert.True(ingame.ui_inventory.selecter_Inventory.gameObject.activeSelf);
        Press(KeyCode.Escape);
        Assert.True(pages[InGameMenu.MainPage].activeSelf && !pages[InGameMenu.InventoryPage].activeSelf);

        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Assert.True(pages[InGameMenu.OptionPage].activeSelf);
        Press(KeyCode.Escape);
        Assert.True(pages[InGameMenu.MainPage].activeSelf && !pages[InGameMenu.OptionPage].activeSelf);

        for (int i = 0; i < 3; i++) Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Assert.True(pages[InGameMenu.PassivePage].activeSelf);
        Press(KeyCode.Escape);
        Assert.True(pages[InGameMenu.MainPage].activeSelf);

        Press(KeyCode.UpArrow);
        Press(KeyCode.Z);
        Assert.True(pages[InGameMenu.PlatePage].activeSelf);
        Press(KeyCode.Z);
        Assert.True(pages[InGameMenu.MainPage].activeSelf, "the plate's back row closes it");
        Press(KeyCode.Escape);
        Assert.False(Singleton<UIMainMenu>.Instance.mainMenuObj.activeSelf, "one back press on the main page closes the menu");
    }
}

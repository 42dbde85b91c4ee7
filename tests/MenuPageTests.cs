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
        data.SetPlayerDataAbility(3, true);
        data.SetPlayerDataAbility(13, true);
        data.playerstatusdata.Item_Importantdata[(int)ItemName.Emotion].b_ItemEnabled = true;
        Player._Status.AddCurrentSpecificPoint(1);
        UI_Ingame ingame = Singleton<UIMainMenu>.Instance.ui_Ingame;
        GameObject[] pages = ingame.obj_UI;

        Press(KeyCode.Escape);
        Assert.True(pages[InGameMenu.MainPage].activeSelf);
        Press(KeyCode.Z);
        Assert.True(pages[InGameMenu.InventoryPage].activeSelf && !pages[InGameMenu.MainPage].activeSelf);
        Assert.False(ingame.selecter.gameObject.activeSelf);
        Assert.True(ingame.ui_inventory.selecter_Inventory.gameObject.activeSelf);
        Press(KeyCode.Escape);
        Assert.True(pages[InGameMenu.MainPage].activeSelf && !pages[InGameMenu.InventoryPage].activeSelf);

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
    }
}

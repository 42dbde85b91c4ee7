/*
 * Opens the merchant's shop in a new game and checks buying through key presses. An upgrade and a
 * map each take their price, raise a level or mark a chapter, and are still there after the
 * sellers are reset and the save is loaded. A purchase with too few coins shakes the panel and
 * changes nothing. Each test must call OpenShop first, because it sets the shared shop and data
 * fields that the assertions read.
 */
using UnityEngine;
using Xunit;

// The shop the merchant opens: buying upgrades and maps with coins.
public class ShopTests : GameTest
{
    UI_Shop shop;
    PlayerData data;

    // A new game with coins, the merchant beside the player, talked to until the shop is open.
    void OpenShop(int coins)
    {
        NewGame();
        // English is chosen so the item names compared as text match.
        Singleton<OptionManager>.Instance.langType = LangType.Eng;
        data = Singleton<StaticDataManager>.Instance.playerstatusdata;
        Player._Status.SetCurrentCoin(coins);
        shop = Npcs.Shop();
        NPC_Base merchant = Npcs.Npc<NPC_Base>("Merchant", 3, 1f, "NPC_Merchant");
        merchant.ui_shop = shop;
        merchant.gameObject.SetActive(true);
        Press(KeyCode.UpArrow);
        // Up starts the talk, and stepping waits up to 180 frames for the dialog; 60 more frames
        // pass before Z moves on to the page that opens the shop.
        for (int i = 0; i < 180 && !merchant.b_isOnDialog; i++) EngineLoop.Step();
        EngineLoop.Run(60);
        Press(KeyCode.Z);
    }

    [Fact]
    public void BuyingAnUpgradeOrAMapRaisesItsLevelTakesTheCoinsAndSaves()
    {
        OpenShop(450);
        Assert.True(shop.ShopPanel.activeSelf, "the merchant's last page opens the shop");
        Assert.False(Player.b_isPlaying);
        Press(KeyCode.DownArrow);
        Assert.Equal("Potion upgrade 1", shop.txt_ExplainName.text);
        Assert.Equal("100", shop.shopitem[0].txt_Price.text);

        Press(KeyCode.Z);
        Assert.True(shop.BuyPanel.activeSelf);
        Press(KeyCode.Z);
        Assert.False(shop.BuyPanel.activeSelf);
        Assert.True(shop.ShopPanel.activeSelf);
        Assert.Equal(1, Singleton<ItemSellerData>.Instance.GetPotionLevel());
        // 450 coins less the price of 100 leaves 350, and the next potion level is then priced at
        // 200.
        Assert.Equal(350, data.n_CurrentCoin);
        Assert.Equal("200", shop.shopitem[0].txt_Price.text);

        for (int i = 0; i < 4; i++) Press(KeyCode.DownArrow);
        Assert.Equal("Chapter 1 map", shop.txt_ExplainName.text);
        Press(KeyCode.Z);
        Press(KeyCode.Z);
        Assert.True(Singleton<MapSellerManager>.Instance.CheckChapterDetail(0));
        // The map costs 300, so 350 less 300 leaves 50.
        Assert.Equal(50, data.n_CurrentCoin);
        Assert.False(shop.sel_Items.b_Actived[4], "the map is sold out");

        // Clearing the sellers' state and then loading the saved items, maps and coins shows that
        // the purchases reached the save and were not only held in memory.
        Singleton<ItemSellerData>.Instance.InitALL();
        Singleton<MapSellerManager>.Instance.InitALL();
        Singleton<StaticDataManager>.Instance.Load_SaveShopitem();
        Singleton<StaticDataManager>.Instance.Load_SaveMapitem();
        Singleton<StaticDataManager>.Instance.Load_SaveCoin();
        Assert.Equal(1, Singleton<ItemSellerData>.Instance.GetPotionLevel());
        Assert.True(Singleton<MapSellerManager>.Instance.CheckChapterDetail(0));
        Assert.Equal(50, data.n_CurrentCoin);
    }

    [Fact]
    public void WithTooFewCoinsThePanelShakesAndNothingChangesAndBackClosesTheShop()
    {
        OpenShop(50);
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Press(KeyCode.Z);
        // The iTween component on the shop panel is the shake; the HP level, max HP and coins all
        // stay at their starting values.
        Assert.NotNull(shop.ShopPanel.GetComponent<iTween>());
        Assert.Equal(0, Singleton<ItemSellerData>.Instance.GetHPLevel());
        Assert.Equal(100, data.n_MaxHP);
        Assert.Equal(50, data.n_CurrentCoin);

        // The first Escape leaves the buy panel and the second closes the shop, after which the
        // player gets control back within 10 frames.
        Press(KeyCode.Escape);
        Assert.False(shop.BuyPanel.activeSelf);
        Press(KeyCode.Escape);
        Assert.False(shop.ShopPanel.activeSelf);
        EngineLoop.Run(10);
        Assert.True(Player.b_isPlaying && Player.b_CanGetInput, "the player plays on");
    }
}

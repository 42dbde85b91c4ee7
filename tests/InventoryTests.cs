/*
 * Drives the in-game inventory by key presses after seeding the save data with abilities, a
 * weapon, items and visited maps, then checks the texts, slot states and sprites the inventory
 * derives from that data. The first test walks the weapon row, equips a weapon, tries to change it
 * under a block and ends on the data page. The second checks how the potion level and learned
 * skills change the explanation texts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : GameTest
{
    [Fact]
    public void TheInventoryListsTheSavedItemsAndEquipsAnEnabledWeapon()
    {
        NewGame();
        StaticDataManager data = Singleton<StaticDataManager>.Instance;
        data.SetPlayerDataAbility(Jump, true);
        Player._Status.SetWeaponTrue((int)e_WeaponType.Sword);
        data.playerstatusdata.item_Flowerdata[2].b_ItemEnabled = true;
        data.playerstatusdata.Item_Importantdata[3].b_ItemEnabled = true;
        // These two visited maps are what the explored figure on the data page, 67, is checked
        // against at the end.
        Singleton<UserData_WorldMap>.Instance.SetLoadVisitMap(new[] { 1, 2 });
        UI_Inventory inv = Singleton<UIMainMenu>.Instance.ui_Ingame.ui_inventory;

        Press(KeyCode.Escape);
        Press(KeyCode.Z);
        Assert.Equal("꽃", inv.txt_FlowerTitle.text);
        // Each slot state pairs with one icon: Enabled shows spr_Positive, Disabled shows
        // spr_Negative and Locked shows spr_Null, as the next three asserts check slot by slot.
        Assert.Equal(new[] { itemstate.Enabled, itemstate.Disabled, itemstate.Locked }, new[] { inv.Item_Weapon[0].e_Itemstate, inv.Item_Weapon[1].e_Itemstate, inv.Item_Weapon[2].e_Itemstate });
        Assert.Same(inv.Item_Weapon[0].spr_Positive, inv.Item_Weapon[0].img_Icon.sprite);
        Assert.Same(inv.Item_Weapon[1].spr_Negative, inv.Item_Weapon[1].img_Icon.sprite);
        Assert.Same(inv.Item_Weapon[2].spr_Null, inv.Item_Weapon[2].img_Icon.sprite);
        Assert.Equal(itemstate.Enabled, inv.Item_Flower[2].e_Itemstate);
        Assert.Equal(itemstate.Locked, inv.Item_Flower[0].e_Itemstate);

        // Two downs and Z enter the weapon row, and the right arrow moves the cursor to slot 1,
        // whose name shows in the explanation.
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Press(KeyCode.RightArrow);
        Assert.Equal("검", inv.txt_ExplainName.text);
        UI_BtnImageChanger chosen = inv.Item_Weapon[1].obj.GetComponent<UI_BtnImageChanger>();
        Assert.Same(chosen.SprPositive[0], inv.Item_Weapon[1].obj.GetComponent<Image>().sprite);
        Assert.Same(inv.Item_Weapon[0].obj.GetComponent<UI_BtnImageChanger>().SprNegative[0], inv.Item_Weapon[0].obj.GetComponent<Image>().sprite);
        Press(KeyCode.Z);
        Assert.Equal(e_WeaponType.Sword, Player._Status.weapontype);
        Assert.Equal("2", Singleton<StatusUI>.Instance.txt_Weapon.text);

        // Slot 2 is locked, so confirming on it leaves the equipped weapon as it was.
        Press(KeyCode.RightArrow);
        Press(KeyCode.Z);
        Assert.Equal(e_WeaponType.Sword, Player._Status.weapontype);
        // With weapon changes blocked, confirming on slot 1 moves its object, read five steps
        // later, while the weapon type stays Sword.
        Player._Status.BlockChangeWeapon();
        Press(KeyCode.LeftArrow);
        Vector3 at = inv.Item_Weapon[1].obj.transform.position;
        Press(KeyCode.Z);
        EngineLoop.Run(5);
        Assert.NotEqual(at, inv.Item_Weapon[1].obj.transform.position);
        Assert.Equal(e_WeaponType.Sword, Player._Status.weapontype);

        Press(KeyCode.Escape);
        Press(KeyCode.UpArrow);
        Press(KeyCode.UpArrow);
        Press(KeyCode.Z);
        // Two rights reach the item whose name is checked, and a third right opens the data page.
        for (int i = 0; i < 2; i++) Press(KeyCode.RightArrow);
        Assert.Equal("소지품", inv.txt_ExplainName.text);
        Press(KeyCode.RightArrow);
        Assert.True(inv.DataObj.activeSelf);
        Assert.Equal("탐험한 지역", inv.txt_Data_Explored_Name.text);
        Assert.Equal("67", inv.txt_Data_Explored_Data.text);
        Assert.Equal("%", inv.txt_Data_Explored_Percent.text);
    }

    [Fact]
    public void ExplanationsFollowTheItemsLevelAndTheWeaponSkillsLearned()
    {
        NewGame();
        StaticDataManager data = Singleton<StaticDataManager>.Instance;
        data.SetPlayerDataAbility(Jump, true);
        data.playerstatusdata.Item_Importantdata[0].b_ItemEnabled = true;
        Singleton<ItemSellerData>.Instance.SetPotionLevel(1);
        UI_Inventory inv = Singleton<UIMainMenu>.Instance.ui_Ingame.ui_inventory;
        Press(KeyCode.Escape);
        Press(KeyCode.Z);
        // No flower entry is enabled in this save, so the flower title shows the placeholder; the
        // first test, with one flower enabled, shows a name instead.
        Assert.Equal("???", inv.txt_FlowerTitle.text);
        // The potion icon is taken from spr_PotionUpgrade130 at the index given by the potion
        // level set above, 1.
        Assert.Same(inv.spr_PotionUpgrade130[1], inv.Item_Important[0].img_Icon.sprite);

        Press(KeyCode.Z);
        Assert.Equal("호리병 +1", inv.txt_ExplainName.text);
        Assert.Equal("마시면 체력을 55 회복합니다.", inv.txt_Explain.text);
        Assert.Equal("[A]로 마십니다. 남은 횟수: 3/3", inv.txt_SubExplain.text);

        Press(KeyCode.Escape);
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Assert.Equal("낫", inv.txt_ExplainName.text);
        Assert.Equal(string.Empty, inv.txt_SubExplain.text);
        // Right then left moves off the slot and back, so the slot is selected again and the
        // sub-explanation is built from the changed status.
        Player._Status.SetAbilityTrue(ActiveSkill);
        Press(KeyCode.RightArrow);
        Press(KeyCode.LeftArrow);
        Assert.Equal("[C]: 기술", inv.txt_SubExplain.text);
        Player._Status.SetWeaponTrue((int)e_WeaponType.Sword);
        Press(KeyCode.RightArrow);
        Press(KeyCode.LeftArrow);
        Assert.Equal("[C]: 기술\n마나를 씁니다 (키보드)", inv.txt_SubExplain.text);
    }
}

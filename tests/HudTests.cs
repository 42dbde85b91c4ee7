/*
 * Checks that the StatusUI HUD mirrors the player's status. Its texts and fills follow HP, MP,
 * coins and potions as PlayerStatus changes them. A trigger area moves the HP and coin panels to
 * their down positions while the player is inside it.
 */
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
    [Fact]
    public void TheHudShowsThePlayersDataAndFollowsItsChanges()
    {
        NewGame();
        StatusUI hud = Singleton<StatusUI>.Instance;
        PlayerStatus status = Player._Status;
        Assert.Equal("100 / 100", hud.txt_Hp.text);
        Assert.Equal("100 / 100", hud.txt_Mp.text);
        Assert.Equal("0", hud.txt_Coin.text);
        Assert.Equal("1", hud.txt_Weapon.text);
        Assert.False(hud.HUD.activeSelf, "without the potion ability the HUD stays hidden");

        // The HUD shows once the potion ability is on and SetStatusUI(true) is called, and then
        // reads 3 potions.
        status.SetAbilityTrue(UseItem);
        status.SetStatusUI(true);
        Assert.True(hud.HUD.activeInHierarchy);
        Assert.Equal("3", hud.txt_Potion.text);

        status.SetCurrentHP(40);
        Assert.Equal("40 / 100", hud.txt_Hp.text);
        Assert.Equal(0.4f, hud.Slider_HP.fillAmount, 3);
        // Adding 80 to 40 HP shows 100 / 100, so HP is capped at the max.
        status.AddCurrentHP(80);
        Assert.Equal("100 / 100", hud.txt_Hp.text);
        // Zero potions turns the potion icon gray.
        status.SetCurrentPotion(0);
        Assert.Equal("0", hud.txt_Potion.text);
        Assert.Equal(Color.gray, hud.img_Potion.color);

        status.ReduceCurrentMP(30);
        Assert.Equal("70 / 100", hud.txt_Mp.text);
        // 70 of 100 MP gives a fill of 0.7.
        Assert.Equal(0.7f, hud.Slider_MP.fillAmount, 3);
        status.AddCurrentCoin(25);
        Assert.Equal("25", hud.txt_Coin.text);
        // The MP fill sits at the position ManaBarPosition reports.
        Assert.Equal(hud.MP_Fill_MP.transform.position, Singleton<ManaBarPosition>.Instance.GetPosition());
    }

    [Fact]
    public void TheHudMovesDownWhileThePlayerIsInsideATriggerArea()
    {
        NewGame();
        StatusUI hud = Singleton<StatusUI>.Instance;
        MenuPages.StatusUITrigger("Cover", new Vector3(8f, 0f, 0f), new Vector2(2f, 4f));
        EngineLoop.Step();
        Assert.Equal(hud.HPDefaultPos, hud.HP.transform.localPosition);

        // The key is held across frames instead of using Press, so the walk is continuous. Once
        // past x 11, beyond the 2-wide area at x 8, both panels are back at their default
        // positions.
        Input.SetKey(KeyCode.RightArrow, true);
        for (int i = 0; i < 120 && Player.transform.position.x < 8f; i++) EngineLoop.Step();
        EngineLoop.Step();
        Assert.Equal(hud.HPDownPos, hud.HP.transform.localPosition);
        Assert.Equal(hud.CoinDownPos, hud.Coin.transform.localPosition);

        for (int i = 0; i < 120 && Player.transform.position.x < 11f; i++) EngineLoop.Step();
        Input.SetKey(KeyCode.RightArrow, false);
        EngineLoop.Step();
        Assert.Equal(hud.HPDefaultPos, hud.HP.transform.localPosition);
        Assert.Equal(hud.CoinDefaultPos, hud.Coin.transform.localPosition);
    }
}

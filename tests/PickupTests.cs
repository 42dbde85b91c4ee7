/*
 * Takes items from the drop pool, places them near the player and runs frames. The tests check
 * that coins add their prices and go back to the pool, that a mana orb travels to the player on
 * its own and restores MP, and that coins out of reach are pulled in only once the magnet trait is
 * applied.
 */
using UnityEngine;
using Xunit;

public class PickupTests : GameTest
{
    /// <summary>
    /// Reads the singleton again on every access, so it stays current after NewGame.
    /// </summary>
    static PlayerData Data { get { return Singleton<StaticDataManager>.Instance.playerstatusdata; } }

    /// <summary>
    /// Takes an item from the pool, positions it relative to the player and activates it.
    /// </summary>
    static GameObject Drop(EDropItem item, Vector3 offset)
    {
        GameObject drop = Singleton<ObjectPooler_DropItem>.Instance.GetObject(item);
        drop.transform.position = Player.transform.position + offset;
        drop.SetActive(true);
        return drop;
    }

    [Fact]
    public void WalkingIntoCoinsAddsTheirPricesAndReturnsThemToThePool()
    {
        NewGame();
        // Coin_5 plus Coin_1 must total 6, so a new game starts with 0 coins.
        GameObject coin = Drop(EDropItem.Coin_5, new Vector3(2f, 1f, 0f));
        GameObject one = Drop(EDropItem.Coin_1, new Vector3(4f, 1f, 0f));
        EngineLoop.Run(60);
        Assert.True(coin.activeSelf && one.activeSelf, "the coins lie on the ground until the player comes");
        Press(KeyCode.RightArrow, 60);

        Assert.Equal(6, Data.n_CurrentCoin);
        Assert.Equal("6", Singleton<StatusUI>.Instance.txt_Coin.text);
        Assert.False(coin.activeSelf || one.activeSelf);
        // A collected coin is returned to the pool: the next Coin_5 request gives back the same
        // instance.
        Assert.Same(coin, Singleton<ObjectPooler_DropItem>.Instance.GetObject(EDropItem.Coin_5));
    }

    [Fact]
    public void AManaOrbFliesToThePlayerAndRestoresMana()
    {
        NewGame();
        // MP starts at 20 and must reach 30 after 90 frames with no input, so the orb comes to the
        // player by itself.
        Player._Status.SetCurrentMP(20);
        GameObject orb = Drop(EDropItem.RestoreMP, new Vector3(-3f, 2f, 0f));
        EngineLoop.Run(90);
        Assert.False(orb.activeSelf);
        Assert.Equal(30, Data.n_CurrentMP);
    }

    [Fact]
    public void TheMagnetPullsCoinsInOnlyWhenItsTraitIsOn()
    {
        NewGame();
        GameObject far = Drop(EDropItem.Coin_1, new Vector3(3f, 0.5f, 0f));
        EngineLoop.Run(90);
        Assert.True(far.activeSelf, "without the magnet a coin out of reach stays");

        // Setting the flag alone is not enough: CheckSpecific applies it before the coin starts
        // moving in.
        Data.b_SpecificEnabled[0].b_Enabled = true;
        Player._Status.CheckSpecific();
        EngineLoop.Run(90);
        Assert.False(far.activeSelf);
        Assert.Equal(1, Data.n_CurrentCoin);
    }
}

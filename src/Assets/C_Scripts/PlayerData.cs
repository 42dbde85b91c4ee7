/// <summary>
/// Serializable snapshot of the player's type, HP, MP, coins, points, unlocks and item holdings.
/// The arrays are created at fixed lengths: 20 ability, 24 specific and 8 weapon flags, and 7, 7
/// and 8 ItemData slots. n_MaxSpecificPoint starts at 99.
/// </summary>
[System.Serializable]
public class PlayerData
{
    /// <summary>
    /// A named on/off pair, the element of the three unlock arrays.
    /// </summary>
    [System.Serializable]
    public struct EnabledItem
    {
        public string str_Name;
        public bool b_Enabled;
    }

    public PlayerMover.PlayerType Savedplayertype;
    public int n_CurrentPlayerType;

    public int n_MaxHP;
    public int n_CurrentHP;
    public int n_BonusHP;
    public int n_MaxMP;
    public int n_CurrentMP;
    public int n_PreMP;
    public int n_DirtManaCount;

    public int n_CurrentCoin;
    public int n_CurrentWeapon;
    public int n_MaxSpecificPoint = 99;
    public int n_CurrentSpecificPoint;
    public int n_MaxFugitve;
    public int n_AccumulatedFugitive;

    public EnabledItem[] b_AbilityEnabled = new EnabledItem[20];
    public EnabledItem[] b_SpecificEnabled = new EnabledItem[24];
    public EnabledItem[] b_WeaponEnabled = new EnabledItem[8];
    public ItemData[] Item_Importantdata = new ItemData[7];
    public ItemData[] item_Flowerdata = new ItemData[7];
    public ItemData[] Item_WeaponEnchantdata = new ItemData[8];
}

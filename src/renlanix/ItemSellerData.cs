/*
 * Keeps three upgrade levels, and each level indexes its own price table, so level n costs
 * table[n]. The max level is the table length plus one, and IsMaxLevel holds from a level equal to
 * the length. With four prices, levels 0 to 3 cost 100 to 400 and level 4 counts as max.
 */
using UnityEngine;

public class ItemSellerData : Singleton<ItemSellerData>
{
    public int i_PotionLevel;
    public int i_HPLevel;
    public int i_MPLevel;

    [SerializeField]
    private int[] PotionPrice = { 100, 200, 300, 400 };
    [SerializeField]
    private int[] HPMaxPrice = { 100, 200, 300, 400 };
    [SerializeField]
    private int[] MPMaxPrice = { 100, 200, 300, 400 };

    public int GetPotionMaxLevel { get { return PotionPrice.Length + 1; } }
    public int GetHPMaxLevel { get { return HPMaxPrice.Length + 1; } }
    public int GetMPMaxLevel { get { return MPMaxPrice.Length + 1; } }

    /// <summary>
    /// Sets all three levels back to 0, the first price.
    /// </summary>
    public void InitALL()
    {
        i_PotionLevel = 0;
        i_HPLevel = 0;
        i_MPLevel = 0;
    }

    public int GetPotionLevel()
    {
        return i_PotionLevel;
    }
    public int GetHPLevel()
    {
        return i_HPLevel;
    }
    public int GetMPLevel()
    {
        return i_MPLevel;
    }

    public void SetPotionLevel(int _level)
    {
        i_PotionLevel = _level;
    }
    public void SetHPLevel(int _level)
    {
        i_HPLevel = _level;
    }
    public void SetMPLevel(int _level)
    {
        i_MPLevel = _level;
    }

    public bool PotionIsMaxLevel()
    {
        return i_PotionLevel >= GetPotionMaxLevel - 1;
    }
    public bool HPIsMaxLevel()
    {
        return i_HPLevel >= GetHPMaxLevel - 1;
    }
    public bool MPIsMaxLevel()
    {
        return i_MPLevel >= GetMPMaxLevel - 1;
    }

    public int GetPotionPrice()
    {
        // Call only below max level: level 4 of a four-price table throws
        // IndexOutOfRangeException.
        return PotionPrice[i_PotionLevel];
    }
    public int GetHPMaxPrice()
    {
        return HPMaxPrice[i_HPLevel];
    }
    public int GetMPMaxPrice()
    {
        return MPMaxPrice[i_MPLevel];
    }
}

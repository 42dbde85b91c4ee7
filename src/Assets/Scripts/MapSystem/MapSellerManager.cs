/*
 * Stores which chapters' detailed maps are owned, the map prices and a compass flag. It saves and
 * restores the ownership flags as a bool array, indexed by the chapter numbers that
 * MapInfomation.GetDetailIndex produces.
 */
using UnityEngine;

public class MapSellerManager : Singleton<MapSellerManager>
{
    [SerializeField]
    private bool compass = false;
    [SerializeField]
    private bool[] chapterDetailMap = new bool[10];
    [SerializeField]
    private int[] MapPrice = new int[10];

    private bool[] chapterObjOn = new bool[10];
    private bool[] chapterPlayerOn = new bool[10];



    public void InitALL()
    {
        // Resets only the ownership flags; chapterObjOn and chapterPlayerOn keep their values.
        chapterDetailMap = new bool[10];
    }

    public bool CheckChapterDetail(int _index)
    {
        return chapterDetailMap[_index];
    }

    public bool[] GetChapterDetailMaps()
    {
        // Returns the live array, not a copy, so any write by the caller changes ownership
        // directly.
        return chapterDetailMap;
    }

    public void SetChapterDetailMaps(bool[] _array)
    {
        // The array takes the loaded length. With a shorter saved array, CheckChapterDetail throws
        // for higher indices, as does ChangeChapterDetail for those indices below 10.
        chapterDetailMap = new bool[_array.Length];
        for (int ii = 0; ii < _array.Length; ii++)
        {
            chapterDetailMap[ii] = _array[ii];

        }
    }

    public bool CheckCompass()
    {
        return compass;
    }

    /// <summary>
    /// The index range picks the target: 0–9 sets detail flags, 10–19 chapterObjOn and 20–29
    /// chapterPlayerOn. For example, 13 sets chapterObjOn[3], values of 30 or more change nothing,
    /// and negative values throw.
    /// </summary>
    public void ChangeChapterDetail(int _index, bool _ToChange)
    {
        if (_index < 10)
        {
            chapterDetailMap[_index] = _ToChange;
        }

        else if (_index < 20)
        {
            chapterObjOn[_index - 10] = _ToChange;
        }
        else if (_index < 30)
        {
            chapterPlayerOn[_index - 20] = _ToChange;
        }
    }


    public int CheckMapPrice(int _Index)
    {
        return MapPrice[_Index]; 
    }
}

/*
 * Keeps two lists of integer ids, for destroyed objects and used tombs. It exposes them as arrays
 * for saving and rebuilds them from arrays on load. Recording a destroyed object also triggers a
 * save through StaticDataManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectManager : Singleton<ObjectManager>
{
    public List<int> destroyedObjects = new List<int>();
    public List<int> useSPTombs = new List<int>();
    public void InitALL()
    {
        destroyedObjects.Clear();
        useSPTombs.Clear();
    }

    public int[] GetDestroyObjects()
    {
        return destroyedObjects.ToArray();
    }

    public int[] GetUseSPTombs()
    {
        return useSPTombs.ToArray();
    }


    /// <summary>
    /// Replaces the current contents with the given array, so loading the same array twice leaves
    /// no duplicates.
    /// </summary>
    public void SetDestroyObjectData(int[] _array)
    {
        destroyedObjects.Clear();
        for (int ii = 0; ii < _array.Length; ii++)
        {
            destroyedObjects.Add(_array[ii]);
        }
    }

    public void SetUseTombsData(int[] _array)
    {
        useSPTombs.Clear();
        for (int ii = 0; ii < _array.Length; ii++)
        {
            useSPTombs.Add(_array[ii]);
        }
    }

    /// <summary>
    /// An id already in the list is not added again, but the save call still runs on every call,
    /// including for a repeated id.
    /// </summary>
    public void AddDestroyObject(int _index)
    {

        if(destroyedObjects.Contains(_index) == false)
        {
            destroyedObjects.Add(_index);
        }
        Singleton<StaticDataManager>.Instance.Save_SaveObject();
    }

    public bool CheckDestroyObject(int _index)
    {
        return destroyedObjects.Contains(_index);
    }
}

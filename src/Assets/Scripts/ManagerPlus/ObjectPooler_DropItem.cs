/*
 * Holds fixed pools of coin and mana-restore pickups, one array per EDropItem type. A pickup
 * counts as free while inactive: GetObject hands one out and PoolObject takes it back by
 * deactivating it, so nothing is instantiated or destroyed here.
 */
using UnityEngine;

public class ObjectPooler_DropItem : Singleton<ObjectPooler_DropItem>
{
    

    public  GameObject[] Coin_1;
    public  GameObject[] Coin_5;
    public  GameObject[] RestoreMP;

    public void AllObjectOff()
    {
        for (int ii = 0; ii < Coin_1.Length; ii++)
        {
            Coin_1[ii].SetActive(false);
        }

        for (int ii = 0; ii < Coin_5.Length; ii++)
        {
            Coin_5[ii].SetActive(false);
        }

        for (int ii = 0; ii < RestoreMP.Length; ii++)
        {
            RestoreMP[ii].SetActive(false);
        }

    }


    /// <summary>
    /// Scans only the array that matches the requested type and returns its first inactive entry.
    /// It returns null when all of that type are active or when the enum value has no case here.
    /// The returned object stays inactive until the caller activates it, so a second call before
    /// then returns the same object.
    /// </summary>
    public GameObject GetObject(EDropItem _eDropItem)
    {
        switch(_eDropItem)
        {
            case (EDropItem.Coin_1):
                {
                    for (int ii = 0; ii < Coin_1.Length; ii++)
                    {
                        if (Coin_1[ii].activeSelf == false)
                        {
                            return Coin_1[ii];
                        }
                    }
                }
                break;

            case (EDropItem.Coin_5):
                {
                    for (int ii = 0; ii < Coin_5.Length; ii++)
                    {
                        if (Coin_5[ii].activeSelf == false)
                        {
                            return Coin_5[ii];
                        }
                    }
                }
                break;

            case (EDropItem.RestoreMP):
                {
                    for (int ii = 0; ii < RestoreMP.Length; ii++)
                    {
                        if (RestoreMP[ii].activeSelf == false)
                        {
                            return RestoreMP[ii];
                        }
                    }
                }
                break;
        }
        

        return null;
    }

    public void PoolObject(GameObject obj)
    {
        obj.SetActive(false);
    }
}

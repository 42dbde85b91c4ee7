/*
 * Keeps one list of instances per AttackPrefab entry, indexed by the AttackType value cast to int.
 * GetObject returns the first inactive, non-null instance in that list, or instantiates,
 * deactivates and stores a new one. PoolObject only deactivates, so objects never leave their
 * list. Awake sets current and builds the lists, so it must run before any GetObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler_Player : MonoBehaviour
{
    public static ObjectPooler_Player current;

    //AttackType 순서
    public GameObject[] AttackPrefab;

    List<GameObject>[] pooledObjects;

    void Awake()
    {
        current = this;
        pooledObjects = new List<GameObject>[AttackPrefab.Length];
        for (int i = 0; i < pooledObjects.Length; i++)
        {
            pooledObjects[i] = new List<GameObject>();
        }
    }

    public GameObject GetObject(AttackType _attackType)
    {
        List<GameObject> pool = pooledObjects[(int)_attackType];
        for (int i = 0; i < pool.Count; i++)
        {
            if (pool[i] != null && pool[i].activeSelf == false)
            {
                return pool[i];
            }
        }

        GameObject obj = Instantiate(AttackPrefab[(int)_attackType]);
        obj.SetActive(false);
        pool.Add(obj);
        return obj;
    }

    public void PoolObject(GameObject obj)
    {
        obj.SetActive(false);
    }
}

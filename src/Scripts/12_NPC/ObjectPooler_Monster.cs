using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler_Monster : MonoBehaviour
{
    public static ObjectPooler_Monster current;

    Dictionary<GameObject, List<GameObject>> pooledObjects = new Dictionary<GameObject, List<GameObject>>();

    void Awake()
    {
        current = this;
    }

    public GameObject GetObject(GameObject _prefab)
    {
        if (!pooledObjects.ContainsKey(_prefab))
        {
            pooledObjects.Add(_prefab, new List<GameObject>());
        }

        List<GameObject> pool = pooledObjects[_prefab];
        for (int i = 0; i < pool.Count; i++)
        {
            if (pool[i] != null && pool[i].activeSelf == false)
            {
                return pool[i];
            }
        }

        GameObject obj = Instantiate(_prefab);
        obj.SetActive(false);
        pool.Add(obj);
        return obj;
    }

    public void PoolObject(GameObject obj)
    {
        obj.SetActive(false);
    }
}

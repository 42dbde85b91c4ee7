// Stand-in for SimplePool: copies of a prefab are reused. Despawn deactivates a copy and keeps it for the next
// Spawn of its prefab; an object that no pool made is destroyed instead.
using System.Collections.Generic;
using UnityEngine;

public static class SimplePool
{
    static readonly Dictionary<GameObject, Stack<GameObject>> inactive = new Dictionary<GameObject, Stack<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
    {
        Stack<GameObject> pool;
        if (!inactive.TryGetValue(prefab, out pool))
        {
            pool = new Stack<GameObject>();
            inactive[prefab] = pool;
        }
        GameObject obj = null;
        while (obj == null && pool.Count > 0) obj = pool.Pop();
        if (obj == null)
        {
            obj = Object.Instantiate(prefab, pos, rot);
            prefabOf[obj] = prefab;
        }
        obj.transform.position = pos;
        obj.transform.rotation = rot;
        obj.SetActive(true);
        return obj;
    }

    public static void Despawn(GameObject obj)
    {
        GameObject prefab;
        if (!prefabOf.TryGetValue(obj, out prefab))
        {
            Debug.Log("Object '" + obj.name + "' wasn't spawned from a pool. Destroying it instead.");
            Object.Destroy(obj);
            return;
        }
        obj.SetActive(false);
        inactive[prefab].Push(obj);
    }
}

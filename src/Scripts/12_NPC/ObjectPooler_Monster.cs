using UnityEngine;

public class ObjectPooler_Monster : ObjectPooler_Scene
{
    public static new ObjectPooler_Monster current;

    void Awake()
    {
        current = this;
    }

    // A bullet comes out already on (BulletShooter reaches its children at once; it starts moving after its
    // delay, once the shooter has placed and turned it).
    public new GameObject GetObject(GameObject _prefab)
    {
        GameObject obj = base.GetObject(_prefab);
        obj.SetActive(true);
        return obj;
    }
}

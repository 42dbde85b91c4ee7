using UnityEngine;

public class ObjectPooler_Monster : ObjectPooler_Scene
{
    public static new ObjectPooler_Monster current;

    void Awake()
    {
        current = this;
    }
}

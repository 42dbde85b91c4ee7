/*
 * Boss monster that runs the MonsterBase update every frame unchanged.
 */
using UnityEngine;
using FMODUnity;

public class Boss_Ch03 : MonsterBase
{ 
    void Update()
    {
        base.Update();
    }
}

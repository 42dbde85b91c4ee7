/*
 * Once the player is on this floor and has landed, calls obj.Dead with the object's f_DestroyTime.
 * b_isDeadCalled makes this happen only once.
 */
using UnityEngine;

public class Obj_BrokenFloor : MonoBehaviour
{
    public PlayerFinder finder;
    public Object_Base obj;
    public bool b_isDeadCalled;

    void Update()
    {
        if(finder.b_isPlayerOn)
        {
            if(!b_isDeadCalled)
            {
                if(Singleton<PlayerBase>.Instance._Mover.b_isLanded)
                {
                    obj.Dead(obj.f_DestroyTime);
                    b_isDeadCalled = true;
                }
            }
        }
    }
}

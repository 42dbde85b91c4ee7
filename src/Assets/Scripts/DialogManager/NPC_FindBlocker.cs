/*
 * Turns the NPC's player finder off while an object is inside the checker area or the player is
 * carrying an object, and turns it back on once neither is true. b_isBlocked remembers the current
 * state, so SetActive is only called when that state changes.
 */
using UnityEngine;

public class NPC_FindBlocker : MonoBehaviour
{
    public bool b_isBlocked;
    public GameObject PlayerFinder;
    public bool b_ObjIn;

    void Update()
    {
        if(b_isBlocked == false)
        {
            if(b_ObjIn == true)
            {
                PlayerFinder.SetActive(false);
                b_isBlocked = true;
            }
            else if(Singleton<PlayerBase>.Instance._Mover.b_isCarryingObject == true)
            {
                PlayerFinder.SetActive(false);
                b_isBlocked = true;
            }
        }
        else if(b_ObjIn == false)
        {
            if(Singleton<PlayerBase>.Instance._Mover.b_isCarryingObject == false)
            {
                PlayerFinder.SetActive(true);
                b_isBlocked = false;
            }
        }
    }
}

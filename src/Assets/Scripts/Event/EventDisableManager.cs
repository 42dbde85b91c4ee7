/*
 * Runs every assigned Event_DisableObj with mode 0 in Start and again with mode 1 when SetDisabler
 * is called, so the object states can be set up at scene start and then re-evaluated later.
 */
using UnityEngine;

public class EventDisableManager : Singleton<EventDisableManager>
{
    public Event_DisableObj[] eventDisabler;

    // Start is called before the first frame update
    public void Start()
    {
        InitAllDisabler();
    }

    public void InitAllDisabler()
    {
        
        for (int i=0; i<eventDisabler.Length;i++)
        {
            eventDisabler[i].DisablerOperation(0);
        }
    }

    public void SetDisabler()
    {
        for (int i = 0; i < eventDisabler.Length; i++)
        {
            eventDisabler[i].DisablerOperation(1);
        }
    }


}

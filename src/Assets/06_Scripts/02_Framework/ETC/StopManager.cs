/*
 * Keeps a registry of StopInterface objects and pauses or resumes all of them at once, with
 * b_Stoped holding the last call. Registering the same object twice has no effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class StopManager : Singleton<StopManager>
{
    public bool b_Stoped;

    List<StopInterface> stopInterfaces = new List<StopInterface>();

    public void AddStopInterface(StopInterface _stopInterface)
    {
        if (!stopInterfaces.Contains(_stopInterface))
        {
            stopInterfaces.Add(_stopInterface);
        }
    }

    public void StopALL()
    {
        b_Stoped = true;
        stopInterfaces.RemoveAll(IsDestroyed);
        for (int i = 0; i < stopInterfaces.Count; i++)
        {
            stopInterfaces[i].StopObject();
        }
    }

    public void ResumeALL()
    {
        b_Stoped = false;
        stopInterfaces.RemoveAll(IsDestroyed);
        for (int i = 0; i < stopInterfaces.Count; i++)
        {
            stopInterfaces[i].Resume();
        }
    }

    bool IsDestroyed(StopInterface _stopInterface)
    {
        // Unity's overloaded == makes a destroyed object equal null. An implementer that is not a
        // UnityEngine.Object also casts to null, so it is removed as well.
        return (_stopInterface as Object) == null;
    }
}

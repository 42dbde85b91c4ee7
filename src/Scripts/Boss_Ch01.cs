/*
 * Boss monster that registers with the stop manager on Awake and skips the MonsterBase update
 * while StopObject has paused it, until Resume.
 */
using UnityEngine;

public class Boss_Ch01 : MonsterBase, StopInterface
{
    private bool isStopUI;

    void Awake()
    {
        SetStopInterFace();
    }

    void Update()
    {
        if (!isStopUI)
            base.Update();
    }

    #region StopInterface

    public void SetStopInterFace()
    {
        Singleton<StopManager>.Instance.AddStopInterface(this);
    }

    public void StopObject()
    {
        isStopUI = true;
    }

    public void Resume()
    {
        isStopUI = false;
    }
    #endregion
}

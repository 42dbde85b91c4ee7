/*
 * Forwards block and unblock requests for the BGM and the ambience tracks to the BGM_Manager
 * singleton, so that a component on a GameObject can drive them.
 */
using UnityEngine;

public class BGMChangeBlocker : MonoBehaviour
{
    public void BlockChangeBGM()
    {
        Singleton<BGM_Manager>.Instance.BGM_BlockChange();
    }
    public void UnBlockChangeBGM()
    {
        Singleton<BGM_Manager>.Instance.BGM_UnblockChange();
    }
    public void BlockChangeAMB()
    {
        Singleton<BGM_Manager>.Instance.AMB_BlockChange();
    }
    public void UnBlockChangeAMB()
    {
        Singleton<BGM_Manager>.Instance.AMB_UnblockChange();
    }
}

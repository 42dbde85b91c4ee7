/*
 * Has every active NPC_Base in the scene choose its page from progress.
 */
using UnityEngine;

public class NPCManager : Singleton<NPCManager>
{
    public void InitNPCPage()
    {
        NPC_Base[] npcs = FindObjectsOfType<NPC_Base>();
        for (int i = 0; i < npcs.Length; i++)
        {
            npcs[i].SetPageByProgress();
        }
    }
}

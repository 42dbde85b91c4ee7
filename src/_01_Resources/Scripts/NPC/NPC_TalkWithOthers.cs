/*
 * Lets this NPC start another NPC's dialog: TalkOther sends StartDialog through SendMessage to the
 * OtherNPC entry at the given index. It also caches, on first access, its own NPC_Base and a child
 * NPC_PlayerChecker.
 */
using UnityEngine;

public class NPC_TalkWithOther : MonoBehaviour
{
    private NPC_Base mNPC;
    private NPC_PlayerChecker mPlayerFinder;

    public NPC_Base[] OtherNPC;

    public NPC_Base Mynpc
    {
        get
        {
            if (mNPC == null)
            {
                mNPC = GetComponent<NPC_Base>();
            }
            return mNPC;
        }
    }

    public NPC_PlayerChecker playerfinder
    {
        get
        {
            if (mPlayerFinder == null)
            {
                mPlayerFinder = GetComponentInChildren<NPC_PlayerChecker>();
            }
            return mPlayerFinder;
        }
    }

    public void TalkOther(int n_Other)
    {
        // An index outside OtherNPC throws; SendMessage with default options logs an error if no
        // component on that object has StartDialog.
        OtherNPC[n_Other].SendMessage("StartDialog");
    }
}

/*
 * Starts an NPC's dialog automatically when the player enters its finder area instead of waiting
 * for a talk input. Each frame it checks that the trigger is unused and the player is inside. It
 * also checks that neither side is already in a dialog, that the NPC is flagged for forced dialog,
 * and that the player isn't already in a forced move.
 */
using UnityEngine;

public class NPC_ForceDialog : MonoBehaviour
{
    NPC_Base mNPC;
    public NPC_Base npc
    {
        get
        {
            if(mNPC == null)
            {
                mNPC = GetComponent<NPC_Base>();
            }
            return mNPC;
        }
    }

    NPC_PlayerChecker mPlayerFinder;
    public NPC_PlayerChecker playerfinder
    {
        get
        {
            if(mPlayerFinder == null)
            {
                mPlayerFinder = GetComponentInChildren<NPC_PlayerChecker>();
            }
            return mPlayerFinder;
        }
    }

    public bool b_IsRepeatable;
    public bool b_Used;
    public bool b_UsePlayerPosSet;
    // Update is called once per frame
    void Update()
    {
        if((!b_Used) && playerfinder.b_isPlayerIn && (!npc.b_isOnDialog) && (!Singleton<PlayerBase>.Instance.b_isNPCDialog) && npc.b_isForceDialog && (!Singleton<PlayerBase>.Instance._Mover.b_ForcedMove))
        {
            npc._playermover.b_UsePlayerPosSet = b_UsePlayerPosSet;
            Singleton<PlayerBase>.Instance.BlockInPut();
            Singleton<PlayerBase>.Instance.InitPressed();
            Singleton<PlayerBase>.Instance._Mover.StopMoving();
            npc.SendMessage("StartDialog");
            // b_Used stays set until NPC_PlayerMover clears it after the walk back, so the dialog
            // fires once per approach.
            b_Used = true;
        }
    }
}

/*
 * Unity component holding a flag, an ID and an NPC_Base reference, with no logic of its own.
 */
using UnityEngine;

public class PlayerNPCChecker : MonoBehaviour
{
    public bool b_isNPCFindMe;

    public int n_NPCID;

    public NPC_Base CurrentNPC;
}

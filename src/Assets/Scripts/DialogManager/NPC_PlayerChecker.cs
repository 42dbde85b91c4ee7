/*
 * Records when the player's hit collider enters or leaves this trigger. It also writes the parent
 * NPC_Base and its ID into the player's PlayerNPCChecker, so the player side knows which NPC is in
 * range.
 */
using UnityEngine;

public class NPC_PlayerChecker : MonoBehaviour
{
    public bool b_isPlayerIn;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(LayerController.IsAttachedPlayerHit(collision.gameObject))
        {
            b_isPlayerIn = true;
            collision.GetComponentInChildren<PlayerNPCChecker>().b_isNPCFindMe = true;
            collision.GetComponentInChildren<PlayerNPCChecker>().n_NPCID = GetComponentInParent<NPC_Base>().n_NPCID;
            collision.GetComponentInChildren<PlayerNPCChecker>().CurrentNPC = GetComponentInParent<NPC_Base>();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (LayerController.IsAttachedPlayerHit(collision.gameObject))
        {
            b_isPlayerIn = false;
            collision.GetComponentInChildren<PlayerNPCChecker>().b_isNPCFindMe = false;
            // On exit the ID is reset to 0 and the NPC reference is cleared unconditionally, even
            // if another NPC's trigger still overlaps the player.
            collision.GetComponentInChildren<PlayerNPCChecker>().n_NPCID = 0;
            collision.GetComponentInChildren<PlayerNPCChecker>().CurrentNPC = null;
        }
    }
}

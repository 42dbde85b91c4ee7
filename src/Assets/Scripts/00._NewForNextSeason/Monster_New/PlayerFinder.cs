/*
 * Tracks whether a player collider is inside this object's 2D trigger, keeping the flag and the
 * last matching collider current through Unity's per-step trigger callbacks.
 */
using UnityEngine;

public class PlayerFinder : MonoBehaviour
{
    public bool b_isPlayerOn;
    public Collider2D col;

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (LayerController.IsAttachedPlayerHit(collision.gameObject))
        {
            col = collision;
            b_isPlayerOn = true;
        }
        else if (collision == col)
        {
            // The stored collider no longer passes the player check, so the flag clears while col
            // keeps its reference.
            b_isPlayerOn = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(LayerController.IsAttachedPlayerHit(collision.gameObject))
        {
            // Any player-matching collider leaving clears both, even one other than col.
            b_isPlayerOn = false;
            col = null;
        }
    }
}

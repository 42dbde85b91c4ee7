/*
 * Tracks whether a collider on the ObjMon_Hit or Object layer is inside this trigger and copies
 * that flag to NPC_FindBlocker, which hides the player finder while the flag is set.
 */
using UnityEngine;

public class NPC_ObjChecker : MonoBehaviour
{
    public bool b_isObjIn;
    public NPC_FindBlocker findblocker;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(LayerController.IsSameLayer(collision.gameObject,"ObjMon_Hit") || LayerController.IsSameLayer(collision.gameObject, "Object"))
        {
            b_isObjIn = true;
            findblocker.b_ObjIn = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (LayerController.IsSameLayer(collision.gameObject, "ObjMon_Hit") || LayerController.IsSameLayer(collision.gameObject, "Object"))
        {
            b_isObjIn = false;
            findblocker.b_ObjIn = false;
        }
    }
}

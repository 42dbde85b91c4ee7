/*
 * Shifts the first ProCamera2D target's offset while the player is in this area and puts the saved
 * offset back on exit. Each callback tests finder.b_isPlayerOn, not the collider itself. On enter,
 * the offset is saved only if it differs from v_OffSetToChange, so an already shifted offset is
 * never saved as the original.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class CamOffSetChanger : MonoBehaviour
{
    public ProCamera2D procam;
    public PlayerFinder finder;
    public Vector2 v_OffSetToChange;
    public Vector2 v_Original;

    // Start is called before the first frame update
    void Start()
    {
        procam = ProCamera2D.Instance;
    }

   

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(finder.b_isPlayerOn && procam.CameraTargets[0].TargetOffset != v_OffSetToChange)
        {
            v_Original = procam.CameraTargets[0].TargetOffset;
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(finder.b_isPlayerOn)
        {
            procam.CameraTargets[0].TargetOffset = v_OffSetToChange;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(finder.b_isPlayerOn)
        {
            procam.CameraTargets[0].TargetOffset = v_Original;
        }
    }
}

/*
 * Moves a helper transform onto the player and scales its local position to a 1920×1080 point. For
 * example, local (0.5, 0.25) gives (960, 270, 0).
 */
using UnityEngine;

public class PosCalc_Local : MonoBehaviour
{
    public Transform playerPos;
    public Transform upRightEnd;
    public Transform downLeftEnd;

    public Vector3 CalculPlayerPos()
    {
        playerPos.position = PlayerBase.Instance.gameObject.transform.position;
        return new Vector3(1920 * playerPos.localPosition.x, 1080 * playerPos.localPosition.y, 0);
    }


}

/*
 * On every physics step, places this object at the player's position plus a fixed offset, and does
 * nothing while no player instance exists.
 */
using UnityEngine;

public class PlayerFollowObject : MonoBehaviour
{
    public float offsetX;
    public float offsetY;
    public void FixedUpdate()
    {
        if(PlayerBase.Instance != null)
        {
            this.transform.position = PlayerBase.Instance.transform.position + Vector3.right * offsetX + Vector3.up * offsetY;
        }
    }
}

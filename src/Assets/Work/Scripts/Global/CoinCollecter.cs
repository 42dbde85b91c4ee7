/*
 * Reacts to triggers on the Coin layer: while a coin overlaps, it records the coin and, in magnet
 * mode, starts it moving toward the player or otherwise collects it directly. The record is
 * cleared when a coin leaves.
 */
using UnityEngine;

public class CoinCollecter : MonoBehaviour
{
    //탑재되는 필드
    public PlayerBase player;
    public bool b_isCoinIn;
    public GameObject CurrentCol;

    public bool b_isCoinMagnet;

    /// <summary>
    /// Runs on each physics step of the overlap, so the CoinScript call repeats until the coin
    /// exits.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (b_isCoinMagnet)
        {
            if (LayerController.IsSameLayer(collision.gameObject, "Coin"))
            {
                b_isCoinIn = true;
                CurrentCol = collision.gameObject;
                CurrentCol.GetComponent<CoinScript>().StartMoveToPlayer();
            }
        }
        else
        {
            if (LayerController.IsSameLayer(collision.gameObject, "Coin"))
            {
                b_isCoinIn = true;
                CurrentCol = collision.gameObject;
                CurrentCol.GetComponent<CoinScript>().GetCoin();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (LayerController.IsSameLayer(collision.gameObject, "Coin"))
        {
            b_isCoinIn = false;
            CurrentCol = null;
        }

    }
}

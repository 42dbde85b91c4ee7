/*
 * Changes the sorting order of the sprites in spr while the player's hit collider is inside this
 * trigger, and restores it on exit. Start copies each sprite's starting order into n_DefaultLayer,
 * replacing any inspector values. n_ToChangeLayer is indexed in parallel with spr, so it needs at
 * least as many entries.
 */
using UnityEngine;

public class Obj_SpriteLayerChange : MonoBehaviour
{
    public SpriteRenderer[] spr;
    public int[] n_DefaultLayer;
    public int[] n_ToChangeLayer;

    // Start is called before the first frame update
    void Start()
    {
        n_DefaultLayer = new int[spr.Length];
        for(int i=0;i<spr.Length;i++)
        {
            n_DefaultLayer[i] = spr[i].sortingOrder;
        }
    }

    /// <summary>
    /// The new order is applied again on every physics step while the player stays inside.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.gameObject.IsAttachedPlayerHit())
        {
            ChangeLayerToChange();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.gameObject.IsAttachedPlayerHit())
        {
            ChangeLayerToDefault();
        }
    }

    void ChangeLayerToChange()
    {
        for(int i=0;i<spr.Length;i++)
        {
            spr[i].sortingOrder = n_ToChangeLayer[i];
        }
    }
    void ChangeLayerToDefault()
    {
        for(int i=0;i<spr.Length;i++)
        {
            spr[i].sortingOrder = n_DefaultLayer[i];
        }
    }
}

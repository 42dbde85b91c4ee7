/*
 * Starts the tutorial each time a collider that LayerController counts as a player hit enters this
 * 2D trigger, but only when the finder is marked as a tutorial finder.
 */
using UnityEngine;

public class PlayerFinderSimple : MonoBehaviour
{
    public bool isTutorialFinder;
    public TutorialScript tuto;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (LayerController.IsAttachedPlayerHit(collision.gameObject)
            && isTutorialFinder)
        {
            tuto.OnTutorial();
        }
    }
}

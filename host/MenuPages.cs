using UnityEngine;

// Builders for the in-game UI's pieces as the scenes hold them: stage areas that act on the HUD or show tutorials.
public static class MenuPages
{
    // An area of a stage: a trigger box on the PlayerFinder layer, with the component T.
    public static T Area<T>(string name, Vector3 position, Vector2 size) where T : Component
    {
        GameObject go = Scenes.Inactive(name, null);
        go.layer = LayerMask.NameToLayer("PlayerFinder");
        go.transform.position = position;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = size;
        box.isTrigger = true;
        return go.AddComponent<T>();
    }

    // An area that moves the HUD down while the player is inside it.
    public static Trigger_StatusUI StatusUITrigger(string name, Vector3 position, Vector2 size)
    {
        Trigger_StatusUI trigger = Area<Trigger_StatusUI>(name, position, size);
        trigger.Finder = trigger.gameObject.AddComponent<PlayerFinder>();
        trigger.gameObject.SetActive(true);
        return trigger;
    }
}

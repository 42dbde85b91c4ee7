using TMPro;
using UnityEngine;

// Builders for the in-game UI's pieces as the scenes hold them: stage areas that act on the HUD or show tutorials,
// and key hints.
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

    // A key hint in the world (by a door or a gate): the key's plate, its name and the pad icon, shown at once.
    public static KeyExplainBox WorldKeyBox(string name, Vector3 position, KEY key)
    {
        GameObject go = Scenes.Inactive(name, null);
        go.transform.position = position;
        KeyExplainBox box = go.AddComponent<KeyExplainBox>();
        box.key = key;
        box.b_DefaultActive = true;
        box.sprr_background = Child<SpriteRenderer>("Background", go.transform);
        box.txt_Key = Child<TextMeshPro>("Key", go.transform);
        box.xboxImg = Child<SpriteRenderer>("XBox", go.transform);
        go.SetActive(true);
        return box;
    }

    static T Child<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    // A line of text with key plates in it (TutoExplainSetter): each line's text is entry line + 1 of the json
    // file, cut at '|'; a piece naming a key (<Key_Jump>) becomes a key plate copied from the key prefab.
    public static TutoExplainSetter KeyLines(string name, Transform parent, string json, int lines)
    {
        GameObject go = Menus.UI(name, parent);
        TutoExplainSetter setter = go.AddComponent<TutoExplainSetter>();
        setter.txtobj = EngineLoop.CreatePrefab("Text");
        setter.txtobj.AddComponent<TextMeshProUGUI>();
        setter.keyobj = EngineLoop.CreatePrefab("Key");
        KeyExplainBox_UI key = setter.keyobj.AddComponent<KeyExplainBox_UI>();
        Scenes.Wire(key);
        key.b_DefaultActive = true;
        setter.explainline = new TutoExplainSetter.ExplainLine[lines];
        for (int i = 0; i < lines; i++)
        {
            setter.explainline[i].JsonLoc = json;
            setter.explainline[i].StartPos = Menus.UI("StartPos" + i, go.transform);
            setter.explainline[i].StartPos.transform.localPosition = new Vector3(-300f, -60f * i, 0f);
        }
        return setter;
    }
}

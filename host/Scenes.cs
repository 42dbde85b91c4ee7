using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's scene builders: the objects each scene holds, as Unity would load them from the scene file
// (created inactive, inspector values set, then activated so Awake and OnEnable see them).
public static class Scenes
{
    public const string Logo = "Logo";
    public const string MainMenu = "MainMenu";

    // Starts the game as the player would: the objects kept across scenes, then the first scene.
    public static void Boot()
    {
        EngineLoop.Reset();
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
        BuildKeptObjects();
        SceneManager.LoadScene(Logo);
        SceneManager.LoadPending();
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Console.WriteLine("[scene] " + scene.name);
        if (scene.name == Logo) BuildLogo();
    }

    static void BuildKeptObjects()
    {
        GameObject fade = Inactive("FadeCanvas");
        FadeCanvas fadeCanvas = fade.AddComponent<FadeCanvas>();
        fadeCanvas._Canvas = fade.AddComponent<Canvas>();
        Wire(fadeCanvas);
        UnityEngine.Object.DontDestroyOnLoad(fade);
        fade.SetActive(true);
    }

    public static void BuildLogo()
    {
        GameObject go = Inactive("LogoEvent");
        LoadNextScene next = go.AddComponent<LoadNextScene>();
        next.str_SceneToGo = MainMenu;
        next.b_UseDelayTime = true;
        next.f_DelayTime = 2f;
        go.AddComponent<Event_LogoScene>().loadnextscene = next;
        go.SetActive(true);
    }

    public static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    // A prefab arrives with its references set: each unset GameObject or Component field that the inspector
    // shows gets a fresh child object of that type.
    public static void Wire(Component target)
    {
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
            bool isObject = f.FieldType == typeof(GameObject);
            bool isComponent = typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract;
            if (!isObject && !isComponent) continue;
            if ((f.GetValue(target) as UnityEngine.Object) != null) continue;
            GameObject child = new GameObject(f.Name);
            child.transform.SetParent(target.transform, false);
            if (isObject) f.SetValue(target, child);
            else if (f.FieldType == typeof(Transform)) f.SetValue(target, child.transform);
            else f.SetValue(target, child.AddComponent(f.FieldType));
        }
    }
}

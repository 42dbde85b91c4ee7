using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host's scene builders: the objects each scene holds, as Unity would load them from the scene file
// (created inactive, inspector values set, then activated so Awake and OnEnable see them).
public static class Scenes
{
    public const string Logo = "Logo";
    public const string MainMenu = "MainMenu";
    public const string FirstStage = "Ch1_1";

    // The objects that stand for one instance of a type in the build (managers, the player...), for wiring.
    static readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();

    // Starts the game as the player would: the objects kept across scenes, then the first scene.
    public static void Boot()
    {
        EngineLoop.Reset();
        GameStatics.Restore();
        Layers.Apply();
        shared.Clear();
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
        BuildFadeCanvas();
        SceneManager.LoadScene(Logo);
        SceneManager.LoadPending();
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Console.WriteLine("[scene] " + scene.name);
        if (scene.name == Logo) BuildLogo();
        else if (scene.name == MainMenu) Title.Build();
        else if (scene.name == SceneLoader.str_EmptyScene) { }
        else if (scene.name == Npcs.DemoEndingScene) Npcs.DemoEnding();
        else
        {
            Stage.Build(scene.name);
            if (scene.name == Npcs.CutsceneScene) Npcs.Cutscene("Ch1_2");
        }
    }

    static void BuildFadeCanvas()
    {
        FadeCanvas fadeCanvas = Make<FadeCanvas>("FadeCanvas", null);
        fadeCanvas._Canvas = fadeCanvas.gameObject.AddComponent<Canvas>();
        UnityEngine.Object.DontDestroyOnLoad(fadeCanvas.gameObject);
        fadeCanvas.gameObject.SetActive(true);
    }

    public static void BuildLogo()
    {
        GameObject go = Inactive("LogoEvent", null);
        LoadNextScene next = go.AddComponent<LoadNextScene>();
        next.str_SceneToGo = MainMenu;
        next.b_UseDelayTime = true;
        next.f_DelayTime = 2f;
        go.AddComponent<Event_LogoScene>().loadnextscene = next;
        go.SetActive(true);
    }

    // A trigger box of the given size on an object (an area, a sensor, a zone).
    public static BoxCollider2D Trigger(GameObject go, Vector2 size)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = size;
        box.isTrigger = true;
        return box;
    }

    // Missing art: a blank placeholder sprite.
    public static Sprite Blank(string name)
    {
        Sprite sprite = new Sprite { rect = new Rect(0f, 0f, 64f, 64f), pivot = new Vector2(32f, 32f) };
        sprite.name = name;
        return sprite;
    }

    public static Sprite[] Blanks(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = Blank(name + i);
        return sprites;
    }

    public static GameObject Inactive(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        else go.SetActive(false);
        return go;
    }

    // An object with the component T, its references wired; inactive when it is a root (activate it when set).
    public static T Make<T>(string name, Transform parent) where T : Component
    {
        T component = Inactive(name, parent).AddComponent<T>();
        if (IsShared(typeof(T))) shared[typeof(T)] = component;
        Wire(component);
        return component;
    }

    static bool IsShared(Type type)
    {
        for (Type t = type.BaseType; t != null; t = t.BaseType)
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Singleton<>)) return true;
        return false;
    }

    // A prefab arrives with its references set: each unset GameObject or Unity component field that the
    // inspector shows gets a fresh child object of that type; a field of one of the game's managers gets the
    // manager. The game's other components are built by the scene builders themselves.
    public static void Wire(Component target)
    {
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
            bool isObject = f.FieldType == typeof(GameObject);
            bool isComponent = typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract;
            if (!isObject && !isComponent) continue;
            if ((f.GetValue(target) as UnityEngine.Object) != null) continue;
            Component existing;
            if (shared.TryGetValue(f.FieldType, out existing) && existing != null) { f.SetValue(target, existing); continue; }
            if (f.FieldType.Assembly == typeof(StaticDataManager).Assembly) continue;
            GameObject child = new GameObject(f.Name);
            child.transform.SetParent(target.transform, false);
            if (isObject) { f.SetValue(target, child); continue; }
            f.SetValue(target, f.FieldType == typeof(Transform) ? child.transform : child.AddComponent(f.FieldType));
        }
    }
}

/*
 * Builds the menu UI in code. Every piece is a RectTransform object parented without keeping its
 * world position, and a component added through UI<T> is passed to Scenes.Wire once attached.
 * Texts and Points make numbered runs of children, Button adds an Image and a Button with an
 * optional click listener, and Selecter turns arrays of those objects into rows of a
 * UIArrowSelecter. SettingPage combines all of these into one page whose sliders, toggles,
 * dropdowns and selector rows point back at its UI_Setting.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Builders for the game's UI pieces as its scenes hold them: selectors over rows of buttons (each button calls
// what the scene's Button.onClick names), the key hints and the settings page.
public static class Menus
{
    public static GameObject UI(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // Passing false keeps the local position, rotation and scale as they are instead of
        // adjusting them to hold the world pose, so a new piece starts at its parent's origin.
        go.transform.SetParent(parent, false);
        return go;
    }

    public static T UI<T>(string name, Transform parent) where T : Component
    {
        T component = UI(name, parent).AddComponent<T>();
        // Every component made through this overload goes through Scenes.Wire right after it is
        // attached.
        Scenes.Wire(component);
        return component;
    }

    public static TextMeshProUGUI[] Texts(string name, Transform parent, int count)
    {
        TextMeshProUGUI[] texts = new TextMeshProUGUI[count];
        // Children are named name0, name1 and so on; a count of 0 gives an empty array.
        for (int i = 0; i < count; i++) texts[i] = UI<TextMeshProUGUI>(name + i, parent);
        return texts;
    }

    public static Transform[] Points(string name, Transform parent, int count)
    {
        Transform[] points = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            points[i] = UI(name + i, parent).transform;
            // The points are spaced 60 units apart going down: with a count of 4 they sit at y 0,
            // -60, -120 and -180.
            points[i].localPosition = new Vector3(0f, -60f * i, 0f);
        }
        return points;
    }

    public static GameObject Button(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = UI(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        // A null action leaves the button with no listener.
        if (onClick != null) button.onClick.AddListener(onClick);
        return go;
    }

    // A selector whose rows are given top to bottom (Down moves to the next row, as b_ReverseAxis_Y does).
    public static UIArrowSelecter Selecter(string name, Transform parent, params GameObject[][] rows)
    {
        UIArrowSelecter selecter = UI<UIArrowSelecter>(name, parent);
        selecter.b_ReverseAxis_Y = true;
        // Each argument array becomes one row. The settings page passes six one-button rows, so on
        // that page only vertical moves change the selection.
        selecter.SelObj_Vertical = new UIArrowSelecter.SelObjs[rows.Length];
        for (int i = 0; i < rows.Length; i++)
            selecter.SelObj_Vertical[i] = new UIArrowSelecter.SelObjs { SelObj_Horizontal = rows[i] };
        return selecter;
    }

    public static UI_MenuKeyExplain KeyExplain(Transform parent)
    {
        UI_MenuKeyExplain explain = UI<UI_MenuKeyExplain>("MenuKeyExplain", parent);
        explain.key_Positive = KeyBox("KeyPositive", explain.transform, KEY.Positive);
        explain.key_Negative = KeyBox("KeyNegative", explain.transform, KEY.Negative);
        return explain;
    }

    public static KeyExplainBox_UI KeyBox(string name, Transform parent, KEY key)
    {
        KeyExplainBox_UI box = UI<KeyExplainBox_UI>(name, parent);
        box.key = key;
        return box;
    }

    // The settings page: BGM, sound, language, resolution, full screen and V-Sync rows; the two sliders call
    // SetBgmVolume / SetSoundVolume through onValueChanged, as the prefab wires them.
    public static UI_Setting SettingPage(Transform parent, UI_MenuKeyExplain explain)
    {
        GameObject page = UI("SettingPage", parent);
        // The page is turned off before UI_Setting is added, so the component's Awake does not run
        // until the page is shown, after every field below has been set.
        page.SetActive(false);
        UI_Setting setting = page.AddComponent<UI_Setting>();
        Scenes.Wire(setting);
        // The sliders are read straight after Scenes.Wire and must already be set by then. These
        // listeners are added at runtime and are not saved with the object.
        setting.Slider_BGM.onValueChanged.AddListener(setting.SetBgmVolume);
        setting.Slider_Sound.onValueChanged.AddListener(setting.SetSoundVolume);
        setting.menukeyexplain = explain;
        setting.f_BGMChangeAmount = 0.1f;
        setting.f_SoundChangeAmount = 0.1f;
        setting.txt_SettingName = Texts("SettingName", page.transform, 7);
        setting.FullScreenToggle = new[] { UI<Toggle>("FullScreenOn", page.transform), UI<Toggle>("FullScreenOff", page.transform) };
        setting.VSyncToggle = new[] { UI<Toggle>("VSyncOn", page.transform), UI<Toggle>("VSyncOff", page.transform) };
        setting.dropdown_Lang = UI<UI_DropDownList_Lang>("DropDownLang", page.transform);
        // Each dropdown gets the same number of item texts and item points (4 for languages, 5 for
        // resolutions), so index i of one matches index i of the other.
        setting.dropdown_Lang.txt_Items = Texts("Lang", setting.dropdown_Lang.transform, 4);
        setting.dropdown_Lang.tr_ItemsPos = Points("LangPos", setting.dropdown_Lang.transform, 4);
        // Both dropdowns name their child PosSet; the names do not clash because each sits under
        // its own dropdown.
        setting.dropdown_Lang.posset = UI<UI_PositionSet>("PosSet", setting.dropdown_Lang.transform);
        setting.dropdown_Resol = UI<UI_DropDownList_Resol>("DropDownResol", page.transform);
        setting.dropdown_Resol.txt_Items = Texts("Resol", setting.dropdown_Resol.transform, 5);
        setting.dropdown_Resol.tr_ItemsPos = Points("ResolPos", setting.dropdown_Resol.transform, 5);
        setting.dropdown_Resol.posset = UI<UI_PositionSet>("PosSet", setting.dropdown_Resol.transform);
        Transform t = page.transform;
        // The selector and its buttons are all children of the page, so they show and hide
        // together with it.
        setting.SettingSelecter = Selecter("SettingSelecter", t,
            new[] { Button("BGM", t, setting.SetActive_BGM) },
            new[] { Button("Sound", t, setting.SetActive_Sound) },
            new[] { Button("Language", t, setting.SetActive_Language) },
            new[] { Button("Resolution", t, setting.SetActive_Resolution) },
            new[] { Button("FullScreen", t, setting.SetActive_FullScreen) },
            new[] { Button("VSync", t, setting.SetActive_VSync) });
        return setting;
    }

    // The world map's labels (warp gate, warp, zoom, move, close), which UI_WarpMap_TextSet sets when the map shows.
    public static UI_WarpMap_TextSet WarpMapTexts(Transform worldMap)
    {
        return UI<UI_WarpMap_TextSet>("WarpMapTexts", worldMap);
    }
}

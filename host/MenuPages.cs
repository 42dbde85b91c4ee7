using Com.LuisPedroFonseca.ProCamera2D;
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

    // A tutorial: the area that opens it the first time the player enters (PlayerFinderSimple -> TutorialScript)
    // and its popup (TutorialCanvasScript) holding the tutorial box of plate entry tutoNo.
    public static TutorialScript Tutorial(string name, Vector3 position, Vector2 size, int tutoNo)
    {
        GameObject root = Scenes.Inactive(name + "Canvas", null);
        root.AddComponent<Canvas>();
        TutorialCanvasScript canvas = root.AddComponent<TutorialCanvasScript>();
        canvas.obj_Canvas = Menus.UI("Popup", root.transform);
        canvas.obj_Canvas.SetActive(false);
        UI_Tuto_ExplainBox box = canvas.obj_Canvas.AddComponent<UI_Tuto_ExplainBox>();
        box.TutoNo = tutoNo;
        box.uiTextTitlePath = "PlateUI/jsonPlateName";
        box.uiTextExplainPath = "PlateUI/jsonPlateExplain";
        box.uiTextFlavorPath = "PlateUI/jsonPlateFlavor";
        box.uiTextSubExplainPath = "PlateUI/jsonPlateSubExplain";
        Scenes.Wire(box);
        root.SetActive(true);
        PlayerFinderSimple finder = Area<PlayerFinderSimple>(name, position, size);
        finder.isTutorialFinder = true;
        finder.tuto = finder.gameObject.AddComponent<TutorialScript>();
        finder.tuto.tutoCanvas = canvas;
        finder.gameObject.SetActive(true);
        return finder.tuto;
    }

    // Hints over an area for each form (Lilly, Aide, Aide carrying), shown while the player is inside once she
    // can change into Aide.
    public static Tutorial_PlayerOn FormHints(string name, Vector3 position, Vector2 size)
    {
        Tutorial_PlayerOn hints = Area<Tutorial_PlayerOn>(name, position, size);
        hints.finder = hints.gameObject.AddComponent<PlayerFinder>();
        Scenes.Wire(hints);
        hints.gameObject.SetActive(true);
        return hints;
    }

    // Hints shown once the ability n_Skill is enabled.
    public static Tutorial_SkillEnabled SkillHints(string name, int skill, int count)
    {
        GameObject go = Scenes.Inactive(name, null);
        Tutorial_SkillEnabled hints = go.AddComponent<Tutorial_SkillEnabled>();
        hints.n_Skill = skill;
        hints.obj = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            hints.obj[i] = new GameObject(name + i);
            hints.obj[i].transform.SetParent(go.transform, false);
        }
        go.SetActive(true);
        return hints;
    }

    // An area that gives the player an ability (or a weapon, or everything) when she enters it.
    public static temp_AbilityGainArea AbilityGainArea(string name, Vector3 position, Vector2 size, int ability, bool weapon, bool all)
    {
        temp_AbilityGainArea area = Area<temp_AbilityGainArea>(name, position, size);
        area.n_GetAbility = ability;
        area.b_isWeapon = weapon;
        area.b_GetAll = all;
        area.gameObject.SetActive(true);
        return area;
    }

    // The debug tools of a stage: StaticDebug (its inspector buttons call its methods), the screen capture key
    // (MapCapture) and the map outline capture (MapEndLineAuto: outline lines, doors, white back, the capture
    // camera and position prefabs).
    public static StaticDebug Debugger()
    {
        GameObject go = Scenes.Inactive("StaticDebug", null);
        StaticDebug debug = go.AddComponent<StaticDebug>();
        go.SetActive(true);
        return debug;
    }

    public static MapCapture MapCapture(int chapter, int scene)
    {
        GameObject go = Scenes.Inactive("MapCapture", null);
        MapCapture capture = go.AddComponent<MapCapture>();
        capture.chapter = chapter;
        capture.scene = scene;
        go.SetActive(true);
        return capture;
    }

    public static MapEndLineAuto MapEndLine(int chapter, int scene)
    {
        GameObject go = Scenes.Inactive("MapEndLineAuto", null);
        MapEndLineAuto lines = go.AddComponent<MapEndLineAuto>();
        lines.chapter = chapter;
        lines.scene = scene;
        lines.lineWidth = 2f;
        lines.ProCamera2D = ProCamera2D.Instance;
        Scenes.Wire(lines);
        foreach (GameObject piece in new[] { lines.upLine, lines.downLine, lines.leftLine, lines.rightLine, lines.whiteBack, lines.door_Right, lines.door_Left, lines.door_Up, lines.door_Down })
        {
            piece.AddComponent<SpriteRenderer>();
            piece.transform.localScale = new Vector3(10f, 10f, 1f);
        }
        lines.captureCameraPrefab = EngineLoop.CreatePrefab("CaptureCamera");
        lines.captureCameraPrefab.AddComponent<Camera>();
        lines.posCalcPrefab = EngineLoop.CreatePrefab("PosCalc");
        PosCalc_Local calc = lines.posCalcPrefab.AddComponent<PosCalc_Local>();
        Scenes.Wire(calc);
        go.SetActive(true);
        return lines;
    }
}

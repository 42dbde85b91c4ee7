using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Builders for the in-game UI's pieces as the scenes hold them: the in-game menu's plate, inventory and passive
// pages and the character panel, stage areas that act on the HUD or show tutorials, key hints and debug tools.
public static class MenuPages
{
    // The pages of the in-game menu (UI_Ingame.obj_UI): plate, inventory and passives; and the character panel,
    // which slides in over the menu (UI_2).
    public static void Pages(UIMainMenu menu)
    {
        UI_Ingame ingame = menu.ui_Ingame;
        ingame.ui_plate = Plate(ingame.obj_UI[InGameMenu.PlatePage], ingame);
        ingame.ui_inventory = Inventory(ingame.obj_UI[InGameMenu.InventoryPage]);
        ingame.ui_passive = Passives(ingame.obj_UI[InGameMenu.PassivePage]);
        Character(menu.transform, ingame.selecter.gameObject);
    }

    // A cell a selector moves over: a button whose frame UI_BtnImageChanger shows as chosen or not (or blank while
    // locked), with an icon on it.
    static GameObject Cell(string name, Transform parent, UnityAction onClick, out Image icon)
    {
        GameObject cell = Menus.Button(name, parent, onClick);
        UI_BtnImageChanger changer = cell.AddComponent<UI_BtnImageChanger>();
        changer.ImgToChange = new[] { cell.GetComponent<Image>() };
        changer.SprNull = new Sprite[1];
        changer.SprPositive = new[] { Scenes.Blank(name + "_Chosen") };
        changer.SprNegative = new[] { Scenes.Blank(name + "_Frame") };
        changer.SprNeedRoot = new[] { Scenes.Blank(name + "_NeedRoot") };
        changer.n_TxtType = 2;
        icon = Menus.UI<Image>("Icon", cell.transform);
        return cell;
    }

    static GameObject[] Row(string name, Transform parent, int count, System.Func<int, UnityAction> onClick, Image[] icons)
    {
        GameObject[] row = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            row[i] = Cell(name + i, parent, onClick(i), out icons[i]);
            row[i].transform.localPosition = new Vector3(120f * i, parent.childCount * -10f, 0f);
        }
        return row;
    }

    static UIArrowSelecter Selecter(string name, Transform parent, GameObject[][] rows)
    {
        UIArrowSelecter selecter = Menus.Selecter(name, parent, rows);
        selecter.gameObject.SetActive(false);
        return selecter;
    }

    // Texts for every language (index: OptionManager.langType).
    static string[] Langs(string kor, string eng, string jpn, string chn) { return new[] { kor, eng, jpn, chn }; }

    // The inventory: categories (key items, flowers, weapons, back), a row of cells each, the explanation and the
    // play data panel.
    static UI_Inventory Inventory(GameObject page)
    {
        UI_Inventory inv = page.AddComponent<UI_Inventory>();
        Transform t = page.transform;
        inv.ExplainObj = Menus.UI("Explain", t);
        inv.img_Explain = Menus.UI<Image>("img_Explain", inv.ExplainObj.transform);
        inv.DataObj = Menus.UI("Data", t);
        foreach (System.Reflection.FieldInfo f in typeof(UI_Inventory).GetFields())
            if (f.Name.StartsWith("txt_Data_")) f.SetValue(inv, Menus.UI<TextMeshProUGUI>(f.Name, inv.DataObj.transform));
        Scenes.Wire(inv);
        inv.str_ExplainName_Default = Langs("소지품", "Inventory", "持ち物", "物品栏");
        inv.str_Explain_Default = Langs("살펴볼 물건을 고르세요.", "Choose a thing to look at.", "見るものを選んでください。", "请选择要查看的物品。");
        inv.spr_Explain_Default = Scenes.Blank("ExplainDefault");
        inv.spr_ExplainImportantItem = Scenes.Blanks("ExplainImportant", 7);
        inv.spr_ExplainWeaponItem = Scenes.Blanks("ExplainWeapon", 8);
        inv.spr_PotionUpgrade130 = Scenes.Blanks("PotionUpgrade130_", 4);
        inv.spr_PotionUpgrade = Scenes.Blanks("PotionUpgrade", 4);
        inv.spr_MapUpgrade130 = Scenes.Blanks("MapUpgrade130_", 11);
        inv.spr_MapUpgrade = Scenes.Blanks("MapUpgrade", 11);
        inv.spr_ThuribleUpgrade130 = Scenes.Blanks("ThuribleUpgrade130_", 5);
        inv.spr_ThuribleUpgrade = Scenes.Blanks("ThuribleUpgrade", 5);
        inv.Item_Important = Items("Important", t, 7, i => inv.UseItem, out inv.selecter_Important);
        inv.Item_Flower = Items("Flower", t, 7, i => inv.UseItem, out inv.selecter_Flower);
        inv.Item_Weapon = Items("Weapon", t, 8, i => () => inv.ChangeWeapon(i), out inv.selecter_Weapon);
        foreach (UIArrowSelecter s in new[] { inv.selecter_Important, inv.selecter_Flower, inv.selecter_Weapon }) s.ui_inven = inv;
        inv.selecter_Inventory = Menus.Selecter("InventorySelecter", t,
            new[] { Menus.Button("KeyItems", t, inv.SetSelecter_Important) },
            new[] { Menus.Button("Flowers", t, inv.SetSelecter_Flower) },
            new[] { Menus.Button("Weapons", t, inv.SetSelecter_Weapon) },
            new[] { Menus.Button("Back", t, inv.Back) });
        return inv;
    }

    static UI_Inventory.InventoryItems[] Items(string name, Transform parent, int count, System.Func<int, UnityAction> onClick, out UIArrowSelecter selecter)
    {
        Image[] icons = new Image[count];
        GameObject[] row = Row(name, parent, count, onClick, icons);
        UI_Inventory.InventoryItems[] items = new UI_Inventory.InventoryItems[count];
        for (int i = 0; i < count; i++)
            items[i] = new UI_Inventory.InventoryItems
            {
                obj = row[i], img_Icon = icons[i],
                spr_Positive = Scenes.Blank(name + i + "_Equipped"), spr_Negative = Scenes.Blank(name + i), spr_Null = Scenes.Blank(name + "_Hidden"),
            };
        selecter = Selecter(name + "Selecter", parent, new[] { row });
        return items;
    }

    // The passive skills: categories (offence, defence, explorer), a 4 x 3 grid of skills each (blank cells left
    // out), the learn/cancel question, the explanation and the two masks that leave only the chosen cell lit.
    // Grid cell -> PlayerData.b_SpecificEnabled index (-1: blank), the skills each needs first, points needed.
    static readonly int[][] SkillOf =
    {
        new[] { 0, -1, 2, 1, 5, 3, -1, 6, 4, -1, 7, -1 },
        new[] { -1, 8, -1, 12, 9, 10, 13, 11, 14, -1, 15, -1 },
        new[] { 16, -1, 20, 17, -1, 21, 18, -1, 22, 19, -1, 23 },
    };
    static readonly int[][][] RootsOf =
    {
        new[] { new int[0], null, new int[0], new[] { 0 }, new[] { 0 }, new[] { 2 }, null, new[] { 4 }, new[] { 5 }, null, new[] { 7 }, null },
        new[] { null, new int[0], null, new[] { 1 }, new[] { 1 }, new[] { 1 }, new[] { 3 }, new[] { 4 }, new[] { 5 }, null, new[] { 7 }, null },
        new[] { new int[0], null, new int[0], new[] { 0 }, null, new[] { 2 }, new[] { 3 }, null, new[] { 5 }, new[] { 6 }, null, new[] { 8 } },
    };

    static UI_PassiveSkill Passives(GameObject page)
    {
        UI_PassiveSkill passive = page.AddComponent<UI_PassiveSkill>();
        Transform t = page.transform;
        passive.passiveIconInvert = Mask("IconMask", t);
        passive.passiveExplainInvert = Mask("ExplainMask", t);
        passive.img_Explain = Menus.UI<Image>("img_Explain", t);
        passive.img_Explain.gameObject.AddComponent<Shadow>();
        Scenes.Wire(passive);
        passive.spr_Locked = Scenes.Blank("PassiveLocked");
        passive.spr_Explain_Default = Scenes.Blank("PassiveExplainDefault");
        passive.color_Explain_Positive = Color.white;
        passive.color_Explain_Negative = Color.gray;
        passive.spr_ExplainOffence_Positive = Scenes.Blanks("OffenceLearned", 12);
        passive.spr_ExplainOffence_Negative = Scenes.Blanks("Offence", 12);
        passive.spr_ExplainDefence_Positive = Scenes.Blanks("DefenceLearned", 12);
        passive.spr_ExplainDefence_Negative = Scenes.Blanks("Defence", 12);
        passive.spr_ExplainExplorer_Positive = Scenes.Blanks("ExplorerLearned", 12);
        passive.spr_ExplainExplorer_Negative = Scenes.Blanks("Explorer", 12);
        passive.go_GetSkill = Menus.UI("GetSkill", t);
        passive.go_GetSkill.SetActive(false);
        passive.selecter_GetSkill = Selecter("GetSkillSelecter", passive.go_GetSkill.transform, new[] { new[]
            { Menus.Button("Learn", passive.go_GetSkill.transform, passive.SetSelectAction), Menus.Button("Cancel", passive.go_GetSkill.transform, passive.SetSelecter_Passive) } });
        passive.Item_Offence = Skills("Offence", t, 0, passive, out passive.selecter_Offence);
        passive.Item_Defence = Skills("Defence", t, 1, passive, out passive.selecter_Defence);
        passive.Item_Explorer = Skills("Explorer", t, 2, passive, out passive.selecter_Explorer);
        passive.selecter_Passive = Menus.Selecter("PassiveSelecter", t,
            new[] { Menus.Button("Offence", t, passive.SetSelecter_Offence) },
            new[] { Menus.Button("Defence", t, passive.SetSelecter_Defence) },
            new[] { Menus.Button("Explorer", t, passive.SetSelecter_Explorer) });
        passive.selecter_Passive.ui_passive = passive;
        return passive;
    }

    static InvertMaskUIController Mask(string name, Transform parent)
    {
        InvertMaskUIController mask = Menus.UI<InvertMaskUIController>(name, parent);
        mask.img_InvertMask = Menus.UI<InvertedMaskImage>("InvertedMask", mask.transform);
        mask.img_InvertMask.gameObject.SetActive(false);
        return mask;
    }

    static UI_PassiveSkill.PassiveItems[] Skills(string name, Transform parent, int tree, UI_PassiveSkill passive, out UIArrowSelecter selecter)
    {
        UI_PassiveSkill.PassiveItems[] items = new UI_PassiveSkill.PassiveItems[12];
        GameObject[][] rows = new GameObject[4][];
        for (int y = 0; y < 4; y++)
        {
            Image[] icons = new Image[3];
            rows[y] = Row(name + y + "_", parent, 3, i => passive.GetSkill, icons);
            for (int x = 0; x < 3; x++)
            {
                int cell = y * 3 + x;
                items[cell] = new UI_PassiveSkill.PassiveItems
                {
                    obj = rows[y][x], img_Icon = icons[x], imgchanger = rows[y][x].GetComponent<UI_BtnImageChanger>(),
                    spr_Positive = Scenes.Blank(name + cell + "_Learned"), spr_Negative = Scenes.Blank(name + cell), spr_Null = Scenes.Blank(name + "_Blank"),
                    b_isNull = SkillOf[tree][cell] < 0, n_RootSkill = RootsOf[tree][cell] ?? new int[0], n_NeedPoint = 1 + y,
                };
            }
        }
        selecter = Selecter(name + "Selecter", parent, rows);
        selecter.ui_passive = passive;
        selecter.b_BlockDefault = true;
        selecter.b_BlockInitSelected = true;
        selecter.b_CustomActive = true;
        selecter.b_Actived = new bool[4];
        for (int y = 0; y < 4; y++)
        {
            selecter.SelObj_Vertical[y].b_Actived = new bool[3];
            selecter.SelObj_Vertical[y].n_ContainItem = new[] { SkillOf[tree][y * 3], SkillOf[tree][y * 3 + 1], SkillOf[tree][y * 3 + 2] };
        }
        selecter.n_Default_X = SkillOf[tree][0] < 0 ? 1 : 0;
        return items;
    }

    // The plate: back and the ability list (six abilities), their explanation, and the jade of each HP and MP level
    // bought (a tail piece where none is).
    static UI_Plate Plate(GameObject page, UI_Ingame ingame)
    {
        UI_Plate plate = page.AddComponent<UI_Plate>();
        Transform t = page.transform;
        plate.img_Explain = Menus.UI<Image>("img_Explain", t);
        Scenes.Wire(plate);
        plate.spr_Explain = Scenes.Blanks("PlateExplain", 6);
        plate.spr_Explain_Default = Scenes.Blank("PlateExplainDefault");
        plate.b_ItemEnabled = new bool[6];
        plate.JadeObj_HP = Pieces("JadeHP", t, 4);
        plate.TailObj_HP = Pieces("TailHP", t, 4);
        plate.JadeObj_MP = Pieces("JadeMP", t, 4);
        plate.TailObj_MP = Pieces("TailMP", t, 4);
        plate.Item_ability = new UI_Plate.Ability[6];
        GameObject[][] rows = new GameObject[6][];
        for (int i = 0; i < 6; i++)
        {
            Image[] icon = new Image[1];
            rows[i] = Row("Ability" + i, t, 1, n => null, icon);
            plate.Item_ability[i] = new UI_Plate.Ability { obj = rows[i][0], img_Icon = icon[0], spr_Positive = Scenes.Blank("Ability" + i + "_Chosen"), spr_Negative = Scenes.Blank("Ability" + i) };
        }
        plate.selecter_Ability = Custom(Selecter("AbilitySelecter", t, rows));
        plate.selecter_Ability.ui_plate = plate;
        plate.selecter_Plate = Custom(Menus.Selecter("PlateSelecter", t,
            new[] { Menus.Button("Back", t, ingame.OffUI_on0off1) },
            new[] { Menus.Button("Abilities", t, plate.SetSelecter_Ability) }));
        return plate;
    }

    static GameObject[] Pieces(string name, Transform parent, int count)
    {
        GameObject[] pieces = new GameObject[count];
        for (int i = 0; i < count; i++) pieces[i] = Menus.UI(name + i, parent);
        return pieces;
    }

    // A selector whose page sets which rows can be chosen: every row and column on at first.
    static UIArrowSelecter Custom(UIArrowSelecter selecter)
    {
        selecter.b_CustomActive = true;
        selecter.b_Actived = new bool[selecter.SelObj_Vertical.Length];
        for (int i = 0; i < selecter.b_Actived.Length; i++)
        {
            selecter.b_Actived[i] = true;
            selecter.SelObj_Vertical[i].b_Actived = new bool[selecter.SelObj_Vertical[i].SelObj_Horizontal.Length];
            for (int j = 0; j < selecter.SelObj_Vertical[i].b_Actived.Length; j++) selecter.SelObj_Vertical[i].b_Actived[j] = true;
        }
        return selecter;
    }

    // The character panel: it slides down over the menu (UI_2) and shows the abilities (two rows of six), their
    // explanation and the play data rows. Its button (on UIMainMenu) opens it and sets the menu's selector aside;
    // its back row slides it away and gives the selector back.
    static UI_Character Character(Transform parent, GameObject menuSelecter)
    {
        GameObject panel = Menus.UI("CharacterPanel", parent);
        panel.SetActive(false);
        UI_2 slide = Menus.UI<UI_2>("CharacterSlide", parent);
        slide.obj = panel;
        UI_Character character = panel.AddComponent<UI_Character>();
        Transform t = panel.transform;
        Scenes.Wire(character);
        character.str_ExplainName_Default = Langs("능력", "Abilities", "能力", "能力");
        character.str_Explain_Default = Langs("능력을 고르세요.", "Choose an ability.", "能力を選んでください。", "请选择能力。");
        character.spr_Explain = Scenes.Blanks("CharacterExplain", 12);
        character.spr_Locked = Scenes.Blank("CharacterLocked");
        character.spr_Locked200 = Scenes.Blank("CharacterLocked200");
        character.Item_ability = new UI_Character.Ability[12];
        GameObject[][] rows = new GameObject[2][];
        for (int y = 0; y < 2; y++)
        {
            rows[y] = new GameObject[6];
            for (int x = 0; x < 6; x++)
            {
                rows[y][x] = Menus.Button("Ability" + (y * 6 + x), t, null);
                character.Item_ability[y * 6 + x] = new UI_Character.Ability { obj = rows[y][x], spr_Positive = Scenes.Blank("CharAbility" + (y * 6 + x)), spr_Negative = Scenes.Blank("CharAbilityLocked") };
            }
        }
        character.selecter_Ability = Selecter("AbilitySelecter", t, rows);
        character.selecter_Ability.ui_char = character;
        GameObject[][] data = new GameObject[5][];
        for (int i = 0; i < 5; i++) data[i] = new[] { Menus.Button("Data" + i, t, null) };
        character.selecter_Data = Selecter("DataSelecter", t, data);
        GameObject back = Menus.Button("Back", t, slide.OffUI);
        back.GetComponent<Button>().onClick.AddListener(() => menuSelecter.SetActive(true));
        character.selecter_Char = Menus.Selecter("CharSelecter", t,
            new[] { Menus.Button("Abilities", t, character.SetSelecter_Ability) },
            new[] { Menus.Button("Data", t, character.SetSelecter_Data) },
            new[] { back });
        Button open = Menus.Button("Character", parent, slide.OnUI).GetComponent<Button>();
        open.onClick.AddListener(character.InitAll);
        open.onClick.AddListener(() => menuSelecter.SetActive(false));
        return character;
    }

    // An area of a stage: a trigger box on the PlayerFinder layer, with the component T.
    public static T Area<T>(string name, Vector3 position, Vector2 size) where T : Component
    {
        GameObject go = Scenes.Inactive(name, null);
        go.layer = LayerMask.NameToLayer("PlayerFinder");
        go.transform.position = position;
        Scenes.Trigger(go, size);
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
    // and its popup (TutorialCanvasScript) holding the tutorial box of plate entry tutoNo; tutoNo is also its entry in
    // TutorialManager.b_Tutorial, which keeps it seen.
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
        finder.tuto.n_TutoNo = tutoNo;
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

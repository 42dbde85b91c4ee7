using TMPro;
using UnityEngine;
using UnityEngine.Events;

// The in-game menu as the title scene holds it (kept across scenes): UIMainMenu.mainMenuObj carries UI_Ingame, whose
// pages (obj_UI) its OnUI_onNoff0 / OffUI_on0offN open and close, and whose main page lists a row for each of them.
// The options page is a UI_Ingame of its own (ContollerChangeUI.optionmenu): its list, the settings page and the
// controls page with the key rows.
public static class InGameMenu
{
    // UI_Ingame.obj_UI, by index.
    public const int MainPage = 0, PlatePage = 1, InventoryPage = 2, PassivePage = 3, OptionPage = 4, ToTitlePage = 5;
    static readonly string[] PageNames = { "MainPage", "PlatePage", "InventoryPage", "PassivePage", "OptionPage", "ToTitlePage" };

    // The main page's buttons: obj_Btn[n], its back obj_BtnBack[n] and its label txtESCMenu[n] (EscUI/jsonESCUIText
    // entry n). UI_Ingame.InitAll shows obj_Btn[0] (plate) with selector row 5 and obj_Btn[2] (passives) with row 3.
    public const int PlateButton = 0, InventoryButton = 1, PassiveButton = 2, OptionButton = 3, ToTitleButton = 4, QuitButton = 5;
    static readonly string[] ButtonNames = { "Plate", "Inventory", "Passive", "Option", "ToTitle", "Quit" };
    // The selector's rows, top to bottom: the button each row holds.
    static readonly int[] RowButtons = { InventoryButton, OptionButton, ToTitleButton, PassiveButton, QuitButton, PlateButton };

    // The options page (obj_UI[OptionPage]): its own pages.
    public const int OptionList = 0, SettingPage = 1, ControlsPage = 2;

    public static UI_Ingame Build(UIMainMenu menu)
    {
        GameObject root = menu.mainMenuObj;
        UI_Ingame ingame = root.AddComponent<UI_Ingame>();
        Scenes.Wire(ingame);
        menu.ui_Ingame = ingame;
        menu.gameObject.AddComponent<ChangeLangauge_InGame>();
        ingame.obj_UI = new GameObject[PageNames.Length];
        for (int i = 0; i < PageNames.Length; i++)
        {
            ingame.obj_UI[i] = Menus.UI(PageNames[i], root.transform);
            ingame.obj_UI[i].SetActive(i == MainPage);
        }

        // Sub-pages before the main selector: a selector shown by a click must not see that same key press.
        UI_Ingame options = OptionPages(ingame.obj_UI[OptionPage], menu.ui_MenuKeyExplain);
        ingame.ui_setting = options.ui_setting;
        ingame.ui_txtforoption = options.ui_txtforoption;
        ToTitle(ingame, menu);

        UnityAction[] actions = { ingame.OnUI_on1off0, ingame.OnUI_on2off0, ingame.OnUI_on3off0, ingame.OnUI_on4off0, ingame.OnUI_on5off0, menu.QuitGame };
        Transform main = ingame.obj_UI[MainPage].transform;
        ingame.obj_Btn = new GameObject[ButtonNames.Length];
        ingame.obj_BtnBack = new GameObject[ButtonNames.Length];
        ingame.txtESCMenu = new TextMeshProUGUI[ButtonNames.Length];
        for (int i = 0; i < ButtonNames.Length; i++)
        {
            ingame.obj_Btn[i] = Menus.Button(ButtonNames[i], main, actions[i]);
            ingame.obj_BtnBack[i] = Menus.UI(ButtonNames[i] + "Back", main);
            ingame.txtESCMenu[i] = Menus.UI<TextMeshProUGUI>("Text", ingame.obj_Btn[i].transform);
        }
        GameObject[][] rows = new GameObject[RowButtons.Length][];
        for (int i = 0; i < rows.Length; i++) rows[i] = new[] { ingame.obj_Btn[RowButtons[i]] };
        ingame.selecter = CustomRows(Menus.Selecter("Selecter", root.transform, rows));
        return ingame;
    }

    // The options page: its banner (a picture per language), a list (settings, controls) over the settings page and
    // the controls page.
    static UI_Ingame OptionPages(GameObject page, UI_MenuKeyExplain explain)
    {
        UI_Ingame options = page.AddComponent<UI_Ingame>();
        Scenes.Wire(options);
        UI_ETC_ByObj banner = Menus.UI("Banner", page.transform).AddComponent<UI_ETC_ByObj>();
        banner.korTuto = Menus.UI("Banner_Kor", banner.transform);
        banner.engTuto = Menus.UI("Banner_Eng", banner.transform);
        banner.jpnTuto = Menus.UI("Banner_Jpn", banner.transform);
        banner.chnTuto = Menus.UI("Banner_Chn", banner.transform);
        GameObject list = Menus.UI("OptionList", page.transform);
        UI_Setting setting = Menus.SettingPage(page.transform, explain);
        ContollerChangeUI controls = Controls(page.transform, options, explain);
        options.obj_UI = new[] { list, setting.gameObject, controls.gameObject };
        options.ui_setting = setting;
        setting.dropdown_Lang.gameObject.AddComponent<OptionDropdownLangChecker>();
        Layout(setting);
        options.ui_txtforoption = Labels("OptionListText", list.transform, "OptionsUI/jsonSettingName", 0, 7);
        options.selecter = Menus.Selecter("OptionSelecter", list.transform,
            new[] { Menus.Button("Settings", list.transform, options.OnUI_on1off0) },
            new[] { Menus.Button("Controls", list.transform, controls.KeyboardSetting) });
        return options;
    }

    // The settings page's layout: each drop-down's back sized by UI_RectSizeChanger and put in its place by the
    // drop-down's UI_PositionSet when shown; the row list held at its anchor by UI_SettingTemplatePosAnchor.
    static void Layout(UI_Setting setting)
    {
        setting.dropdown_Lang.obj_Dropdown_Back = DropDownBack(setting.dropdown_Lang.posset, setting.dropdown_Lang.txt_Items.Length);
        setting.dropdown_Resol.obj_Dropdown_Back = DropDownBack(setting.dropdown_Resol.posset, setting.dropdown_Resol.txt_Items.Length);
        UI_SettingTemplatePosAnchor anchor = setting.SettingSelecter.gameObject.AddComponent<UI_SettingTemplatePosAnchor>();
        anchor.rect = (RectTransform)setting.SettingSelecter.transform;
        anchor.v_Pos = new Vector2(-300f, 120f);
    }

    static GameObject DropDownBack(UI_PositionSet posset, int items)
    {
        GameObject back = Menus.UI("DropdownBack", posset.transform.parent);
        back.SetActive(false);
        UI_RectSizeChanger size = back.AddComponent<UI_RectSizeChanger>();
        size.rect = (RectTransform)back.transform;
        size.v_Size = new Vector2(320f, 60f * items);
        posset.PosSet = new[] { new ItemPos { obj = size.rect, pos = new Vector2(0f, -30f * items) } };
        return back;
    }

    // The controls page: the key rows (21 actions, KeyMappingManager.setKey order) in three columns of seven, and
    // the row choice, reset and back.
    static ContollerChangeUI Controls(Transform parent, UI_Ingame options, UI_MenuKeyExplain explain)
    {
        GameObject page = Menus.UI("ControlsPage", parent);
        page.SetActive(false);
        ContollerChangeUI controls = page.AddComponent<ContollerChangeUI>();
        Scenes.Wire(controls);
        controls.objs = page;
        controls.optionmenu = options;
        controls.menukeyexplain = explain;
        controls.keyMap = new KeyMap[21];
        GameObject[][] grid = new GameObject[7][];
        for (int y = 0; y < 7; y++) grid[y] = new GameObject[3];
        for (int i = 0; i < controls.keyMap.Length; i++)
        {
            GameObject row = Menus.Button("KeyMap" + i, page.transform, controls.StartAssigment);
            controls.keyMap[i] = row.AddComponent<KeyMap>();
            Scenes.Wire(controls.keyMap[i]);
            grid[i % 7][i / 7] = row;
        }
        controls.selecter_KeyMap = Menus.Selecter("KeyMapSelecter", page.transform, grid);
        controls.selecter_KeyboardSetting = Menus.Selecter("KeyboardSelecter", page.transform,
            new[] { Menus.Button("KeyRows", page.transform, controls.SetSelecter_KeyMap) },
            new[] { Menus.Button("Reset", page.transform, controls.ResetKeySetting) },
            new[] { Menus.Button("Back", page.transform, options.OffUI_on0off2) });
        return controls;
    }

    // The "to title" question: Yes fades to the title (UIMainMenu.GoToMain), No goes back to the main page.
    static void ToTitle(UI_Ingame ingame, UIMainMenu menu)
    {
        Transform page = ingame.obj_UI[ToTitlePage].transform;
        Labels("Question", page, "EscUI/jsonESCUIText", 6);
        GameObject yes = Menus.Button("Yes", page, menu.GoToMain);
        GameObject no = Menus.Button("No", page, ingame.OffUI_on0off5);
        UI_YesorNo yesNo = Menus.UI("YesOrNo", page).AddComponent<UI_YesorNo>();
        yesNo.txt_Yes = Menus.UI<TextMeshProUGUI>("Text", yes.transform);
        yesNo.txt_No = Menus.UI<TextMeshProUGUI>("Text", no.transform);
        Menus.Selecter("YesNoSelecter", page, new[] { yes, no });
    }

    // A selector whose rows the menu itself shows and hides (UI_Ingame.InitAll): every row and column on at first.
    static UIArrowSelecter CustomRows(UIArrowSelecter selecter)
    {
        selecter.b_CustomActive = true;
        selecter.b_Actived = new bool[selecter.SelObj_Vertical.Length];
        for (int i = 0; i < selecter.b_Actived.Length; i++)
        {
            selecter.b_Actived[i] = true;
            selecter.SelObj_Vertical[i].b_Actived = new[] { true };
        }
        return selecter;
    }

    // Labels that UI_ETC fills from a text asset's entries (and sets again when the language changes).
    public static UI_ETC Labels(string name, Transform parent, string path, params int[] entries)
    {
        UI_ETC etc = Menus.UI<UI_ETC>(name, parent);
        etc.jsonui = new UI_ETC.JsonUI[entries.Length];
        for (int i = 0; i < entries.Length; i++)
            etc.jsonui[i] = new UI_ETC.JsonUI { uiTextPath = path, n_TextNo = entries[i], TxtBox = Menus.UI<TextMeshProUGUI>(name + i, etc.transform) };
        return etc;
    }
}

using TMPro;
using UnityEngine;
using UnityEngine.UI;

// The title scene ("MainMenu"): the menu and its selector, whose buttons call MainMenu as the scene's
// Button.onClick entries do, their labels in each language, the title logo (one per language), the camera and the
// intro animation (camera, doors, fade) with its lamp light. The first time, the kept managers and the player come with it.
public static class Title
{
    // The menu's entries, top to bottom, in the four languages (Kor, Eng, Jpn, Chn) their LangSetter shows.
    static readonly string[][] Labels =
    {
        new[] { "새 게임", "New Game", "ニューゲーム", "新游戏" },
        new[] { "이어하기", "Continue", "コンティニュー", "继续" },
        new[] { "옵션", "Options", "オプション", "选项" },
        new[] { "삭제", "Delete", "削除", "删除" },
        new[] { "종료", "Quit", "終了", "退出" },
    };

    public static void Build()
    {
        if (Singleton<StaticDataManager>.Instance == null)
        {
            Kept.Build();
            Kept.BuildPlayer();
            // After the player: the player reads a key before the dialog boxes do (a confirm that picks a
            // choice is not also taken as "next page"), as the game's script order has it.
            Npcs.DialogUI(Singleton<StaticDataManager>.Instance.transform.parent);
        }
        GameObject root = Scenes.Inactive("Title", null);
        root.AddComponent<ChangeLangauge_MainMenu>();
        Transform camera = Camera(root.transform);
        MainMenu menu = Scenes.Make<MainMenu>("MainMenu", root.transform);
        menu.str_DefaultFirstScene = Scenes.FirstStage;
        menu.titleMoveUpSpeed = 0.05f;
        menu.menukeyexplain = Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain;
        menu.mainMenuAnim = Intro(root.transform, camera);
        Logo(menu.titleTrans);
        Transform panel = menu.Panel.transform;
        GameObject[] buttons =
        {
            Menus.Button("NewGame", panel, menu.InitAndLoad),
            Menus.Button("Continue", panel, menu.LoadScene_0),
            Menus.Button("Option", panel, menu.OptionOn),
            Menus.Button("Delete", panel, menu.SwitchDeleteSlot),
            Menus.Button("Quit", panel, menu.QuitGame),
        };
        LangSetter labels = Menus.UI("Labels", panel).AddComponent<LangSetter>();
        labels.langset = new LangSetter.TextData[buttons.Length];
        for (int i = 0; i < buttons.Length; i++)
            labels.langset[i] = new LangSetter.TextData { txt_TextMeshUI = Menus.UI<TextMeshProUGUI>("Text", buttons[i].transform), str = Labels[i] };
        Menus.Selecter("Selecter", panel, new[] { buttons[0] }, new[] { buttons[1] }, new[] { buttons[2] }, new[] { buttons[3] }, new[] { buttons[4] });
        root.SetActive(true);
    }

    static Transform Camera(Transform parent)
    {
        GameObject cam = new GameObject("Main Camera");
        cam.transform.SetParent(parent, false);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        cam.AddComponent<UnityEngine.Camera>();
        return cam.transform;
    }

    // The title logo: one object per language, LangSetter_PosDifference shows the current language's.
    static void Logo(Transform title)
    {
        LangSetter_PosDifference logo = title.gameObject.AddComponent<LangSetter_PosDifference>();
        string[] langs = { "Kor", "Eng", "Jpn", "Chn" };
        logo.LangSetedObject = new GameObject[langs.Length];
        for (int i = 0; i < langs.Length; i++)
        {
            logo.LangSetedObject[i] = Menus.UI("Logo_" + langs[i], title);
            logo.LangSetedObject[i].AddComponent<Image>().sprite = Scenes.Blank("Logo_" + langs[i]);
        }
    }

    // The intro: the camera goes down to the doors, they open (heat wave), the camera goes in and the screen fades to
    // black; the lamp light over the doors pulses meanwhile.
    static MainMenuAnimations Intro(Transform parent, Transform camera)
    {
        MainMenuAnimations anim = Scenes.Make<MainMenuAnimations>("MainMenuAnimations", parent);
        anim.cameraTrans = camera;
        anim.cameraStartPos = new Vector3(0f, 0f, -10f);
        anim.cameraDownPos = new Vector3(0f, -6f, -10f);
        anim.cameraDownSpeed = 2f;
        anim.cameraDownDelay = 1.5f;
        anim.cameraInPos = new Vector3(0f, -6f, -4f);
        anim.cameraInSpeed = 1.5f;
        anim.leftDoorTrans.position = new Vector3(-1f, -6f, 0f);
        anim.rightDoorTrans.position = new Vector3(1f, -6f, 0f);
        anim.doorOpenSpeed = 0.02f;
        anim.doorOpenDelay = 1f;
        anim.heatWaveObj.SetActive(false);
        anim.inDoorDelay = 0.5f;
        anim.fadeSpeed = 1f;
        anim.fadeImg.color = Color.clear;
        anim.sfx_OpenDoor.str_FmodSFX_Loc = "event:/SFX/UI_MENU/sfx_door_open";
        anim.sfx_ApproachDoor.str_FmodSFX_Loc = "event:/SFX/UI_MENU/sfx_door_approach";
        LampLightMask lamp = Scenes.Make<LampLightMask>("LampLight", parent);
        lamp.transform.position = new Vector3(0f, -4f, 0f);
        lamp.minScale = 0.9f;
        lamp.maxScale = 1.1f;
        lamp.scaleSpeed = 0.2f;
        lamp.transform.localScale = Vector3.one;
        return anim;
    }
}

using UnityEngine;

// The title scene ("MainMenu"): the menu and its selector, whose buttons call MainMenu as the scene's
// Button.onClick entries do. The first time, the kept managers and the player come with it.
public static class Title
{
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
        MainMenu menu = Scenes.Make<MainMenu>("MainMenu", root.transform);
        menu.str_DefaultFirstScene = Scenes.FirstStage;
        menu.titleMoveUpSpeed = 0.05f;
        menu.menukeyexplain = Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain;
        Transform panel = menu.Panel.transform;
        Menus.Selecter("Selecter", panel,
            new[] { Menus.Button("NewGame", panel, menu.InitAndLoad) },
            new[] { Menus.Button("Continue", panel, menu.LoadScene_0) },
            new[] { Menus.Button("Option", panel, menu.OptionOn) },
            new[] { Menus.Button("Delete", panel, menu.SwitchDeleteSlot) },
            new[] { Menus.Button("Quit", panel, menu.QuitGame) });
        root.SetActive(true);
    }
}

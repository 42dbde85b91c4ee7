using TMPro;
using UnityEngine;
using Xunit;

public class OptionTests : GameTest
{
    static void Restart()
    {
        Application.Quit();
        Scenes.Boot();
        Program.RunStartPath();
    }

    static void OpenSettingsFromTheTitle()
    {
        Scenes.Boot();
        Program.RunStartPath();
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Press(KeyCode.Z);
    }

    static string TitleLabel(int entry) { return Object.FindObjectOfType<MainMenu>().Panel.GetComponentInChildren<LangSetter>(true).langset[entry].txt_TextMeshUI.text; }

    [Fact]
    public void ChoosingEnglishInTheTitleSettingsRelabelsTheMenusAndIsBackAfterARestart()
    {
        OpenSettingsFromTheTitle();
        UI_Setting setting = Singleton<UI_Setting>.Instance;
        Assert.True(setting.gameObject.activeInHierarchy);
        Assert.Equal("언어", setting.txt_SettingName[3].text);
        Assert.Equal("옵션", TitleLabel(2));

        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        EngineLoop.Run(30);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);

        Assert.Equal(LangType.Eng, Singleton<OptionManager>.Instance.langType);
        Assert.Equal("Language", setting.txt_SettingName[3].text);
        Assert.Equal("English", setting.dropdown_Lang.txt_Selected.text);
        UI_ETC_ByObj banner = Object.FindObjectOfType<UI_ETC_ByObj>();
        Assert.True(banner.engTuto.activeSelf && !banner.korTuto.activeSelf);
        UI_Ingame menu = Singleton<UIMainMenu>.Instance.ui_Ingame;
        menu.OnUI_on5off0();
        Assert.Equal("Yes", menu.obj_UI[InGameMenu.ToTitlePage].GetComponentInChildren<UI_YesorNo>().txt_Yes.text);
        Assert.Equal("Return to the title?", menu.obj_UI[InGameMenu.ToTitlePage].GetComponentInChildren<UI_ETC>().jsonui[0].TxtBox.text);
        menu.OffUI_on0off5();
        for (int i = 0; i < 5 && menu.gameObject.activeSelf; i++) Press(KeyCode.Escape);
        Assert.Equal("Options", TitleLabel(2));

        Restart();
        Assert.Equal(LangType.Eng, Singleton<OptionManager>.Instance.langType);
        Assert.Equal("Options", TitleLabel(2));
        LangSetter_PosDifference logo = Object.FindObjectOfType<LangSetter_PosDifference>();
        Assert.True(logo.LangSetedObject[1].activeSelf && !logo.LangSetedObject[0].activeSelf);
    }
}

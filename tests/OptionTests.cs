/*
 * Works the option screens by key presses from the title and from the in-game menu. The tests
 * check the language, volumes, resolution, full screen and vsync these screens set, then launch
 * again in the same process to see which settings come back. The labels start in Korean, and
 * English is picked through the language dropdown.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class OptionTests : GameTest
{
    /// <summary>
    /// A second launch in the same process: quit, boot the scenes again and go through the start
    /// path to the title.
    /// </summary>
    static void Restart()
    {
        Application.Quit();
        Scenes.Boot();
        Program.RunStartPath();
    }

    /// <summary>
    /// Two Downs and Z pick title entry 2, the one TitleLabel(2) reads, and the next Z opens the
    /// settings.
    /// </summary>
    static void OpenSettingsFromTheTitle()
    {
        Scenes.Boot();
        Program.RunStartPath();
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Press(KeyCode.Z);
    }

    /// <summary>
    /// The true argument finds the LangSetter even while it is inactive.
    /// </summary>
    static string TitleLabel(int entry) { return Object.FindObjectOfType<MainMenu>().Panel.GetComponentInChildren<LangSetter>(true).langset[entry].txt_TextMeshUI.text; }

    [Fact]
    public void ChoosingEnglishInTheTitleSettingsRelabelsTheMenusAndIsBackAfterARestart()
    {
        OpenSettingsFromTheTitle();
        UI_Setting setting = Singleton<UI_Setting>.Instance;
        Assert.True(setting.gameObject.activeInHierarchy);
        Assert.Equal("언어", setting.txt_SettingName[3].text);
        Assert.Equal("옵션", TitleLabel(2));

        // Down twice and Z open the language dropdown. Then 30 frames let it open, and Down with Z
        // picks English.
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
        LangSetter_PosDifference logo = Object.FindObjectOfType<LangSetter_PosDifference>();
        Assert.True(logo.LangSetedObject[1].activeSelf && !logo.LangSetedObject[0].activeSelf);
        UI_Ingame menu = Singleton<UIMainMenu>.Instance.ui_Ingame;
        Assert.Equal("Options", menu.txtESCMenu[InGameMenu.OptionButton].text);
        // Opens the return-to-title page so its yes button and question can be checked in English,
        // then closes it.
        menu.OnUI_on5off0();
        Assert.Equal("Yes", menu.obj_UI[InGameMenu.ToTitlePage].GetComponentInChildren<UI_YesorNo>().txt_Yes.text);
        Assert.Equal("Return to the title?", menu.obj_UI[InGameMenu.ToTitlePage].GetComponentInChildren<UI_ETC>().jsonui[0].TxtBox.text);
        menu.OffUI_on0off5();
        // Escape, up to five times, backs out until the in-game menu is off. The title label is
        // then English too.
        for (int i = 0; i < 5 && menu.gameObject.activeSelf; i++) Press(KeyCode.Escape);
        Assert.Equal("Options", TitleLabel(2));

        Restart();
        Assert.Equal(LangType.Eng, Singleton<OptionManager>.Instance.langType);
        Assert.Equal("Options", TitleLabel(2));
        logo = Object.FindObjectOfType<LangSetter_PosDifference>();
        Assert.True(logo.LangSetedObject[1].activeSelf && !logo.LangSetedObject[0].activeSelf);
        GameObject worldMap = Singleton<WorldMapUI>.Instance.worldMapObj;
        worldMap.SetActive(true);
        Assert.Equal("Warp", worldMap.GetComponentInChildren<UI_WarpMap_TextSet>().txt_Warp.text);
    }

    /// <summary>
    /// GetBus hands back the same bus for a path, ignoring case, so this reads the volume the
    /// options set.
    /// </summary>
    static float Bus(string path)
    {
        float volume;
        FMODUnity.RuntimeManager.GetBus(path).getVolume(out volume);
        return volume;
    }

    [Fact]
    public void VolumesResolutionFullScreenAndVSyncSetInTheInGameMenuAreAppliedLaidOutAndRestored()
    {
        NewGame();
        Singleton<StaticDataManager>.Instance.SetPlayerDataAbility(Jump, true);
        Press(KeyCode.Escape);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Press(KeyCode.Z);
        UI_Setting setting = Singleton<UI_Setting>.Instance;
        OptionManager options = Singleton<OptionManager>.Instance;
        ScreenResolutionManager screen = Singleton<ScreenResolutionManager>.Instance;
        Assert.True(setting.gameObject.activeInHierarchy);
        Assert.Equal(new Vector3(-300f, 120f, 0f), setting.SettingSelecter.transform.localPosition);

        // Three Lefts on the first row give BGM 0.7, and two on the second give SFX 0.8, so each
        // Left lowers the value by 0.1 from 1.
        Press(KeyCode.Z);
        for (int i = 0; i < 3; i++) Press(KeyCode.LeftArrow);
        Press(KeyCode.Escape);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        for (int i = 0; i < 2; i++) Press(KeyCode.LeftArrow);
        Press(KeyCode.Escape);
        Assert.Equal(0.7f, options.bgmSoundScale, 3);
        Assert.Equal(0.8f, options.sfxSoundScale, 3);
        // The BGM scale drives both the BGM and AMB buses, SFX drives SFX, and the master bus
        // stays at 1.
        Assert.Equal(0.7f, Bus("bus:/BGM"), 3);
        Assert.Equal(0.7f, Bus("bus:/AMB"), 3);
        Assert.Equal(0.8f, Bus("bus:/SFX"), 3);
        Assert.Equal(1f, Bus("bus:/"), 3);

        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        EngineLoop.Run(30);
        RectTransform back = (RectTransform)setting.dropdown_Resol.obj_Dropdown_Back.transform;
        Assert.Equal(new Vector2(320f, 300f), back.sizeDelta);
        Assert.Equal(new Vector3(0f, -150f, 0f), back.localPosition);
        // Two Downs and Z choose entry 2, which is 1366 by 768.
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Assert.Equal(2, screen.CurrentResolution);
        Assert.Equal(1366, Screen.width);
        Assert.Equal(768, Screen.height);
        Assert.Equal("1366 / 768", setting.dropdown_Resol.txt_Selected.text);
        if (setting.b_Actived_BGM) Press(KeyCode.Escape);

        // Four Downs reach full screen, and Left turns it off. On the next row, Right and Z turn
        // vsync off.
        for (int i = 0; i < 4; i++) Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Press(KeyCode.LeftArrow);
        Press(KeyCode.Escape);
        Assert.False(Screen.fullScreen || screen.isFullScreen);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Press(KeyCode.RightArrow);
        Press(KeyCode.Z);
        Assert.False(screen.isVSync || setting.b_Actived_VSync);

        Restart();
        Assert.Equal(0.7f, Singleton<OptionManager>.Instance.bgmSoundScale, 3);
        Assert.Equal(0.8f, Singleton<OptionManager>.Instance.sfxSoundScale, 3);
        Assert.Equal(0.8f, Singleton<UI_Setting>.Instance.Slider_Sound.value, 3);
        Assert.Equal(0.8f, Bus("bus:/SFX"), 3);
        screen = Singleton<ScreenResolutionManager>.Instance;
        Assert.Equal(2, screen.CurrentResolution);
        Assert.False(screen.isFullScreen || screen.isVSync);
        // The resolution came back after the restart, so it is set to 1920 by 1080 full screen
        // again.
        Screen.SetResolution(1920, 1080, true);
    }
}

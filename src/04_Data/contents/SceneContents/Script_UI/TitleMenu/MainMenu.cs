/*
 * Drives the title screen. Start cleans up state left by gameplay: it closes the in-game menu,
 * fades in, hides the player and status UI, and loads settings. Starting a game goes through
 * DisableThis_LoadStart, which hides the panel, scrolls the title up and fades out. At blackout
 * FunctionLoad either resets data for a new game or loads save slot 0, and 0.3 s later
 * LoadRequest_0 picks the scene from that data. Other members handle delete mode, language,
 * resolution and the option overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MainMenu : MonoBehaviour
{
    public GameObject Panel;

    [System.Serializable]
    public struct loadslotdata
    {
        public SpriteRenderer mainimage;
    }

    [Header("MainMenu")]
    [Header("세이브/로드 슬롯")]
    public string str_DefaultFirstScene;

    //Slot Data.-------------
    public loadslotdata[] loadslot;
    public Sprite[] loadbackground;
    public Sprite newgamebackground;

    //Load Request.--------
    public bool b_LoadSceneRequested;
    /// <summary>
    /// Set to 0 in FunctionLoad before being copied to StaticDataManager.n_CurrentSlot.
    /// </summary>
    public int n_RequestedSlot;

    //Delete.--------------
    public bool b_DeleteSelected;
    public LangSetter.TextData[] delTxt;

    //Option.
    UnityEngine.Resolution[] resolutions;

    public MainMenuAnimations mainMenuAnim;
    /// <summary>
    /// Guard flag: once true, DisableThis_LoadStart ignores further calls, so a second press cannot
    /// start another fade. Nothing in this class resets it.
    /// </summary>
    public bool isUISelect;
    private bool isMoveUp;
    public Transform titleTrans;
    /// <summary>
    /// Added to the title position every frame without deltaTime scaling, so the scroll speed
    /// depends on frame rate.
    /// </summary>
    public float titleMoveUpSpeed;
    public UI_MenuKeyExplain menukeyexplain;

    
    private void Start()
    {
        // Hides the in-game menu left over from gameplay and removes its back-button entry.
        Singleton<UIMainMenu>.Instance.OffMainMenu_atMainMenuScene();
        Singleton<FadeCanvas>.Instance.PlayFadeIn();

        // The dead flag is cleared only when StaticDataManager reports MainMenu as the current
        // scene.
        if (Singleton<PlayerBase>.Instance && Singleton<StaticDataManager>.Instance.str_CurrentSceneName == "MainMenu")
            Singleton<PlayerBase>.Instance._Status.b_isDead = false;

        this.PlayerKill();

        Singleton<StatusUI>.Instance.OffAll();

        Singleton<UI_Setting>.Instance.LoadAll();

        this.menukeyexplain.gameObject.SetActive(true);
        this.menukeyexplain.SetKey();
        this.menukeyexplain.SetPos_Big();
    }

#region Request_Load
    /// <summary>
    /// In delete mode this deletes instead of loading. Otherwise it starts the fade with isNewStart
    /// unchanged, so the saved game is loaded.
    /// </summary>
    public void LoadScene_0()
    {
        //Option.
        if (b_DeleteSelected)
        {
            DeleteSlot(0);
            return;
        }

        b_LoadSceneRequested = true;
        DisableThis_LoadStart();
    }

    public void LoadRequest_0()
    {
        LoadSceneRequested(0);
    }

    /// <summary>
    /// Chooses the scene from maindata[0]. A new game or a save made on MainMenu goes to
    /// str_DefaultFirstScene, a save on Ch1_1 loads that scene directly, and any other saved scene
    /// goes through SceneLoader.loadScene_ToMainMenu.
    /// </summary>
    public void LoadSceneRequested(int _Slot)
    {
        //Option.------------
        if (b_DeleteSelected)
        {
            DeleteSlot(_Slot);
        }
        else
        {
            if (Singleton<StaticDataManager>.Instance.maindata[0].b_isNewGame)
            {
                SceneLoader.loadScene(this.str_DefaultFirstScene);
            }
            else if (Singleton<StaticDataManager>.Instance.maindata[0].str_SavedScene.Equals("MainMenu"))
            {
                SceneLoader.loadScene(this.str_DefaultFirstScene);
            }
            else if (Singleton<StaticDataManager>.Instance.maindata[0].str_SavedScene.Equals("Ch1_1"))
            {
                SceneLoader.loadScene(Singleton<StaticDataManager>.Instance.maindata[0].str_SavedScene);
            }
            else
                SceneLoader.loadScene_ToMainMenu(Singleton<StaticDataManager>.Instance.maindata[0].str_SavedScene);
        }
    }
#endregion Request_Load

    public void loadpanelOn()
    {
    }

    //슬롯 명칭 변경.
    private void SetLocationName(int _slot)
    {
    }

    //슬롯 삭제 버튼 변경.
    public void SwitchDeleteSlot()
    {
        b_DeleteSelected = !b_DeleteSelected;
    }

    //슬롯 삭제 false.
    public void ChangeDeleteSlotToFalse()
    {
        b_DeleteSelected = false;
    }
    //슬롯 삭제.
    public void DeleteSlot(int _Slot)
    {
        // Clears delete mode first, then wipes every save through SaveGame.DeleteAll,
        // reinitializes StaticDataManager and calls Save_SaveOptionSetting after the wipe.
        b_DeleteSelected = false;
        BayatGames.SaveGameFree.SaveGame.DeleteAll();
        Singleton<StaticDataManager>.Instance.InitalAll();
        Singleton<StaticDataManager>.Instance.Save_SaveOptionSetting();

        loadpanelOn();
    }

    public void QuitGame()
    {
        UnityEngine.Application.Quit();
    }

    //===========
    //   옵  션  
    //===========
#region PlayerOption
    //초기에 Language Drop_Down Setting.
    public void InitLang()
    {
    }

    //Language Drop_Down.
    public void OnSelectionLangChange(string lang)
    {
        // Accepts both English and native language names; any unmatched string leaves langType
        // unchanged.
        switch (lang)
        {
            case "Korean":      Singleton<OptionManager>.Instance.langType = LangType.Kor; break;
            case "한국어":      Singleton<OptionManager>.Instance.langType = LangType.Kor; break;
            case "English":     Singleton<OptionManager>.Instance.langType = LangType.Eng; break;
            case "日本語":      Singleton<OptionManager>.Instance.langType = LangType.Jpn; break;
            case "Japanish":    Singleton<OptionManager>.Instance.langType = LangType.Jpn; break;
            case "中國語":       Singleton<OptionManager>.Instance.langType = LangType.Chn; break;
            case "Chinese":     Singleton<OptionManager>.Instance.langType = LangType.Chn; break;
        }

    }

    //BGM.
    public void ONSliderChange_BGM(float _value)
    {
    }

    //사운드.
    public void ONSliderChange_Sound(float _value)
    {
    }

    //전체화면.
    public void SetFullScreen(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen;
    }

    //초기에 해상도 변경 Dropbox Setting.
    public void InitResolution()
    {
    }

    //해상도 온체인지.
    public void SetReSolutionName(string _resolutionname)
    {
        // Keeps the current full-screen state; any name not listed does nothing.
        switch (_resolutionname)
        {
            case "1280 x 720": UnityEngine.Screen.SetResolution(1280, 720, UnityEngine.Screen.fullScreen); break;
            case "1360 x 768": UnityEngine.Screen.SetResolution(1360, 768, UnityEngine.Screen.fullScreen); break;
            case "1366 x 768": UnityEngine.Screen.SetResolution(1366, 768, UnityEngine.Screen.fullScreen); break;
            case "1600 x 900": UnityEngine.Screen.SetResolution(1600, 900, UnityEngine.Screen.fullScreen); break;
            case "1920 x 1080": UnityEngine.Screen.SetResolution(1920, 1080, UnityEngine.Screen.fullScreen); break;
        }
    }
    //해상도 변경 메서드.
    public void SetResolution(int resolutionIndex)
    {
        // resolutionIndex must lie within Screen.resolutions, or the array access throws.
        UnityEngine.Resolution resolution = UnityEngine.Screen.resolutions[resolutionIndex];
        UnityEngine.Screen.SetResolution(resolution.width, resolution.height, UnityEngine.Screen.fullScreen);
    }
#endregion PlayerOption

    ///=================================================================================
    ///     최초 실행 메서드
    ///=================================================================================
    public void InitData()
    {
        Singleton<StaticDataManager>.Instance.InitalAll();
    }

    public void PlayerKill()
    {
        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<PlayerBase>.Instance.gameObject.SetActive(false);
        }
    }

    private bool isNewStart;    
    public void InitAndLoad()
    {
        // Marks a new game so that FunctionLoad resets data instead of loading the save.
        isNewStart = true;
        DisableThis_LoadStart();
    }
    public void DisableThis_LoadStart()
    {
        if (!isUISelect)
        {
            isUISelect = true;           
            this.isMoveUp = true;
            this.Panel.SetActive(false);
            // UIDisableDelay_LoadStart runs once the fade-out has reached black.
            Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(new FadeCanvas.BlackOutFunction(UIDisableDelay_LoadStart));
        }
    }

    void Update()
    {
        if (this.isMoveUp)
        {
            this.titleTrans.transform.position += Vector3.up * this.titleMoveUpSpeed;
        }
    }

    private void UIDisableDelay_LoadStart()
    {        
        FunctionLoad();
    }

    #region Request_Load
    public void FunctionLoad()
    {        
        // A new game puts slot 0 into new-game state with MainMenu as the saved scene, so
        // LoadSceneRequested takes its first branch and loads str_DefaultFirstScene.
        if (isNewStart)
        {
            InitData();
            Singleton<StaticDataManager>.Instance.maindata[0].n_PlayTime = 0;
            Singleton<StaticDataManager>.Instance.maindata[0].str_SavedScene = "MainMenu";
            Singleton<StaticDataManager>.Instance.maindata[0].b_isNewGame = true;
        }
        else
        {
            n_RequestedSlot = 0;
            Singleton<StaticDataManager>.Instance.n_CurrentSlot = this.n_RequestedSlot;
            Singleton<StaticDataManager>.Instance.LoadData(0);
        }

        // Invoke looks the method up by name, so renaming LoadRequest_0 breaks this call without a
        // compile error.
        this.Invoke("LoadRequest_0", 0.3f);
    }
#endregion Request_Load


    public string researchURL;

    #region System
    public void Question()
    {
        UnityEngine.Application.OpenURL(this.researchURL);
    }
    public void OptionOn()
    {
        // Hides the title panel and key help while UIMainMenu shows only its option screen;
        // OptionOff reverses this.
        this.Panel.SetActive(false);
        this.menukeyexplain.gameObject.SetActive(false);

        //Option.
        Singleton<UIMainMenu>.Instance.OnMainMenu_OnlyOption();
    }
    public void OptionOff()
    {
        this.Panel.SetActive(true);
        this.menukeyexplain.gameObject.SetActive(true);
        this.menukeyexplain.SetKey();

        //Option.
        Singleton<UIMainMenu>.Instance.OffMainMenu_OnlyOption();
    }
    #endregion System


    public void GoToDemoEnding()
    {
        SceneLoader.loadScene("DemoEndingScene");
    }
}

/*
 * Runs the options menu: each time the object is enabled it fills the option labels and syncs the
 * toggles and dropdowns from the managers, and every frame it polls keys for whichever option is
 * in edit mode. Each option follows the same cycle. SetActive_X sets its b_Actived flag, hides the
 * arrow selector and registers SetFalse_X with the back-button script. Key presses then adjust the
 * value. SetFalse_X applies the value, saves and unregisters. Volumes are clamped to 0..1 and
 * written to OptionManager, the slider and the audio output together. Closing language or
 * resolution also reloads the saved options, which runs the label setup again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using FMODUnity;

public class UI_Setting : Singleton<UI_Setting>
{
    /// <summary>
    /// Hidden while any option is in edit mode and shown again when that mode ends, so only one of
    /// them reacts to the arrow keys at a time.
    /// </summary>
    public UIArrowSelecter SettingSelecter;

    #region Texts

    [Header("Base")]
    public TextMeshProUGUI[] txt_SettingName;

    #endregion

    #region UI String Path
    private const string uiSettingNamePath = "OptionsUI/jsonSettingName";
    #endregion

    #region BGM
    [Header("BGM")]
    public bool b_Actived_BGM;
    public Slider Slider_BGM;
    [Range(0f,1f)]
    public float f_CurrentBGM;
    /// <summary>
    /// Volume step per key press; for example, at 0.95 with a step of 0.1, AddBGMVolume clamps the
    /// result to 1.
    /// </summary>
    public float f_BGMChangeAmount;
    #endregion

    #region Efx Sound
    [Header("Sound")]
    public bool b_Actived_Sound;
    public Slider Slider_Sound;
    [Range(0f,1f)]
    public float f_CurrentSound;
    public float f_SoundChangeAmount;
    #endregion

    #region Language
    [Header("Language")]
    public bool b_Actived_Language;
    /// <summary>
    /// Its n_CurrentSelected is the language index; LoadAll sets it from the int value of
    /// OptionManager.langType.
    /// </summary>
    public UI_DropDownList_Lang dropdown_Lang;
    #endregion

    #region Resolution
    [Header("Resolution")]
    public bool b_Actived_Resolution;
    public UI_DropDownList_Resol dropdown_Resol;
    #endregion

    #region FullScreen
    [Header("FullScreen")]
    public bool b_Actived_FullScreen;
    /// <summary>
    /// Two-toggle pair: index 0 means full screen and index 1 means windowed. The code always sets
    /// them opposite to each other.
    /// </summary>
    public Toggle[] FullScreenToggle;
    #endregion

    #region VSync
    [Header("V-Sync")]
    public bool b_Actived_VSync;
    /// <summary>
    /// Same pairing as FullScreenToggle: index 0 is V-Sync on and index 1 is V-Sync off.
    /// </summary>
    public Toggle[] VSyncToggle;
    #endregion

    public UI_MenuKeyExplain menukeyexplain;

    /// <summary>
    /// True for 0.5 seconds after the language or resolution dropdown opens. While it is set,
    /// GetKeyInput skips both dropdown branches, so a confirm press in that window cannot close the
    /// dropdown straight away.
    /// </summary>
    private bool b_blockclose;
    /// <summary>
    /// FMOD bus path whose volume SetSoundVolume sets.
    /// </summary>
    private string str_soundbus = "bus:/SFX";

    /// <summary>
    /// Runs on every enable, so the menu shows the current settings each time it is opened.
    /// </summary>
    public void OnEnable()
    {
        SetAll();
    }

    private void SetAll()
    {
        // Each label gets its text and the bold font for the current language, and is first set to
        // black.
        for (int i = 0; i < txt_SettingName.Length; i++)
        {
            txt_SettingName[i].text = JsonLoader.GetString(i, uiSettingNamePath);
            txt_SettingName[i].font = FontManager.Instance.GetUIBoldFontSDF(OptionManager.Instance.langType);
            txt_SettingName[i].color = FontManager.Instance.GetUIFontColor_Black();
        }
        // After all labels are black, only the first one is turned white.
        txt_SettingName[0].color = FontManager.Instance.GetUIFontColor_White();

        // Either language controller may be null; each one that exists reapplies the current
        // language.
        if(ChangeLangauge_MainMenu.Instance != null)
            ChangeLangauge_MainMenu.Instance.ChangeLang();
        if (ChangeLangauge_InGame.Instance != null)
            ChangeLangauge_InGame.Instance.ChangeLang();

        // The toggles mirror the stored manager flags. They are not taken from Screen.fullScreen.
        if (ScreenResolutionManager.Instance.isFullScreen)
        {
            FullScreenToggle[0].isOn = true;
            FullScreenToggle[1].isOn = false;
        }
        else
        {
            FullScreenToggle[0].isOn = false;
            FullScreenToggle[1].isOn = true;
        }

        if (ScreenResolutionManager.Instance.isVSync)
        {
            VSyncToggle[0].isOn = true;
            VSyncToggle[1].isOn = false;
        }
        else
        {
            VSyncToggle[0].isOn = false;
            VSyncToggle[1].isOn = true;
        }
        // Both dropdowns start closed, and the selector is reset before its selection is checked.
        dropdown_Lang.HideDropDown();
        dropdown_Resol.HideDropDown();

        SettingSelecter.InitDefault();
        SettingSelecter.CheckSelected();
    }

    private void Update()
    {
        GetKeyInput();
    }

    /// <summary>
    /// Each flag is checked in its own block, so the blocks are independent. Within a block,
    /// confirm or cancel (positive, cancel, Enter, ESC) wins over direction keys. For the volume
    /// options, left or down lowers the value and right or up raises it.
    /// </summary>
    public void GetKeyInput()
    {
        if (b_Actived_BGM)
        {
            if (KeyMappingManager.InputPositive_Down() || KeyMappingManager.InputCancel_Down() || KeyMappingManager.FixedInputEnter_Down_UI() || KeyMappingManager.FixedInputESC_Down_UI())
                SetFalse_BGM();

            else if (KeyMappingManager.InputLeft_Down() || KeyMappingManager.FixedInputLeft_Down_UI() || KeyMappingManager.InputDown_Down() || KeyMappingManager.FixedInputDown_Down_UI())
                ReduceBGMVolume();

            else if (KeyMappingManager.InputRight_Down() || KeyMappingManager.FixedInputRight_Down_UI() || KeyMappingManager.InputUP_Down() || KeyMappingManager.FixedInputUp_Down_UI())
                AddBGMVolume();
        }

        if (b_Actived_Sound)
        {
            if (KeyMappingManager.InputPositive_Down() || KeyMappingManager.InputCancel_Down() || KeyMappingManager.FixedInputEnter_Down_UI() || KeyMappingManager.FixedInputESC_Down_UI())
                SetFalse_Sound();

            else if (KeyMappingManager.InputLeft_Down() || KeyMappingManager.FixedInputLeft_Down_UI() || KeyMappingManager.InputDown_Down() || KeyMappingManager.FixedInputDown_Down_UI())
                ReduceSoundVolume();

            else if (KeyMappingManager.InputRight_Down() || KeyMappingManager.FixedInputRight_Down_UI() || KeyMappingManager.InputUP_Down() || KeyMappingManager.FixedInputUp_Down_UI())
                AddSoundVolume();
        }

        // In the dropdown options only positive or Enter confirms. Down moves to the next index
        // and up moves to the previous one.
        if(!b_blockclose)
        {
            if (b_Actived_Language)
            {
                if (KeyMappingManager.InputPositive_Down() || KeyMappingManager.FixedInputEnter_Down_UI())
                    SetFalse_Language();

                else if (KeyMappingManager.InputDown_Down() || KeyMappingManager.FixedInputDown_Down_UI())
                    AddLangValue();

                else if (KeyMappingManager.InputUP_Down() || KeyMappingManager.FixedInputUp_Down_UI())
                    SubLangValue();
            }

            if (b_Actived_Resolution)
            {
                if (KeyMappingManager.InputPositive_Down() || KeyMappingManager.FixedInputEnter_Down_UI())
                    SetFalse_Resolution();

                else if (KeyMappingManager.InputDown_Down() || KeyMappingManager.FixedInputDown_Down_UI())
                    AddResolValue();

                else if (KeyMappingManager.InputUP_Down() || KeyMappingManager.FixedInputUp_Down_UI())
                    SubResolValue();
            }
        }
        
        // Every direction key simply flips the pair. The new value is applied only when
        // SetFalse_FullScreen runs.
        if (b_Actived_FullScreen)
        {
            if (KeyMappingManager.InputPositive_Down() || KeyMappingManager.InputCancel_Down() || KeyMappingManager.FixedInputEnter_Down_UI() || KeyMappingManager.FixedInputESC_Down_UI())
                SetFalse_FullScreen();

            else if (KeyMappingManager.InputLeft_Down() || KeyMappingManager.FixedInputLeft_Down_UI() || KeyMappingManager.InputDown_Down() || KeyMappingManager.FixedInputDown_Down_UI()
                || KeyMappingManager.InputRight_Down() || KeyMappingManager.FixedInputRight_Down_UI() || KeyMappingManager.InputUP_Down() || KeyMappingManager.FixedInputUp_Down_UI())
                SwitchFullScrValue();
        }

        if (b_Actived_VSync)
        {
            if (KeyMappingManager.InputPositive_Down() || KeyMappingManager.InputCancel_Down() || KeyMappingManager.FixedInputEnter_Down_UI() || KeyMappingManager.FixedInputESC_Down_UI())
                SetFalse_VSync();

            else if (KeyMappingManager.InputLeft_Down() || KeyMappingManager.FixedInputLeft_Down_UI() || KeyMappingManager.InputDown_Down() || KeyMappingManager.FixedInputDown_Down_UI()
                || KeyMappingManager.InputRight_Down() || KeyMappingManager.FixedInputRight_Down_UI() || KeyMappingManager.InputUP_Down() || KeyMappingManager.FixedInputUp_Down_UI())
            {
                // Flip index 0 first, then set index 1 to the opposite of the new value so the
                // pair stays opposite. SetFalse_VSync reads the result.
                VSyncToggle[0].isOn = !VSyncToggle[0].isOn;
                VSyncToggle[1].isOn = !VSyncToggle[0].isOn;
            }
        }
    }

    #region BGM

    #region BGM Slider
    /// <summary>
    /// SetExitFuntions here and RemovePop in SetFalse_BGM form a pair, so the back action leaves
    /// this edit mode once and is then removed.
    /// </summary>
    public void SetActive_BGM()
    {
        b_Actived_BGM = true;
        SettingSelecter.gameObject.SetActive(false);
        BackButtonActionScript.Instance.SetExitFuntions(SetFalse_BGM);
    }

    public void SetFalse_BGM()
    {
        b_Actived_BGM = false;
        SettingSelecter.gameObject.SetActive(true);
        // The volume was already applied on every step; leaving edit mode only persists it.
        SaveAll();
        BackButtonActionScript.Instance.RemovePop(SetFalse_BGM);
    }

    /// <summary>
    /// Clamps at the top: 0.95 + 0.1 = 1.05, which is above 1, so the volume becomes exactly 1.
    /// </summary>
    public void AddBGMVolume()
    {
        if (OptionManager.Instance.bgmSoundScale + f_BGMChangeAmount <= 1f)
            SetBgmVolume(OptionManager.Instance.bgmSoundScale + f_BGMChangeAmount);

        else
            SetBgmVolume(1f);
    }

    /// <summary>
    /// Clamps at the bottom: 0.05 - 0.1 is below 0, so the volume becomes 0.
    /// </summary>
    public void ReduceBGMVolume()
    {
        if (OptionManager.Instance.bgmSoundScale - f_BGMChangeAmount >= 0f)
            SetBgmVolume(OptionManager.Instance.bgmSoundScale - f_BGMChangeAmount);

        else
            SetBgmVolume(0f);
    }
    #endregion

    #endregion

    #region Efx Sound
    public void SetActive_Sound()
    {
        b_Actived_Sound = true;
        SettingSelecter.gameObject.SetActive(false);
        BackButtonActionScript.Instance.SetExitFuntions(SetFalse_Sound);
    }

    public void SetFalse_Sound()
    {
        b_Actived_Sound = false;
        SettingSelecter.gameObject.SetActive(true);

        SaveAll();

        BackButtonActionScript.Instance.RemovePop(SetFalse_Sound);
    }

    /// <summary>
    /// Same clamping as AddBGMVolume, but it uses sfxSoundScale and f_SoundChangeAmount.
    /// </summary>
    public void AddSoundVolume()
    {
        if (OptionManager.Instance.sfxSoundScale + f_SoundChangeAmount <= 1f)
            SetSoundVolume(OptionManager.Instance.sfxSoundScale + f_SoundChangeAmount);

        else
            SetSoundVolume(1f);
    }

    public void ReduceSoundVolume()
    {
        if (OptionManager.Instance.sfxSoundScale - f_SoundChangeAmount >= 0f)
            SetSoundVolume(OptionManager.Instance.sfxSoundScale - f_SoundChangeAmount);

        else
            SetSoundVolume(0f);
    }

    /// <summary>
    /// Stores the value, moves the slider, and gives the same value to the BGM, ambience and
    /// sub-ambience channels. It does no clamping of its own, so callers must pass a value in 0..1.
    /// </summary>
    public void SetBgmVolume(float f_Volume)
    {
        OptionManager.Instance.bgmSoundScale = f_Volume;
        Slider_BGM.value = f_Volume;

        BGM_Manager.Instance.ChangeBGMVolume(f_Volume);
        BGM_Manager.Instance.ChangeAMBVolume(f_Volume);
        BGM_Manager.Instance.ChangeAMBSubVolume(f_Volume);
    }

    /// <summary>
    /// Each change plays the menu highlight one-shot before the FMOD SFX bus gets the new volume.
    /// The caller must keep the value in 0..1, as with SetBgmVolume.
    /// </summary>
    public void SetSoundVolume(float f_Volume)
    {
        OptionManager.Instance.sfxSoundScale = f_Volume;
        Slider_Sound.value = f_Volume;
        PlayAudio();
        RuntimeManager.GetBus(str_soundbus).setVolume(f_Volume);
    }
    #endregion

    #region Language
    /// <summary>
    /// Opens the dropdown and starts the 0.5-second input block.
    /// </summary>
    public void SetActive_Language()
    {
        b_Actived_Language = true;
        SettingSelecter.gameObject.SetActive(false);
        dropdown_Lang.ShowDropDown();
        BackButtonActionScript.Instance.SetExitFuntions(SetFalse_Language);
        blockclose();
    }

    void blockclose()
    {
        b_blockclose = true;
        // Invoke looks the method up by its name string, so renaming unblockclose would stop the
        // unblock without a compile error.
        Invoke("unblockclose", 0.5f);
    }

    void unblockclose()
    {
        b_blockclose = false;
    }

    /// <summary>
    /// Applies the chosen language, closes the dropdown and refreshes the language controllers and
    /// the key hints.
    /// </summary>
    public void SetFalse_Language()
    {
        b_Actived_Language = false;
        SettingSelecter.gameObject.SetActive(true);
        dropdown_Lang.ChangeLang();
        dropdown_Lang.HideDropDown();

        if (ChangeLangauge_MainMenu.Instance != null)
            ChangeLangauge_MainMenu.Instance.ChangeLang();
        if (ChangeLangauge_InGame.Instance != null)
            ChangeLangauge_InGame.Instance.ChangeLang();

        if (menukeyexplain)
            menukeyexplain.SetKey();

        // Save must come first: LoadAll reads the stored options back and overwrites
        // OptionManager, the sliders and the dropdown indices. Through SetAll it then relabels the
        // menu in the new language.
        SaveAll();
        LoadAll();

        BackButtonActionScript.Instance.RemovePop(SetFalse_Language);
    }

    /// <summary>
    /// The upper bound of 1 allows only indices 0 and 1.
    /// </summary>
    public void AddLangValue()
    {
        if (dropdown_Lang.n_CurrentSelected < 1)
            dropdown_Lang.AddCur();
    }

    public void SubLangValue()
    {
        if (dropdown_Lang.n_CurrentSelected > 0)
            dropdown_Lang.MinCur();
    }
    #endregion

    #region Resolution
    /// <summary>
    /// Same sequence as SetActive_Language, but for the resolution dropdown.
    /// </summary>
    public void SetActive_Resolution()
    {
        b_Actived_Resolution = true;
        SettingSelecter.gameObject.SetActive(false);
        dropdown_Resol.ShowDropDown();
        BackButtonActionScript.Instance.SetExitFuntions(SetFalse_Resolution);
        blockclose();
    }

    public void SetFalse_Resolution()
    {
        b_Actived_Resolution = false;
        SettingSelecter.gameObject.SetActive(true);
        // ChangeResol applies the selection before the same save-then-load sequence used for
        // language.
        dropdown_Resol.ChangeResol();
        dropdown_Resol.HideDropDown();

        SaveAll();
        LoadAll();

        BackButtonActionScript.Instance.RemovePop(SetFalse_Resolution);
    }

    public void AddResolValue()
    {
        // Stops at the last index of ScreenResolutionManager.resolutions; with 5 entries the
        // highest index reached is 4.
        if (dropdown_Resol.n_CurrentSelected < ScreenResolutionManager.Instance.resolutions.Length - 1)
            dropdown_Resol.AddCur();
    }

    public void SubResolValue()
    {
        if (dropdown_Resol.n_CurrentSelected > 0)
            dropdown_Resol.MinCur();
    }
    #endregion

    #region FullScreen
    public void SetActive_FullScreen()
    {
        b_Actived_FullScreen = true;
        SettingSelecter.gameObject.SetActive(false);
        BackButtonActionScript.Instance.SetExitFuntions(SetFalse_FullScreen);
    }

    public void SetFalse_FullScreen()
    {
        b_Actived_FullScreen = false;
        SettingSelecter.gameObject.SetActive(true);

        // Index 0 of the pair is read as the full-screen choice.
        SetFullScreen(FullScreenToggle[0].isOn);
        SaveAll();

        BackButtonActionScript.Instance.RemovePop(SetFalse_FullScreen);
    }

    public void SwitchFullScrValue()
    {
        if (FullScreenToggle[0].isOn)
        {
            FullScreenToggle[0].isOn = false;
            FullScreenToggle[1].isOn = true;
        }

        else
        {
            FullScreenToggle[0].isOn = true;
            FullScreenToggle[1].isOn = false;
        }
    }

    /// <summary>
    /// Sets Unity's Screen.fullScreen and the manager flag that SetAll reads on the next enable.
    /// </summary>
    public void SetFullScreen(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen;
        ScreenResolutionManager.Instance.isFullScreen = isFullScreen;
    }
    #endregion


    #region V-Sync
    public void SetActive_VSync()
    {
        b_Actived_VSync = true;
        SettingSelecter.gameObject.SetActive(false);
        BackButtonActionScript.Instance.SetExitFuntions(SetFalse_VSync);
    }

    public void SetFalse_VSync()
    {
        b_Actived_VSync = false;
        SettingSelecter.gameObject.SetActive(true);

        SetVSync(VSyncToggle[0].isOn);
        SaveAll();

        BackButtonActionScript.Instance.RemovePop(SetFalse_VSync);
    }

    /// <summary>
    /// Only stores the flag in ScreenResolutionManager, which SetAll reads back into the toggles.
    /// </summary>
    public void SetVSync(bool isVSync)
    {
        ScreenResolutionManager.Instance.isVSync = isVSync;
    }
    #endregion

    /// <summary>
    /// Sets both volumes to 1 and turns full screen on, then saves; SetSoundVolume also plays the
    /// highlight sound. Language, resolution and V-Sync are left as they are.
    /// </summary>
    public void ResetSetting()
    {
        SetBgmVolume(1f);
        SetSoundVolume(1f);
        SetFullScreen(true);

        SaveAll();
    }

    public void PlayAudio()
    {
        RuntimeManager.PlayOneShot("event:/SFX/UI_MENU/sfx_menu_highlight", gameObject.transform.position);
    }

    public void SaveAll()
    {
        StaticDataManager.Instance.Save_SaveOptionSetting();
    }

    /// <summary>
    /// Reloads the stored options, pushes them into the sliders and the dropdown indices, and then
    /// runs SetAll, which also resets the selector.
    /// </summary>
    public void LoadAll()
    {
        StaticDataManager.Instance.Load_OptionSetting();

        Slider_BGM.value = OptionManager.Instance.bgmSoundScale;
        Slider_Sound.value = OptionManager.Instance.sfxSoundScale;

        dropdown_Lang.n_CurrentSelected = (int)OptionManager.Instance.langType;
        dropdown_Resol.n_CurrentSelected = ScreenResolutionManager.Instance.CurrentResolution;

        SetAll();
    }
}

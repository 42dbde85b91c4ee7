/*
 * Runs a key-rebinding screen in which each KeyMap row shows an action's localized label and its
 * current key, and picking a row starts a capture that waits for the next key press. Capture state
 * is shared by Update and UpdateUIFunc through onKeyMapChange, newKey, delaytimer and keyEvent,
 * which OnGUI refreshes. Whichever path sees an accepted key first writes it through the
 * KeyMappingManager setter at keyMapIndex and redraws the rows. Two arrow selecters alternate, one
 * for the keyboard-setting buttons and one for the key grid. Pressing Return ends a capture
 * without rebinding.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ContollerChangeUI : MonoBehaviour
{
    public GameObject objs;
    const string uiTextPath = "OptionsUI/jsonKeyMapUIText";
    const string uiSettingNamePath = "OptionsUI/jsonSettingName";

    public TextMeshProUGUI titleText;
    public TextMeshProUGUI txt_Reset;
    public TextMeshProUGUI txt_Back;

    public KeyMap[] keyMap;
    public int keyMapIndex;

    public bool onKeyMapChange;
    /// <summary>
    /// Starts as an empty Event so isKey reads false until OnGUI stores the first real event.
    /// </summary>
    Event keyEvent = new Event();

    /// <summary>
    /// KeyCode.None (0) means no key captured yet, and both capture loops only run while it holds
    /// that value.
    /// </summary>
    KeyCode newKey;

    /// <summary>
    /// Key events are ignored until this passes the threshold after a capture begins, so a press
    /// made just before the capture is not taken as the new binding.
    /// </summary>
    public float delaytimer = 0f;

    public UIArrowSelecter selecter_KeyboardSetting;
    public UIArrowSelecter selecter_KeyMap;
    public UI_Ingame optionmenu;
    public UI_MenuKeyExplain menukeyexplain;
    KeyExplainBox[] explainbox;
    
    public void OnEnable()
    {
        InitAll();
    }
    /// <summary>
    /// Puts the screen back to its starting state: the first row is selected, nothing is being
    /// captured, the settings selecter is shown and the grid selecter is hidden.
    /// </summary>
    public void InitAll()
    {
        titleText.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        titleText.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        txt_Reset.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Reset.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        txt_Back.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Back.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        keyMapIndex = 0;
        onKeyMapChange = false;
        
            
        SetUITexts();
        SetKeyMapInfos();

        selecter_KeyboardSetting.InitDefault();
        selecter_KeyboardSetting.gameObject.SetActive(true);
        selecter_KeyMap.InitDefault();
        selecter_KeyMap.gameObject.SetActive(false);
    }
    public void OnDisable()
    {
        // Calls SetItems on every active KeyExplainBox so they are refreshed against the current
        // bindings, then resets this screen so it starts clean the next time it is shown.
        explainbox = FindObjectsOfType(typeof(KeyExplainBox)) as KeyExplainBox[];

        for (int i = 0; i < explainbox.Length; i++)
        {
            explainbox[i].SetItems();
        }

        InitAll();
    }

    public void OnUI()
    {        
        // Unlike InitAll, this leaves fonts and selecter visibility as they are.
        objs.SetActive(true);
        keyMapIndex = 0;
        onKeyMapChange = false;

        SetUITexts();
        SetKeyMapInfos();
    }

    public void Update()
    {

        if (onKeyMapChange && newKey == 0)
        {
            // Grows by a fixed step each frame rather than by elapsed time, so the 0.3 threshold
            // takes about 30 frames at any frame rate.
            delaytimer += 0.01f;
            string[] strs = JsonLoader.GetStrings(1 + keyMap.Length, uiTextPath);
            // While waiting, the row's key text is replaced with the prompt string 23, and this is
            // rewritten every frame.
            keyMap[keyMapIndex].SetKeyCode(strs[keyMapIndex + 1], JsonLoader.GetString(23, uiTextPath));

            if (delaytimer > 0.3f && keyEvent.isKey && keyEvent.keyCode != KeyCode.None)
            {
                newKey = keyEvent.keyCode;

                if(newKey != KeyCode.Return)
                    Singleton<KeyMappingManager>.Instance.setKey[keyMapIndex](newKey);

                SetKeyMapInfos();
                newKey = KeyCode.None;
                onKeyMapChange = false;

                // Only this path shows the grid selecter again and releases the cancel block set
                // in StartAssigment.
                selecter_KeyMap.gameObject.SetActive(true);
                delaytimer = 0f;
                Singleton<BackButtonActionScript>.Instance.UnBlockCancel();
            }
        }
    }

    void SetUITexts()
    {
        titleText.text = JsonLoader.GetString(0, uiTextPath);

        txt_Reset.text = JsonLoader.GetString(11, uiSettingNamePath);
        txt_Back.text = JsonLoader.GetString(12, uiSettingNamePath);
    }

    void SetKeyMapInfos()
    {
        // Entry 0 is the screen title, so row labels start at 1. keyMap needs at least 21 entries,
        // and row i is both displayed here and written through setKey[i].
        string[] strs = JsonLoader.GetStrings(1 + keyMap.Length, uiTextPath);
        keyMap[0].SetKeyCode(strs[1], Singleton<KeyResource>.Instance.GetKeyString(KEY.UP));
        keyMap[1].SetKeyCode(strs[2], Singleton<KeyResource>.Instance.GetKeyString(KEY.DOWN));
        keyMap[2].SetKeyCode(strs[3], Singleton<KeyResource>.Instance.GetKeyString(KEY.LEFT));
        keyMap[3].SetKeyCode(strs[4], Singleton<KeyResource>.Instance.GetKeyString(KEY.RIGHT));
        keyMap[4].SetKeyCode(strs[5], Singleton<KeyResource>.Instance.GetKeyString(KEY.JUMP));
        keyMap[5].SetKeyCode(strs[6], Singleton<KeyResource>.Instance.GetKeyString(KEY.ATTACK));

        keyMap[6].SetKeyCode(strs[7], Singleton<KeyResource>.Instance.GetKeyString(KEY.DASH));
        keyMap[7].SetKeyCode(strs[8], Singleton<KeyResource>.Instance.GetKeyString(KEY.TRANSFORM));
        keyMap[8].SetKeyCode(strs[9], Singleton<KeyResource>.Instance.GetKeyString(KEY.POTION));
        keyMap[9].SetKeyCode(strs[10], Singleton<KeyResource>.Instance.GetKeyString(KEY.SKILL));
        keyMap[10].SetKeyCode(strs[11], Singleton<KeyResource>.Instance.GetKeyString(KEY.MAP));
        keyMap[11].SetKeyCode(strs[12], Singleton<KeyResource>.Instance.GetKeyString(KEY.CANCEL));

        keyMap[12].SetKeyCode(strs[13], Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_L));
        keyMap[13].SetKeyCode(strs[14], Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_R));
        keyMap[14].SetKeyCode(strs[15], Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_1));
        keyMap[15].SetKeyCode(strs[16], Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_2));
        keyMap[16].SetKeyCode(strs[17], Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_3));
        keyMap[17].SetKeyCode(strs[18], Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_4));
        keyMap[18].SetKeyCode(strs[19], Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_5));
        keyMap[19].SetKeyCode(strs[20], Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_6));
        keyMap[20].SetKeyCode(strs[21], Singleton<KeyResource>.Instance.GetKeyString(KEY.WEAPON_7));

         if(menukeyexplain)
            menukeyexplain.SetKey();
    }

    private void OnGUI()
    {
        // Unity may call this several times a frame, so keyEvent holds whichever GUI event came
        // last.
        keyEvent = Event.current;
    }

    public void StartAssigment()
    {

        // Cancel is blocked even when a capture is already running.
        Singleton<BackButtonActionScript>.Instance.BlockCancel();
        if (!onKeyMapChange)
        {
            if(selecter_KeyMap.n_Selected_X > 0)
            {
                // Both branches come to 7*X+Y, so each column holds seven rows. For example, X=1,
                // Y=2 gives 6+3=9, and X=2, Y=0 gives 14.
                keyMapIndex = selecter_KeyMap.n_Selected_X * 6 + (selecter_KeyMap.n_Selected_Y+ selecter_KeyMap.n_Selected_X);
            }
            else
            {
                keyMapIndex = selecter_KeyMap.n_Selected_Y;
            }
            selecter_KeyMap.gameObject.SetActive(false);
            // Clearing newKey and delaytimer re-arms both capture loops for a fresh wait.
            newKey = KeyCode.None;
            onKeyMapChange = true;
            delaytimer = 0;
        }
    }
    public void OffUI()
    {
        objs.SetActive(false);
    }

    public void UpdateUIFunc()
    {
        // Confirm and attack start a capture, and ESC and cancel close the screen, but only while
        // no capture is running.
        if (KeyMappingManager.FixedInputEnter_Down_UI())
        {
            if (onKeyMapChange == false)
                StartAssigment();
        }
        else if (KeyMappingManager.FixedInputESC_Down_UI())
        {
            if (onKeyMapChange == false)
                OffUI();

        }
        else if (KeyMappingManager.InputAttack_Down())
        {
            if (onKeyMapChange == false)
                StartAssigment();
        }
        else if (KeyMappingManager.InputCancel_Down())
        {
            if (onKeyMapChange == false)
                OffUI();
        }

        if (onKeyMapChange && newKey == KeyCode.None)
        {
            // This loop uses real elapsed time and a 0.5 s threshold. Unlike Update, it does not
            // re-show the grid selecter or release the cancel block.
            delaytimer += Time.deltaTime;

            if (delaytimer>0.5f && keyEvent.isKey && keyEvent.keyCode != KeyCode.None)
            {
                newKey = keyEvent.keyCode;

                if (newKey != KeyCode.Return)
                    Singleton<KeyMappingManager>.Instance.setKey[keyMapIndex](newKey);

                SetKeyMapInfos();
                newKey = KeyCode.None;
                onKeyMapChange = false;
                delaytimer = 0;
            }
        }
    }

    public void SetSelecter_KeyboardSetting()
    {
        // Removes itself from the back-button handlers that SetSelecter_KeyMap registered, so one
        // back press leaves the grid only once.
        Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_KeyboardSetting);

        selecter_KeyboardSetting.gameObject.SetActive(true);
        selecter_KeyboardSetting.InitDefault();
        selecter_KeyMap.gameObject.SetActive(false);
    }
    public void SetSelecter_KeyMap()
    {
        // Registers the return to the settings selecter as the back-button action while the grid
        // is active.
        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_KeyboardSetting);
        selecter_KeyboardSetting.gameObject.SetActive(false);
        selecter_KeyMap.gameObject.SetActive(true);
        selecter_KeyMap.InitDefault();
    }

    public void KeyboardSetting()
    {
        optionmenu.OnUI_on2off0();
        return;
    }
     
    public void ResetKeySetting()
    {
        // Rows are redrawn right away so the screen shows the reset bindings.
        Singleton<KeyMappingManager>.Instance.ResetKeyMapping();
        SetKeyMapInfos();
    }
}

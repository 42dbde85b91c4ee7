/*
 * Runs the in-game menu, where obj_UI[0] is the main panel and slots 1 to 5 are sub-panels. Each
 * sub-panel opens through an OnUI_onXoff0 method and closes through the matching OffUI_on0offX.
 * Opening hides the main panel and the arrow selecter, shrinks the key help and registers the
 * close method as the back action; closing reverses each step and removes that method. On enable,
 * InitAll sets fonts and texts and turns the Emotion and passive-skill entries on or off from
 * saved player data. A small delegate state machine, stepped in Update, slides obj left into place
 * or right off screen.
 */
using UnityEngine;
using TMPro;

public class UI_Ingame : MonoBehaviour {
    /// <summary>
    /// Panel moved by the slide states; its local x runs from 0 when shown to 1000 when pushed
    /// aside.
    /// </summary>
    public GameObject obj;
    private const string uiTextPath = "EscUI/jsonESCUIText";
    public UIArrowSelecter selecter;

    public GameObject[] obj_UI;
    public GameObject[] obj_Btn;
    public GameObject[] obj_BtnBack;
    public TextMeshProUGUI[] txtESCMenu;
    /// <summary>
    /// Update calls state every frame, so it needs a target before the first Update; Unity runs
    /// Start before that call.
    /// </summary>
    void Start()
    {
        // init delegate null
        state = NullAction;
    }

    private int n_TmpOn;
    private int n_TmpOff;

    public UI_Plate ui_plate;
    public UI_Inventory ui_inventory;
    public UI_PassiveSkill ui_passive;
    public UI_Setting ui_setting;
    public UI_ETC ui_txtforoption;
    
    /// <summary>
    /// The current per-frame action, always one of NullAction, MoveLeftState or MoveRightState.
    /// </summary>
    private UI_Ingame.State state;
    private bool isOn;

    public void OnMoveLeft()
    {
        // Only swaps the delegate; the slide itself happens over the following Update calls.
        state = MoveLeftState;
    }

    public void OnMoveRight()
    {
        state = MoveRightState;
    }

    public void OnUI_OnlyOption()
    {
        // Works like OnUI_on4off0, but it also calls OnMainMenu and registers OffUI_OnlyOption as
        // the back action.
        obj_UI[4].SetActive(true);
        obj_UI[0].SetActive(false);
        Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Small();
        selecter.gameObject.SetActive(false);
        Singleton<BackButtonActionScript>.Instance.OnMainMenu();
        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(OffUI_OnlyOption);
    }

    public void OffUI_OnlyOption()
    {
        obj_UI[4].SetActive(false);
        obj_UI[0].SetActive(true);
        Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Big();
        selecter.gameObject.SetActive(true);
        selecter.InitDefault();
        Singleton<BackButtonActionScript>.Instance.OffMainMenu();
        Singleton<BackButtonActionScript>.Instance.RemovePop(OffUI_OnlyOption);
        // Also tells the scene's MainMenu that options are closed, so this path expects a MainMenu
        // object to exist.
        FindObjectOfType<MainMenu>().OptionOff();
    }

    public void OnUI_on1off0()
    {
        obj_UI[1].SetActive(true);
        if (ui_plate)
        {
            ui_plate.InitAll();
        }
        obj_UI[0].SetActive(false);
        Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Small();
        selecter.gameObject.SetActive(false);
        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(OffUI_on0off1);
    }

    public void OffUI_on0off1()
    {
        // Removes itself from the back handler, then restores the main panel, the large key help
        // and the selecter. The same pattern is used by the other close methods.
        Singleton<BackButtonActionScript>.Instance.RemovePop(OffUI_on0off1);
        obj_UI[0].SetActive(true);
        Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Big();
        obj_UI[1].SetActive(false);
        selecter.gameObject.SetActive(true);
        selecter.InitDefault();
    }

    public void OnUI_on2off0()
    {
        obj_UI[2].SetActive(true);
        if (ui_inventory)
        { 
            ui_inventory.InitAll();
        }
        obj_UI[0].SetActive(false);
        Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Small();
        selecter.gameObject.SetActive(false);

        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(OffUI_on0off2);
    }

    public void OffUI_on0off2()
    {
        Singleton<BackButtonActionScript>.Instance.RemovePop(OffUI_on0off2);
        obj_UI[0].SetActive(true);
        Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Big();
        // The inventory is re-initialised on close as well as on open.
        if (ui_inventory)
        {
            ui_inventory.InitAll();
        }
        obj_UI[2].SetActive(false);
        selecter.gameObject.SetActive(true);
        selecter.InitDefault();
    }

    public void OnUI_on3off0()
    {
        obj_UI[3].SetActive(true);
        if(ui_passive)
        {
            ui_passive.InitAll();
        }
        obj_UI[0].SetActive(false);
        Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Small();
        selecter.gameObject.SetActive(false);
        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(OffUI_on0off3);
    }

    public void OffUI_on0off3()
    {
        if (ui_passive)
        {
            // When ui_passive exists, closing is refused while the player has unspent points and
            // ability 13 is not enabled. The empty branch leaves the panel open and its back
            // action registered. For example, 2 points with ability 13 off keeps the panel open,
            // while 0 points closes it.
            if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentSpecificPoint > 0 &&
    !Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[13].b_Enabled) { }
            else
            {
                Singleton<BackButtonActionScript>.Instance.RemovePop(OffUI_on0off3);
                obj_UI[0].SetActive(true);
                Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Big();
                if (ui_passive)
                {
                    ui_passive.InitAll();
                }
                obj_UI[3].SetActive(false);
                selecter.gameObject.SetActive(true);
                selecter.InitDefault();
            }
        }
        else
        {
            // Without ui_passive the panel always closes.
            Singleton<BackButtonActionScript>.Instance.RemovePop(OffUI_on0off3);
            obj_UI[0].SetActive(true);
            Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Big();
            obj_UI[3].SetActive(false);
            selecter.gameObject.SetActive(true);
            selecter.InitDefault();
        }

    }

    public void OnUI_on4off0()
    {
        obj_UI[4].SetActive(true);
        obj_UI[0].SetActive(false);
        Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Small();
        selecter.gameObject.SetActive(false);
        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(OffUI_on0off4);
    }

    public void OffUI_on0off4()
    {
        // In the MainMenu scene, OffUI_OnlyOption's teardown is used instead. If no MainMenu
        // object is found, nothing happens.
        if (Application.loadedLevelName == "MainMenu")
        {
            if (FindObjectOfType<MainMenu>())
            {
                OffUI_OnlyOption();
            }
        }
        else
        {
            Singleton<BackButtonActionScript>.Instance.RemovePop(OffUI_on0off4);
            obj_UI[0].SetActive(true);
            Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Big();
            obj_UI[4].SetActive(false);
            selecter.gameObject.SetActive(true);
            selecter.InitDefault();
        }
    }

    public void OnUI_on5off0()
    {
        obj_UI[5].SetActive(true);
        obj_UI[0].SetActive(false);
        Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Small();
        selecter.gameObject.SetActive(false);
        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(OffUI_on0off5);
    }

    public void OffUI_on0off5()
    {
        Singleton<BackButtonActionScript>.Instance.RemovePop(OffUI_on0off5);
        obj_UI[0].SetActive(true);
        Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Big();
        obj_UI[5].SetActive(false);
        selecter.gameObject.SetActive(true);
        selecter.InitDefault();
    }
    
    /// <summary>
    /// Slide speed in local units per second. At 60 fps one frame moves about 42.7 units, so the
    /// 1000-unit slide takes about 24 frames.
    /// </summary>
    private float speed = 2560;
    
    public void SetText()
    {
        for (int i = 0; i < txtESCMenu.Length; i++)
        {
            // Entry i takes string i from the ESC text file, so the array order must match the
            // order in the file.
            txtESCMenu[i].text = JsonLoader.GetString(i, uiTextPath);
        }
        if (ui_txtforoption)
        {
            ui_txtforoption.SetText();
        }
    }

    void OnEnable()
    {
        InitAll();
    }

    void OnDisable()
    {
        // On disable, the option texts are refreshed and the selecter is reset and hidden, so it
        // is not left showing while the menu is off.
        if (ui_txtforoption)
        {
            ui_txtforoption.SetText();
        }
        selecter.InitDefault();
        selecter.gameObject.SetActive(false);
    }

    void InitAll()
    {
        for (int i = 0; i < txtESCMenu.Length; i++)
        {
            txtESCMenu[i].font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
            txtESCMenu[i].color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
        }
        // The selecter is reset and shown before the checks below rewrite its b_Actived flags.
        selecter.InitDefault();
        selecter.gameObject.SetActive(true);
        SetText();
        
        if (ui_plate)
        {
            // Owning the Emotion item enables selecter entry 5 and shows the button pair
            // obj_Btn[0] and obj_BtnBack[0]. Without the item, the entry is marked inactive and
            // both objects are hidden.
            if (Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[(int)ItemName.Emotion].b_ItemEnabled)
            {
                selecter.b_Actived[5] = true;
                selecter.SelObj_Vertical[5].b_Actived[0] = true;
                // Render On
                obj_Btn[0].gameObject.SetActive(true);
                obj_BtnBack[0].gameObject.SetActive(true);
            }
            else
            {
                selecter.b_Actived[5] = false;
                selecter.SelObj_Vertical[5].b_Actived[0] = false;
                // Render Off
                obj_Btn[0].gameObject.SetActive(false);
                obj_BtnBack[0].gameObject.SetActive(false);
            }
        }

        if (ui_passive)
        {
            bool b_isSkillLearned = false;
            // Scans the first 24 specific skills and stops at the first learned one.
            for (int i = 0; i < 24; i++)
            {
                if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[i].b_Enabled)
                {
                    b_isSkillLearned = true;
                    break;
                }
            }
            // The passive entry (selecter 3, obj_Btn[2]) is shown if the player has points to
            // spend or has learned at least one skill. For example, 0 points and no learned skill
            // hides it.
            if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentSpecificPoint > 0 || b_isSkillLearned)
            {
                selecter.b_Actived[3] = true;
                selecter.SelObj_Vertical[3].b_Actived[0] = true;
                // Render On
                obj_Btn[2].gameObject.SetActive(true);
                obj_BtnBack[2].gameObject.SetActive(true);
            }
            else
            {
                selecter.b_Actived[3] = false;
                selecter.SelObj_Vertical[3].b_Actived[0] = false;
                // Render off
                obj_Btn[2].gameObject.SetActive(false);
                obj_BtnBack[2].gameObject.SetActive(false);
            }
        }
    }

    private void NullAction()
    {

    }

    private void MoveLeftState()
    {
        // Moves left each frame; once x reaches 0 or below, the panel snaps to zero, with y and z
        // reset too, and the state goes idle.
        obj.transform.localPosition += Vector3.left * Time.deltaTime * speed;
        if (obj.transform.localPosition.x <= 0)
        {
            obj.transform.localPosition = Vector3.zero;
            state = NullAction;
        }
    }

    private void MoveRightState()
    {
        // Moves right until x reaches 1000 or more, then snaps to x = 1000 with y and z at zero,
        // goes idle and deactivates obj.
        obj.transform.localPosition += Vector3.right * Time.deltaTime * speed;
        if (obj.transform.localPosition.x >= 1000)
        {
            obj.transform.localPosition = Vector3.right * 1000;
            state = NullAction;
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Signature shared by the three state methods.
    /// </summary>
    private delegate void State();

    // Update is called once per frame
    void Update ()
    {
        // Runs the current state once per frame; NullAction is the idle state.
        state();
	}
}

/*
 * Runs a passive-skill screen with three tabs (offence, defence, explorer), each a grid of
 * PassiveItems three columns wide and four rows deep, where the player spends stored skill points
 * to learn skills. InitAll loads owned flags from StaticDataManager's player data. SetName then
 * rebuilds every slot's texts, icon and lock state from those flags, the ability flags and the
 * root-skill prerequisites, and SetExplain mirrors the cursor's slot in the description panel.
 * n_CurrentSelected records which tab is open, so GetSkill and SetSelectAction know which array
 * and selecter to read. GetSkill checks points, ownership and prerequisites and opens a confirm
 * prompt, and SetSelectAction grants the skill through PlayerBase and returns to the top level.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using FMODUnity;

public class UI_PassiveSkill : MonoBehaviour
{
    /// <summary>
    /// Resource path for the screen's fixed labels. InitAll and InitExperience read it with
    /// PassiveSkillUI_JSON_TEXT values shifted down by one.
    /// </summary>
    private const string uiTextPath = "PassiveUIString/jsonPassiveUIText";
    /// <summary>
    /// SetPassiveItem reads the name, explain, flavor and prior resources with the same index. A
    /// skill's four entries must therefore sit at matching positions across all four resources.
    /// </summary>
    private const string uiPassiveNamePath = "PassiveUIString/jsonPassiveName";
    private const string uiPassiveExplainPath = "PassiveUIString/jsonPassiveExplainText";
    private const string uiPassiveFlavorPath = "PassiveUIString/jsonPassiveFlavorText";
    /// <summary>
    /// FMOD event path that SetSelectAction plays after each grant attempt.
    /// </summary>
    private const string sfx_GetSkill = "event:/SFX/UI_MENU/sfx_item_get";
    private const string uiPassivePriorPath = "PassiveUIString/jsonPassivePriorText";
    private const string uiBackPath = "ETC/jsonGoBack";
    private const string str_Blank = "";

    /// <summary>
    /// Each tab array is read as a row-major grid three columns wide, with slot = X + 3 * Y, and
    /// SetName touches indices 0 to 11, so each array needs at least twelve entries. Example: a
    /// cursor at X = 2, Y = 1 selects slot 5.
    /// </summary>
    public PassiveItems[] Item_Offence;
    public PassiveItems[] Item_Defence;
    public PassiveItems[] Item_Explorer;

    /// <summary>
    /// Which tab is open: -1 for the top-level list, 0 for offence, 1 for defence, 2 for explorer.
    /// Only InitAll and the SetSelecter_* methods write it. AllConditionSatisfied leaves it
    /// unchanged, so SetSelectAction still knows the tab while the confirm prompt is open.
    /// </summary>
    private int n_CurrentSelected = -1;

    /// <summary>
    /// selecter_Passive picks a tab, the three tab selecters move over the skill grids, and
    /// selecter_GetSkill drives the confirm prompt. Each SetSelecter_* method and
    /// AllConditionSatisfied leave exactly one of these five active.
    /// </summary>
    public UIArrowSelecter selecter_Passive;
    public UIArrowSelecter selecter_Offence;
    public UIArrowSelecter selecter_Defence;
    public UIArrowSelecter selecter_Explorer;
    public UIArrowSelecter selecter_GetSkill;

    /// <summary>
    /// Root of the confirm prompt. AllConditionSatisfied shows it and every SetSelecter_* method
    /// hides it.
    /// </summary>
    public GameObject go_GetSkill;
    public Vector3 v_GetSkillOffset;
    public TextMeshProUGUI txt_Get;
    public TextMeshProUGUI txt_Cancel;
    /// <summary>
    /// Both masks are switched on while the confirm prompt is open and off whenever a tab or the
    /// top level is shown.
    /// </summary>
    public InvertMaskUIController passiveIconInvert;
    public InvertMaskUIController passiveExplainInvert;

    /// <summary>
    /// Icon for slots locked by a missing ability, by the defence slot 1 gate, or by unmet root
    /// skills.
    /// </summary>
    public Sprite spr_Locked;

    /// <summary>
    /// Labels for the top-level entries and the back option; InitAll gives each one its font,
    /// colour and text.
    /// </summary>
    [Header("항목 이름")]
    public TextMeshProUGUI txt_PassiveTitle;
    public TextMeshProUGUI txt_OffenceTitle;
    public TextMeshProUGUI txt_DeffenceTitle;
    public TextMeshProUGUI txt_ExplorerTitle;
    public TextMeshProUGUI txt_Back;

    [Header("설명")]
    public Image img_Explain;
    public TextMeshProUGUI txt_ExplainName;
    public TextMeshProUGUI txt_Explain;
    public TextMeshProUGUI txt_Flavor;
    /// <summary>
    /// Indexed by the same grid slot as the item arrays, so each array needs at least twelve
    /// sprites. SetExplain uses the Positive set for owned skills and the Negative set for skills
    /// not yet learned.
    /// </summary>
    public Sprite[] spr_ExplainOffence_Positive;
    public Sprite[] spr_ExplainOffence_Negative;
    public Sprite[] spr_ExplainDefence_Positive;
    public Sprite[] spr_ExplainDefence_Negative;
    public Sprite[] spr_ExplainExplorer_Positive;
    public Sprite[] spr_ExplainExplorer_Negative;
    /// <summary>
    /// Text tints for owned skills and for unowned ones. The cost line of an unowned skill takes
    /// the positive tint when the player can afford it.
    /// </summary>
    public Color color_Explain_Positive;
    public Color color_Explain_Negative;
    /// <summary>
    /// Panel image for any locked slot, and, with a clear tint, for the reset panel in InitExplain.
    /// </summary>
    public Sprite spr_Explain_Default;
    public TextMeshProUGUI txt_ExplainNeedPoint;
    public string[] str_ExplainNeedPoint_Need;
    public TextMeshProUGUI txt_ExplainNeedPointAmount;

    /// <summary>
    /// Point label and balance; InitExperience sets the label and InitExplain writes the balance.
    /// </summary>
    [Header("경험치")]
    public TextMeshProUGUI txt_PointName;
    public string[] str_PointName;
    public TextMeshProUGUI txt_PointAmount;


    /// <summary>
    /// Serializable so the per-slot data can be set in the inspector. Because this is a struct,
    /// every write here goes through an array index such as passive[i].b_Enabled, which changes the
    /// stored element. Copying an element into a local and editing the copy would leave the array
    /// unchanged.
    /// </summary>
    [System.Serializable]
    public struct PassiveItems
    {
        public GameObject obj;
        public Image img_Icon;
        public Sprite spr_Positive;
        public Sprite spr_Negative;
        public Sprite spr_Null;
        public UI_BtnImageChanger imgchanger;
        public string str_Name;
        public string str_Explain;
        public string str_Flavor;
        public string str_Prior;

        /// <summary>
        /// Grid slot numbers within the same tab array, not save indices. CheckSkillTree requires
        /// every listed slot to have b_Enabled set, and an empty array means the slot has no
        /// prerequisite.
        /// </summary>
        public int[] n_RootSkill;       // 해금되어있어야 하는 다른 스킬 번호
        /// <summary>
        /// Derived and never loaded from save data. CheckSkillTree, CheckCondition and the gate
        /// logic in SetName recompute it, and SetExplain shows anything beyond placeholder text
        /// only when it is true.
        /// </summary>
        public bool b_RootComplete;

        /// <summary>
        /// SetName sets this for ability-gated slots whose ability flag is off. While it is true,
        /// CheckCondition never opens the prompt and SetExplain shows str_Prior instead of the
        /// skill text.
        /// </summary>
        public bool b_AblRequired;      // 필요한 어빌리티가 있는지

        /// <summary>
        /// Cost in skill points, compared to n_CurrentSpecificPoint with &gt;=, so an exact balance
        /// is enough to buy the skill.
        /// </summary>
        public int n_NeedPoint;
        /// <summary>
        /// The Init* methods copy this from b_SpecificEnabled, and SetSelectAction sets it after a
        /// grant. It selects the positive or negative icon and the panel styling.
        /// </summary>
        public bool b_Enabled;          // 활성화되었는지 (현재 보유중인지)
        /// <summary>
        /// Marks a slot with no skill. SetPassiveItem gives it the null sprite and null texts and
        /// skips the prerequisite check.
        /// </summary>
        public bool b_isNull;
    }
    /// <summary>
    /// Rebuilds the whole screen. Fonts and labels come first, then Init_PassiveImg clears every
    /// icon, the Init* methods load owned flags, and only then does SetName derive locks and
    /// sprites, because it reads b_Enabled (including Item_Defence[1]) to decide them. Calling the
    /// three tab switchers and then SetSelecter_Passive leaves only the top level active, with
    /// every other selecter re-initialised.
    /// </summary>
    public void InitAll()
    {
        // Every label gets the bold font for the language in OptionManager. Only the passive title
        // is white; the rest are black.
        txt_PassiveTitle.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_PassiveTitle.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        txt_OffenceTitle.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_OffenceTitle.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        txt_DeffenceTitle.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_DeffenceTitle.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        txt_ExplorerTitle.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_ExplorerTitle.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        txt_Get.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Get.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        txt_Cancel.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Cancel.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        txt_Back.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Back.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        // The enum values are shifted down by one before they are used as resource indices. The
        // back label reads its own resource with the same shift.
        txt_PassiveTitle.text = JsonLoader.GetString((int)PassiveSkillUI_JSON_TEXT.Title_Passive - 1, uiTextPath);
        txt_OffenceTitle.text = JsonLoader.GetString((int)PassiveSkillUI_JSON_TEXT.Title_Offence - 1, uiTextPath);
        txt_DeffenceTitle.text = JsonLoader.GetString((int)PassiveSkillUI_JSON_TEXT.Title_Defence - 1, uiTextPath);
        txt_ExplorerTitle.text = JsonLoader.GetString((int)PassiveSkillUI_JSON_TEXT.Title_Explorer - 1, uiTextPath);
        txt_Get.text = JsonLoader.GetString((int)PassiveSkillUI_JSON_TEXT.Title_Get - 1, uiTextPath);
        txt_Cancel.text = JsonLoader.GetString((int)PassiveSkillUI_JSON_TEXT.Title_Cancel - 1, uiTextPath);
        txt_Back.text = JsonLoader.GetString((int)EtcUI_JSON_TEXT.GoBack - 1, uiBackPath);

        // Every selecter runs InitDefault before the grids are configured, and only the top-level
        // one then gets CheckSelected.
        selecter_Passive.InitDefault();
        selecter_Offence.InitDefault();
        selecter_Defence.InitDefault();
        selecter_Explorer.InitDefault();
        selecter_GetSkill.InitDefault();

        selecter_Passive.CheckSelected();


        // Icons start cleared and transparent, so slots that SetName never colours stay invisible.
        Init_PassiveImg();

        // Owned flags must be loaded before SetName, which bases gates, sprites and prerequisite
        // results on them.
        InitOffence();
        InitDefence();
        InitExplorer();
        InitExplain();
        InitExperience();

        // Each switcher registers SetSelecter_Passive as the back action and sets the tab index.
        // Ending with SetSelecter_Passive leaves only the top-level selecter visible and the index
        // at -1.
        SetSelecter_Offence();
        SetSelecter_Defence();
        SetSelecter_Explorer();
        SetSelecter_Passive();

        // No tab or confirm selecter is active at this point, so SetExplain falls through to
        // InitExplain and shows an empty panel with the current point balance.
        SetName();
        SetExplain();

        // Set to -1 explicitly so the screen always opens at the top level.
        n_CurrentSelected = -1;
    }

    /// <summary>
    /// Handles a confirm request on the open tab. On success, CheckCondition opens the prompt; on
    /// failure nothing changes on screen. Offence and explorer purchases also require
    /// Item_Defence[1] to be owned, the same slot SetName uses to unlock offence and explorer slots
    /// 0 and 2.
    /// </summary>
    public void GetSkill()
    {
        switch (n_CurrentSelected)
        {
            // 아무 캔버스도 실행되지 않음
            case -1:


                break;

            // 공세 스킬 캔버스가 실행되어 있음
            case 0:                            

                // Offence grants are refused entirely until defence slot 1 is owned.
                if (Item_Defence[1].b_Enabled)
                    CheckCondition(Item_Offence, selecter_Offence);

                break;

            // 방어 스킬 캔버스가 실행되어 있음
            case 1:

                // Defence has no gate, so its slot 1, which gates the other two tabs, can always
                // be bought first.
                CheckCondition(Item_Defence, selecter_Defence);
                


                break;

            // 탐험 스킬 캔버스가 실행되어 있음
            case 2:

                // Same defence slot 1 gate as the offence tab.
                if(Item_Defence[1].b_Enabled)
                    CheckCondition(Item_Explorer, selecter_Explorer);






                break;
        }           
    }

    /// <summary>
    /// Runs the purchase checks for the cursor's slot and opens the confirm prompt when they pass.
    /// The checks run in order: enough points, not yet learned in the save data, prerequisites,
    /// then the ability requirement, and any failure stops without on-screen feedback. Example: 2
    /// points against an n_NeedPoint of 3 does nothing, while 5 points moves on to the next check.
    /// </summary>
    private void CheckCondition(PassiveItems[] passive, UIArrowSelecter selecter)
    {
        //  스킬 포인트가 필요 스킬 포인트보다 많은 경우
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentSpecificPoint >= passive[selecter.n_Selected_X + 3 * selecter.n_Selected_Y].n_NeedPoint)
        {
            //  아직 스킬을 배우지 않은 경우
            if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[selecter.SelObj_Vertical[selecter.n_Selected_Y].n_ContainItem[selecter.n_Selected_X]].b_Enabled == false)
            {
                // The learned check above reads the global b_SpecificEnabled entry named by the
                // selecter cell's n_ContainItem, not this slot's b_Enabled. This counter tallies
                // root skills that are still missing.
                int n_TrueRootCount = 0;                        //  선행스킬 조건 만족

                // For slots with prerequisites, count the listed root slots whose b_Enabled is
                // false. Example: roots {3, 5} with slot 3 owned and slot 5 not give a count of 1.
                if (passive[selecter.n_Selected_Y * 3 + selecter.n_Selected_X].n_RootSkill.Length > 0)  //  선행조건이 필요한 스킬일 경우
                {
                    for (int i = 0; i < passive[selecter.n_Selected_Y * 3 + selecter.n_Selected_X].n_RootSkill.Length; i++)
                    {
                        // Root entries index this same tab array, so each must be a valid grid
                        // slot below the array's length.
                        if (passive[passive[selecter.n_Selected_Y * 3 + selecter.n_Selected_X].n_RootSkill[i]].b_Enabled == false)
                            n_TrueRootCount++;

                        else
                        {
                        }
                    }

                    // A slot that still needs an ability never opens the prompt, whatever the
                    // state of its roots.
                    if (passive[selecter.n_Selected_Y * 3 + selecter.n_Selected_X].b_AblRequired == false)
                    {
                        if (n_TrueRootCount > passive[selecter.n_Selected_Y * 3 + selecter.n_Selected_X].n_RootSkill.Length)
                        {
                            passive[selecter.n_Selected_Y * 3 + selecter.n_Selected_X].b_RootComplete = true;

                            AllConditionSatisfied();
                        }
                        else
                        {
                            for (int i = 0; i < passive[selecter.n_Selected_Y * 3 + selecter.n_Selected_X].n_RootSkill.Length; i++)
                                passive[selecter.n_Selected_Y * 3 + selecter.n_Selected_X].b_RootComplete = false;

                            // Zero missing roots marks the slot complete and opens the prompt. Any
                            // missing root only logs a message and leaves b_RootComplete false, so
                            // SetExplain later shows placeholder text. Example: roots {3, 5} with
                            // both owned give 0, and the prompt opens.
                            if (n_TrueRootCount == 0)
                            {
                                passive[selecter.n_Selected_Y * 3 + selecter.n_Selected_X].b_RootComplete = true;
                                AllConditionSatisfied();
                            }
                            else Debug.Log("선행스킬 조건 미달성");
                        }
                    }
                }
                else if (passive[selecter.n_Selected_Y * 3 + selecter.n_Selected_X].b_AblRequired == false)
                {
                    // With no prerequisites, the ability check just above is the only remaining
                    // condition, so the slot is marked complete and the prompt opens.
                    passive[selecter.n_Selected_Y * 3 + selecter.n_Selected_X].b_RootComplete = true;
                    AllConditionSatisfied();
                }
            }
        }
    }

    /// <summary>
    /// Prerequisite test used by SetPassiveItem while building the grid. It counts root slots in
    /// the same array whose b_Enabled is false, records the verdict in b_RootComplete as a side
    /// effect, and returns true when none is missing. Example: roots {0, 2} with slot 0 owned and
    /// slot 2 not give a count of 1, b_RootComplete false and a false return. It does not look at
    /// points, ownership or b_AblRequired.
    /// </summary>
    private bool CheckSkillTree(PassiveItems[] passive, int n_PassiveNo)
    {
        int n_TrueRootCount = 0;                        //  선행스킬 조건 만족

        if (passive[n_PassiveNo].n_RootSkill.Length > 0)  //  선행조건이 필요한 스킬일 경우
        {
            for (int i = 0; i < passive[n_PassiveNo].n_RootSkill.Length; i++)
            {
                if (passive[passive[n_PassiveNo].n_RootSkill[i]].b_Enabled == false)
                    n_TrueRootCount++;

                else
                {
                }
            }

            if (n_TrueRootCount > passive[n_PassiveNo].n_RootSkill.Length)
            {
                passive[n_PassiveNo].b_RootComplete = true;

                return true;
            }
            else
            {
                for (int i = 0; i < passive[n_PassiveNo].n_RootSkill.Length; i++)
                    passive[n_PassiveNo].b_RootComplete = false;

                // No missing roots: the slot passes and is marked complete.
                if (n_TrueRootCount == 0)
                {
                    passive[n_PassiveNo].b_RootComplete = true;

                    return true;
                }

                return false;
            }
        }
        else
        {
            // An empty root list always passes.
            passive[n_PassiveNo].b_RootComplete = true;
            return true;
        }     
    }

    /// <summary>
    /// Switches from a tab to the confirm prompt. Both masks go on, the prompt is shown, every
    /// navigation selecter is hidden, and the confirm selecter is initialised and shown. The tab
    /// selecter is only deactivated, not re-initialised, and SetSelectAction reads its X and Y
    /// afterwards to know what to grant. Any SetSelecter_* call closes the prompt again.
    /// </summary>
    private void AllConditionSatisfied()
    {
        passiveExplainInvert.OnInvertMask();
        passiveIconInvert.OnInvertMask();

        go_GetSkill.SetActive(true);

        selecter_Passive.gameObject.SetActive(false);
        selecter_Offence.gameObject.SetActive(false);
        selecter_Defence.gameObject.SetActive(false);
        selecter_Explorer.gameObject.SetActive(false);

        selecter_GetSkill.InitDefault();
        selecter_GetSkill.gameObject.SetActive(true);
    }

    /// <summary>
    /// Grants the skill under the tab cursor, choosing the tab from n_CurrentSelected. It repeats
    /// none of CheckCondition's point, ownership or prerequisite checks. Its only guard is that the
    /// selected cell's n_ContainItem is not -1.
    /// </summary>
    public void SetSelectAction()
    {
        switch(n_CurrentSelected)
        {
            // 아무 캔버스도 실행되지 않음
            case -1:
                break;

            // 공세 스킬 캔버스가 실행되어 있음
            case 0:

                // n_ContainItem maps the grid cell to its save index, and -1 marks a cell with no
                // skill, in which case nothing is granted. Otherwise the save index and the cost
                // go to PlayerBase's status, and the local b_Enabled is set so the grid shows the
                // purchase without reloading save data.
                if (selecter_Offence.SelObj_Vertical[selecter_Offence.n_Selected_Y].n_ContainItem[selecter_Offence.n_Selected_X] != -1)
                {
                    Singleton<PlayerBase>.Instance._Status.PassiveSKillUI_GetSpecific(
                        selecter_Offence.SelObj_Vertical[selecter_Offence.n_Selected_Y].n_ContainItem[selecter_Offence.n_Selected_X],
                        Item_Offence[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y].n_NeedPoint);
                    Item_Offence[selecter_Offence.n_Selected_Y * 3 + selecter_Offence.n_Selected_X].b_Enabled = true;

                    // Returning to the top level closes the prompt, re-initialises every tab
                    // selecter and rebuilds the grid through SetName.
                    SetSelecter_Passive();
                }

                break;

            // 방어 스킬 캔버스가 실행되어 있음
            case 1:

                // Same grant path as offence, using the defence selecter and array.
                if (selecter_Defence.SelObj_Vertical[selecter_Defence.n_Selected_Y].n_ContainItem[selecter_Defence.n_Selected_X] != -1)
                {
                    Singleton<PlayerBase>.Instance._Status.PassiveSKillUI_GetSpecific(
                        selecter_Defence.SelObj_Vertical[selecter_Defence.n_Selected_Y].n_ContainItem[selecter_Defence.n_Selected_X],
                        Item_Defence[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y].n_NeedPoint);
                    Item_Defence[selecter_Defence.n_Selected_Y * 3 + selecter_Defence.n_Selected_X].b_Enabled = true;

                    SetSelecter_Passive();
                }

                break;

            // 탐험 스킬 캔버스가 실행되어 있음
            case 2:

                // Same grant path as offence, using the explorer selecter and array.
                if (selecter_Explorer.SelObj_Vertical[selecter_Explorer.n_Selected_Y].n_ContainItem[selecter_Explorer.n_Selected_X] != -1)
                {
                    Singleton<PlayerBase>.Instance._Status.PassiveSKillUI_GetSpecific(
                       selecter_Explorer.SelObj_Vertical[selecter_Explorer.n_Selected_Y].n_ContainItem[selecter_Explorer.n_Selected_X],
                       Item_Explorer[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y].n_NeedPoint);
                    Item_Explorer[selecter_Explorer.n_Selected_Y * 3 + selecter_Explorer.n_Selected_X].b_Enabled = true;

                    SetSelecter_Passive();
                }

                break;
        }

        // Runs after every case, including -1 and a cell with no skill, so the sound plays even
        // when nothing was granted.
        PlayAudio(sfx_GetSkill);

        // After a grant, SetSelecter_Passive has already run SetName, so the grid is rebuilt a
        // second time from the same data.
        SetName();
    }

    /// <summary>
    /// Returns to the top-level tab list. It removes itself from BackButtonActionScript, shows
    /// selecter_Passive, re-initialises and hides every other selecter, and closes the prompt and
    /// its masks. It then rebuilds the grid and sets n_CurrentSelected to -1. The tab switchers
    /// register this method as their back action.
    /// </summary>
    public void SetSelecter_Passive()
    {
        Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Passive);

        selecter_Passive.gameObject.SetActive(true);

        selecter_Offence.InitDefault();
        selecter_Offence.gameObject.SetActive(false);

        selecter_Defence.InitDefault();
        selecter_Defence.gameObject.SetActive(false);

        selecter_Explorer.InitDefault();
        selecter_Explorer.gameObject.SetActive(false);

        selecter_GetSkill.InitDefault();
        selecter_GetSkill.gameObject.SetActive(false);

        go_GetSkill.SetActive(false);

        passiveExplainInvert.OffInvertMask();
        passiveIconInvert.OffInvertMask();

        SetName();

        n_CurrentSelected = -1;
    }

    /// <summary>
    /// Opens the offence tab. The teardown matches the other switchers, with selecter_Offence shown
    /// and SetSelecter_Passive registered as the back action so that going back returns to the top
    /// level. It does not call SetName, so the grid keeps its last contents.
    /// </summary>
    public void SetSelecter_Offence()
    {
        Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Offence);

        selecter_Passive.gameObject.SetActive(false);

        selecter_Offence.InitDefault();
        selecter_Offence.gameObject.SetActive(true);

        selecter_Defence.InitDefault();
        selecter_Defence.gameObject.SetActive(false);

        selecter_Explorer.InitDefault();
        selecter_Explorer.gameObject.SetActive(false);

        selecter_GetSkill.InitDefault();
        selecter_GetSkill.gameObject.SetActive(false);

        go_GetSkill.SetActive(false);

        passiveExplainInvert.OffInvertMask();
        passiveIconInvert.OffInvertMask();

        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Passive);

        n_CurrentSelected = 0;
    }

    /// <summary>
    /// Opens the defence tab with the same teardown and back registration, setting the tab index to
    /// 1.
    /// </summary>
    public void SetSelecter_Defence()
    {
        Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Defence);

        selecter_Passive.gameObject.SetActive(false);

        selecter_Offence.InitDefault();
        selecter_Offence.gameObject.SetActive(false);

        selecter_Defence.InitDefault();
        selecter_Defence.gameObject.SetActive(true);

        selecter_Explorer.InitDefault();
        selecter_Explorer.gameObject.SetActive(false);

        selecter_GetSkill.InitDefault();
        selecter_GetSkill.gameObject.SetActive(false);

        go_GetSkill.SetActive(false);

        passiveExplainInvert.OffInvertMask();
        passiveIconInvert.OffInvertMask();

        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Passive);

        n_CurrentSelected = 1;
    }

    /// <summary>
    /// Opens the explorer tab with the same teardown and back registration, setting the tab index
    /// to 2.
    /// </summary>
    public void SetSelecter_Explorer()
    {
        Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Explorer);

        selecter_Passive.gameObject.SetActive(false);

        selecter_Offence.InitDefault();
        selecter_Offence.gameObject.SetActive(false);

        selecter_Defence.InitDefault();
        selecter_Defence.gameObject.SetActive(false);

        selecter_Explorer.InitDefault();
        selecter_Explorer.gameObject.SetActive(true);

        selecter_GetSkill.InitDefault();
        selecter_GetSkill.gameObject.SetActive(false);

        go_GetSkill.SetActive(false);

        passiveExplainInvert.OffInvertMask();
        passiveIconInvert.OffInvertMask();

        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Passive);

        n_CurrentSelected = 2;
    }

    /// <summary>
    /// Sets each slot to its null sprite with a transparent tint. SetPassiveItem and the lock
    /// branches in SetName later turn used slots white, while b_isNull slots that no gate touches
    /// keep the clear tint.
    /// </summary>
    private void Init_PassiveImg()
    {
        for (int i = 0; i < Item_Offence.Length; i++)
        {
            Item_Offence[i].img_Icon.sprite = Item_Offence[i].spr_Null;
            Item_Offence[i].img_Icon.color = Color.clear;
        }

        for (int i = 0; i < Item_Defence.Length; i++)
        {
            Item_Defence[i].img_Icon.sprite = Item_Defence[i].spr_Null;
            Item_Defence[i].img_Icon.color = Color.clear;
        }

        for (int i = 0; i < Item_Explorer.Length; i++)
        {
            Item_Explorer[i].img_Icon.sprite = Item_Explorer[i].spr_Null;
            Item_Explorer[i].img_Icon.color = Color.clear;
        }
    }

    /// <summary>
    /// Rebuilds texts, icons and lock state for all 36 slots. Every text field is first reset to
    /// the Mary entry, then each used slot is filled by SetPassiveItem or forced into a locked
    /// state by a gate. Item_Defence[1] gates offence and explorer slots 0 and 2, PlayerBase's
    /// b_AideOn gates defence slot 1, and b_AbilityEnabled entries 7, 9, 11 and 18 gate the
    /// remaining ability slots. A locked gated slot gets spr_Locked, a white tint, b_AblRequired
    /// true and its prior text.
    /// </summary>
    private void SetName()
    {
        // The count is fixed at twelve rather than taken from Length, so each item array must hold
        // at least twelve slots.
        for (int i = 0; i < 12; i++)
        {
            //          초기화
            Item_Offence[i].str_Name = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath);
            Item_Defence[i].str_Name = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath);
            Item_Explorer[i].str_Name = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath);

            // The description placeholder is read from the name resource, not the explain
            // resource.
            Item_Offence[i].str_Explain = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath);
            Item_Defence[i].str_Explain = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath);
            Item_Explorer[i].str_Explain = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath);

            Item_Offence[i].str_Flavor = JsonLoader.GetString((int)Passive_UIPassiveFlavorText_JSON.Mary, uiPassiveFlavorPath);
            Item_Defence[i].str_Flavor = JsonLoader.GetString((int)Passive_UIPassiveFlavorText_JSON.Mary, uiPassiveFlavorPath);
            Item_Explorer[i].str_Flavor = JsonLoader.GetString((int)Passive_UIPassiveFlavorText_JSON.Mary, uiPassiveFlavorPath);

            Item_Offence[i].str_Prior = JsonLoader.GetString((int)Passive_UIPassivePriorText_JSON.Mary, uiPassivePriorPath);
            Item_Defence[i].str_Prior = JsonLoader.GetString((int)Passive_UIPassivePriorText_JSON.Mary, uiPassivePriorPath);
            Item_Explorer[i].str_Prior = JsonLoader.GetString((int)Passive_UIPassivePriorText_JSON.Mary, uiPassivePriorPath);
        }


        // When defence slot 1 is owned, slots 0 and 2 are marked root-complete and unlocked after
        // SetPassiveItem, overriding whatever its prerequisite check found. When it is not owned,
        // they get the lock sprite and b_RootComplete false, so SetExplain shows placeholder text.
        if (Item_Defence[1].b_Enabled == true)
        {
            SetPassiveItem(Item_Offence, 0, (int)Passive_UIPassiveNameText_JSON.Jolt);         //  질주
            SetPassiveItem(Item_Offence, 1, (int)Passive_UIPassiveNameText_JSON.Mary);         //  Blank
            SetPassiveItem(Item_Offence, 2, (int)Passive_UIPassiveNameText_JSON.Shadow);       //  커맨드 어드벤티지

            Item_Offence[0].b_RootComplete = true;
            Item_Offence[2].b_RootComplete = true;

            Item_Offence[0].imgchanger.b_isLocked = false;
            Item_Offence[2].imgchanger.b_isLocked = false;
        }
        else
        {
            Item_Offence[0].img_Icon.color = Color.white;
            Item_Offence[2].img_Icon.color = Color.white;

            Item_Offence[0].img_Icon.sprite = spr_Locked;
            Item_Offence[2].img_Icon.sprite = spr_Locked;

            Item_Offence[0].imgchanger.b_isLocked = true;
            Item_Offence[2].imgchanger.b_isLocked = true;

            Item_Offence[0].b_RootComplete = false;
            Item_Offence[2].b_RootComplete = false;
        }


        SetPassiveItem(Item_Offence, 3, (int)Passive_UIPassiveNameText_JSON.Action);       //  무의식적 행동
        SetPassiveItem(Item_Offence, 4, (int)Passive_UIPassiveNameText_JSON.Push);         //  반격 개시
        SetPassiveItem(Item_Offence, 5, (int)Passive_UIPassiveNameText_JSON.Crash);        //  리미트 브레이커
        SetPassiveItem(Item_Offence, 6, (int)Passive_UIPassiveNameText_JSON.Mary);         //  Blank

        // Ability 7 gates offence slot 7. b_AblRequired is set in both branches, so it follows the
        // current flag on every rebuild. The prior text is read with the skill's name-enum index,
        // the same index SetPassiveItem would use.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[7].b_Enabled)
        {
            SetPassiveItem(Item_Offence, 7, (int)Passive_UIPassiveNameText_JSON.Snatch);       //  연계/ 속공
            Item_Offence[7].imgchanger.b_isLocked = false;
            Item_Offence[7].b_AblRequired = false;
        }
        else
        {            
            Item_Offence[7].img_Icon.color = Color.white;
            Item_Offence[7].img_Icon.sprite = spr_Locked;
            Item_Offence[7].imgchanger.b_isLocked = true;
            Item_Offence[7].b_AblRequired = true;
            Item_Offence[7].str_Prior = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Snatch, uiPassivePriorPath);
        }

        SetPassiveItem(Item_Offence, 8, (int)Passive_UIPassiveNameText_JSON.Rally);        //  격파대시
        SetPassiveItem(Item_Offence, 9, (int)Passive_UIPassiveNameText_JSON.Mary);         //  Blank

        // Ability 9 gates this slot and defence slots 3, 6 and 8.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[9].b_Enabled)
        {
            SetPassiveItem(Item_Offence, 10, (int)Passive_UIPassiveNameText_JSON.Break);      //  돌진 참격
            Item_Offence[10].imgchanger.b_isLocked = false;
            Item_Offence[10].b_AblRequired = false;
        }
        else
        {
            Item_Offence[10].img_Icon.color = Color.white;
            Item_Offence[10].img_Icon.sprite = spr_Locked;
            Item_Offence[10].imgchanger.b_isLocked = true;
            Item_Offence[10].b_AblRequired = true;
            Item_Offence[10].str_Prior = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Break, uiPassivePriorPath);
        }

        SetPassiveItem(Item_Offence, 11, (int)Passive_UIPassiveNameText_JSON.Mary);        //  Blank




        SetPassiveItem(Item_Defence, 0, (int)Passive_UIPassiveNameText_JSON.Mary);         //  Blank

        // PlayerBase's b_AideOn gates this slot instead of a saved ability flag. Owning it unlocks
        // offence and explorer slots 0 and 2 and lets GetSkill act on those two tabs.
        if (Singleton<PlayerBase>.Instance._Status.b_AideOn == true)
        {
            SetPassiveItem(Item_Defence, 1, (int)Passive_UIPassiveNameText_JSON.Plus);         //  플러스 액션
            Item_Defence[1].imgchanger.b_isLocked = false;
            Item_Defence[1].b_AblRequired = false;
        }
        else
        {      
            Item_Defence[1].img_Icon.color = Color.white;
            Item_Defence[1].img_Icon.sprite = spr_Locked;
            Item_Defence[1].imgchanger.b_isLocked = true;
            Item_Defence[1].b_AblRequired = true;
            Item_Defence[1].str_Prior = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Plus, uiPassivePriorPath);
        }

        SetPassiveItem(Item_Defence, 2, (int)Passive_UIPassiveNameText_JSON.Mary);         //  Blank

        if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[9].b_Enabled == true)
        {
            SetPassiveItem(Item_Defence, 3, (int)Passive_UIPassiveNameText_JSON.Counter);     //  카운터
            Item_Defence[3].imgchanger.b_isLocked = false;
            Item_Defence[3].b_AblRequired = false;
        }
        else
        {            
            Item_Defence[3].img_Icon.color = Color.white;
            Item_Defence[3].img_Icon.sprite = spr_Locked;
            Item_Defence[3].imgchanger.b_isLocked = true;
            Item_Defence[3].b_AblRequired = true;
            Item_Defence[3].str_Prior = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Counter, uiPassivePriorPath);
        }


        // Ability 18 gates defence slots 4 and 7.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[18].b_Enabled == true)
        {
            SetPassiveItem(Item_Defence, 4, (int)Passive_UIPassiveNameText_JSON.Guard);        //  서포트 가드
            Item_Defence[4].imgchanger.b_isLocked = false;
            Item_Defence[4].b_AblRequired = false;
        }
        else
        {           
            Item_Defence[4].img_Icon.color = Color.white;
            Item_Defence[4].img_Icon.sprite = spr_Locked;
            Item_Defence[4].imgchanger.b_isLocked = true;
            Item_Defence[4].b_AblRequired = true;
            Item_Defence[4].str_Prior = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Guard, uiPassivePriorPath);
        }

        SetPassiveItem(Item_Defence, 5, (int)Passive_UIPassiveNameText_JSON.EnergyField); //   분해한 에너지선



        if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[9].b_Enabled)
        {
            SetPassiveItem(Item_Defence, 6, (int)Passive_UIPassiveNameText_JSON.DimensionalCounter);         //  차원방벽
            Item_Defence[6].imgchanger.b_isLocked = false;
            Item_Defence[6].b_AblRequired = false;
        }
        else
        {          
            Item_Defence[6].img_Icon.color = Color.white;
            Item_Defence[6].img_Icon.sprite = spr_Locked;
            Item_Defence[6].imgchanger.b_isLocked = true;
            Item_Defence[6].b_AblRequired = true;
            Item_Defence[6].str_Prior = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.DimensionalCounter, uiPassivePriorPath);
        }



        if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[18].b_Enabled == true)
        {
            SetPassiveItem(Item_Defence, 7, (int)Passive_UIPassiveNameText_JSON.SupportCounter);
            Item_Defence[7].imgchanger.b_isLocked = false;
            Item_Defence[7].b_AblRequired = false;
        }
        else
        {
            Item_Defence[7].img_Icon.color = Color.white;
            Item_Defence[7].img_Icon.sprite = spr_Locked;
            Item_Defence[7].imgchanger.b_isLocked = true;
            Item_Defence[7].b_AblRequired = true;
            Item_Defence[7].str_Prior = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.SupportCounter, uiPassivePriorPath);
        }

        if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[9].b_Enabled)
        {
            SetPassiveItem(Item_Defence, 8, (int)Passive_UIPassiveNameText_JSON.ShieldRupture);         //  환상봉 파쇄
            Item_Defence[8].imgchanger.b_isLocked = false;
            Item_Defence[8].b_AblRequired = false;
        }
        else
        {         
            Item_Defence[8].img_Icon.color = Color.white;
            Item_Defence[8].img_Icon.sprite = spr_Locked;
            Item_Defence[8].imgchanger.b_isLocked = true;
            Item_Defence[8].b_AblRequired = true;
            Item_Defence[8].str_Prior = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.ShieldRupture, uiPassivePriorPath);
        }

        SetPassiveItem(Item_Defence, 9, (int)Passive_UIPassiveNameText_JSON.Mary);         //  Blank

        // Ability 11 gates only this slot.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[11].b_Enabled)
        {
            SetPassiveItem(Item_Defence, 10, (int)Passive_UIPassiveNameText_JSON.PerfectDodge);    //  완전 도약
            Item_Defence[10].imgchanger.b_isLocked = false;
            Item_Defence[10].b_AblRequired = false;
        }
        else
        {
            Item_Defence[10].img_Icon.color = Color.white;
            Item_Defence[10].img_Icon.sprite = spr_Locked;
            Item_Defence[10].imgchanger.b_isLocked = true;
            Item_Defence[10].b_AblRequired = true;
            Item_Defence[10].str_Prior = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.PerfectDodge, uiPassivePriorPath);
        }

        SetPassiveItem(Item_Defence, 11, (int)Passive_UIPassiveNameText_JSON.Mary);        //  Blank



        // Same defence slot 1 gate as offence slots 0 and 2, with the same forced unlock or forced
        // lock.
        if (Item_Defence[1].b_Enabled == true)
        {
            SetPassiveItem(Item_Explorer, 0, (int)Passive_UIPassiveNameText_JSON.DisposableKey);   //  탐색용 보조키
            SetPassiveItem(Item_Explorer, 1, (int)Passive_UIPassiveNameText_JSON.Mary);   //  Blank
            SetPassiveItem(Item_Explorer, 2, (int)Passive_UIPassiveNameText_JSON.Advice);

            Item_Explorer[0].b_RootComplete = true;
            Item_Explorer[2].b_RootComplete = true;

            Item_Explorer[0].imgchanger.b_isLocked = false;
            Item_Explorer[2].imgchanger.b_isLocked = false;
        }
        else
        {
           
            Item_Explorer[0].img_Icon.color = Color.white;
            Item_Explorer[2].img_Icon.color = Color.white;

            Item_Explorer[0].img_Icon.sprite = spr_Locked;
            Item_Explorer[2].img_Icon.sprite = spr_Locked;

            Item_Explorer[0].imgchanger.b_isLocked = true;
            Item_Explorer[2].imgchanger.b_isLocked = true;

            Item_Explorer[0].b_RootComplete = false;
            Item_Explorer[2].b_RootComplete = false;
        }



        // The remaining explorer slots have no gate and depend only on b_isNull and their root
        // skills.
        SetPassiveItem(Item_Explorer, 3, (int)Passive_UIPassiveNameText_JSON.Observation);   //  관찰

        SetPassiveItem(Item_Explorer, 4, (int)Passive_UIPassiveNameText_JSON.Mary);   //  Blank

        SetPassiveItem(Item_Explorer, 5, (int)Passive_UIPassiveNameText_JSON.ForbiddenArea);   //  금단의 지역
        SetPassiveItem(Item_Explorer, 6, (int)Passive_UIPassiveNameText_JSON.AreaSense);

        SetPassiveItem(Item_Explorer, 7, (int)Passive_UIPassiveNameText_JSON.Mary);   //  Blank

        SetPassiveItem(Item_Explorer, 8, (int)Passive_UIPassiveNameText_JSON.PartyQuick);   //  파티퀵
        SetPassiveItem(Item_Explorer, 9, (int)Passive_UIPassiveNameText_JSON.Evade);   //  이베이드

        SetPassiveItem(Item_Explorer, 10, (int)Passive_UIPassiveNameText_JSON.Mary);   //  Blank


        // Ability 7 also gates explorer slot 11.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[7].b_Enabled == true)
        {
            SetPassiveItem(Item_Explorer, 11, (int)Passive_UIPassiveNameText_JSON.NightExplorer);   //  야간탐험
            Item_Explorer[11].imgchanger.b_isLocked = false;
            Item_Explorer[11].b_AblRequired = false;
        }
        else
        {         
            Item_Explorer[11].img_Icon.color = Color.white;
            Item_Explorer[11].img_Icon.sprite = spr_Locked;
            Item_Explorer[11].imgchanger.b_isLocked = true;
            Item_Explorer[11].b_AblRequired = true;
            Item_Explorer[11].str_Prior = JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.NightExplorer, uiPassivePriorPath);
        }

    }

    /// <summary>
    /// Fills one slot from resource index indexNo. A b_isNull slot gets null texts and the null
    /// sprite with no prerequisite check. Otherwise the icon turns white and CheckSkillTree
    /// decides. If the check passes, all four texts load from indexNo, the slot unlocks, and
    /// ownership picks the positive or negative sprite. If it fails, the slot shows spr_Locked and
    /// locks, and its texts keep the Mary defaults SetName wrote.
    /// </summary>
    private void SetPassiveItem(PassiveItems[] _passiveitem, int gridNo, int indexNo)
    {
        if (_passiveitem[gridNo].b_isNull == false)
        {
            _passiveitem[gridNo].img_Icon.color = Color.white;
            if (CheckSkillTree(_passiveitem, gridNo) == true)
            {
                _passiveitem[gridNo].str_Name = JsonLoader.GetString(indexNo, uiPassiveNamePath);
                _passiveitem[gridNo].str_Explain = JsonLoader.GetString(indexNo, uiPassiveExplainPath);
                _passiveitem[gridNo].str_Flavor = JsonLoader.GetString(indexNo, uiPassiveFlavorPath);
                _passiveitem[gridNo].str_Prior = JsonLoader.GetString(indexNo, uiPassivePriorPath);

                _passiveitem[gridNo].imgchanger.b_isLocked = false;
              

                if (_passiveitem[gridNo].b_Enabled == true)
                {
                    _passiveitem[gridNo].img_Icon.sprite = _passiveitem[gridNo].spr_Positive;
                }
                else
                {
                    _passiveitem[gridNo].img_Icon.sprite = _passiveitem[gridNo].spr_Negative;
                }
            }
            else
            {
                // The texts are left unchanged here, so a locked slot still carries SetName's
                // placeholder strings.
                _passiveitem[gridNo].img_Icon.sprite = spr_Locked;
                _passiveitem[gridNo].imgchanger.b_isLocked = true;
            }

        }
        else
        {
            _passiveitem[gridNo].str_Name = null;
            _passiveitem[gridNo].str_Explain = null;
            _passiveitem[gridNo].str_Flavor = null;
            _passiveitem[gridNo].str_Prior = null;
            _passiveitem[gridNo].img_Icon.sprite = _passiveitem[gridNo].spr_Null;
        }
    }



    /// <summary>
    /// Offence grid setup. Every row and cell of the selecter is first marked active, then the
    /// cells without skills are marked inactive: row 0 column 1, row 2 column 0, and row 3 columns
    /// 0 and 2, which are slots 1, 6, 9 and 11. Owned flags come from save indices 0 to 7 out of
    /// grid order; for example, slot 3 reads index 1 and slot 4 reads index 5.
    /// </summary>
    private void InitOffence()
    {
        for (int i = 0; i < selecter_Offence.SelObj_Vertical.Length; i++)
        {
            selecter_Offence.b_Actived[i] = true;

            for (int j = 0; j < selecter_Offence.SelObj_Vertical[i].b_Actived.Length; j++)
            {
                selecter_Offence.SelObj_Vertical[i].b_Actived[j] = true;
            }
        }

        selecter_Offence.SelObj_Vertical[0].b_Actived[1] = false;

        selecter_Offence.SelObj_Vertical[2].b_Actived[0] = false;

        selecter_Offence.SelObj_Vertical[3].b_Actived[0] = false;
        selecter_Offence.SelObj_Vertical[3].b_Actived[2] = false;

        // Cleared first so that slots with no save entry, namely 1, 6, 9 and 11, always read as
        // not owned.
        for (int i = 0; i < Item_Offence.Length; i++)
        {
            Item_Offence[i].b_Enabled = false;
        }

        Item_Offence[0].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[0].b_Enabled;
        Item_Offence[2].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[2].b_Enabled;

        Item_Offence[3].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[1].b_Enabled;
        Item_Offence[4].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[5].b_Enabled;
        Item_Offence[5].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[3].b_Enabled;

        Item_Offence[7].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[6].b_Enabled;

        Item_Offence[8].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[4].b_Enabled;

        Item_Offence[10].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[7].b_Enabled;
    }

    /// <summary>
    /// Defence grid setup. The inactive cells are row 0 columns 0 and 2 and row 3 columns 0 and 2,
    /// which are slots 0, 2, 9 and 11. Owned flags come from save indices 8 to 15 out of grid
    /// order; for example, slot 3 reads index 12 and slot 4 reads index 9.
    /// </summary>
    private void InitDefence()
    {
        for (int i = 0; i < selecter_Defence.SelObj_Vertical.Length; i++)
        {
            selecter_Defence.b_Actived[i] = true;

            for (int j = 0; j < selecter_Defence.SelObj_Vertical[i].b_Actived.Length; j++)
            {
                selecter_Defence.SelObj_Vertical[i].b_Actived[j] = true;
            }
        }

        selecter_Defence.SelObj_Vertical[0].b_Actived[0] = false;
        selecter_Defence.SelObj_Vertical[0].b_Actived[2] = false;

        selecter_Defence.SelObj_Vertical[3].b_Actived[0] = false;
        selecter_Defence.SelObj_Vertical[3].b_Actived[2] = false;

        for (int i = 0; i < Item_Defence.Length; i++)
        {
            Item_Defence[i].b_Enabled = false;
        }

        Item_Defence[1].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[8].b_Enabled;

        Item_Defence[3].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[12].b_Enabled;
        Item_Defence[4].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[9].b_Enabled;
        Item_Defence[5].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[10].b_Enabled;

        Item_Defence[6].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[13].b_Enabled;
        Item_Defence[7].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[11].b_Enabled;
        Item_Defence[8].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[14].b_Enabled;

        Item_Defence[10].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[15].b_Enabled;
    }

    /// <summary>
    /// Explorer grid setup. The middle column is inactive in every row, which is slots 1, 4, 7 and
    /// 10. Owned flags come from save indices 16 to 23 out of grid order; for example, slot 2 reads
    /// index 20 and slot 3 reads index 17.
    /// </summary>
    private void InitExplorer()
    {
        for (int i = 0; i < selecter_Explorer.SelObj_Vertical.Length; i++)
        {
            selecter_Explorer.b_Actived[i] = true;

            for (int j = 0; j < selecter_Explorer.SelObj_Vertical[i].b_Actived.Length; j++)
            {
                selecter_Explorer.SelObj_Vertical[i].b_Actived[j] = true;
            }
        }

        selecter_Explorer.SelObj_Vertical[0].b_Actived[1] = false;
        selecter_Explorer.SelObj_Vertical[1].b_Actived[1] = false;
        selecter_Explorer.SelObj_Vertical[2].b_Actived[1] = false;
        selecter_Explorer.SelObj_Vertical[3].b_Actived[1] = false;

        for (int i = 0; i < Item_Explorer.Length; i++)
        {
            Item_Explorer[i].b_Enabled = false;
        }

        Item_Explorer[0].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[16].b_Enabled;
        Item_Explorer[2].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[20].b_Enabled;

        Item_Explorer[3].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[17].b_Enabled;
        Item_Explorer[5].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[21].b_Enabled;

        Item_Explorer[6].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[18].b_Enabled;
        Item_Explorer[8].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[22].b_Enabled;
        Item_Explorer[9].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[19].b_Enabled;

        Item_Explorer[11].b_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_SpecificEnabled[23].b_Enabled;
    }

    /// <summary>
    /// Blanks the description panel. The default sprite gets a clear tint, which also disables its
    /// Shadow, the texts are emptied, and the point balance is refreshed. This is the only place
    /// that writes txt_PointAmount, so the balance updates only in InitAll or when SetExplain finds
    /// no tab or confirm selecter active.
    /// </summary>
    private void InitExplain()
    {
        ChangeExplainImg(spr_Explain_Default, Color.clear);
        ChangeExplainName(string.Empty, Color.white);
        ChangeExplain(string.Empty, Color.white);
        ChangeFlavor(string.Empty, Color.white);

        // Concatenating with an empty string turns the int balance into text.
        txt_PointAmount.text = "" + Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentSpecificPoint;
    }

    /// <summary>
    /// Shows the cursor's slot in the description panel. The first active selecter in the order
    /// offence, defence, explorer, confirm chooses the branch. Within a tab, an incomplete root
    /// shows a placeholder name and text with no flavor, and a pending ability shows placeholders
    /// plus str_Prior, both in black. An owned skill shows its own texts in the positive tint, and
    /// an unowned skill shows them in the negative tint with a cost line.
    /// </summary>
    public void SetExplain()
    {
        if(selecter_Offence.gameObject.activeSelf == true)
        {
            if(Item_Offence[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y].b_RootComplete == true)
            {

                if (Item_Offence[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y].b_AblRequired == false)
                {

                    if (Item_Offence[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y].b_Enabled == true)
                    {

                        ChangeExplainImg(spr_ExplainOffence_Positive[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y], Color.white);
                        ChangeExplainName(Item_Offence[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y].str_Name, color_Explain_Positive);
                        ChangeExplain(Item_Offence[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y].str_Explain, color_Explain_Positive);
                        ChangeFlavor(Item_Offence[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y].str_Flavor, color_Explain_Positive);
                    }

                    else
                    {


                        ChangeExplainImg(spr_ExplainOffence_Negative[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y], Color.white);
                        ChangeExplainName(Item_Offence[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y].str_Name, color_Explain_Negative);
                        ChangeExplain(Item_Offence[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y].str_Explain, color_Explain_Negative);

                        // The cost line is the Mary prior text followed by n_NeedPoint, tinted by
                        // affordability. Example: a cost of 3 with 5 points uses the positive
                        // tint, and with 2 points the negative tint.
                        if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentSpecificPoint >= Item_Offence[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y].n_NeedPoint)
                            ChangeFlavor(JsonLoader.GetString((int)Passive_UIPassivePriorText_JSON.Mary, uiPassivePriorPath) + Item_Offence[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y].n_NeedPoint, color_Explain_Positive);
                        
                        else
                        {
                            ChangeFlavor(JsonLoader.GetString((int)Passive_UIPassivePriorText_JSON.Mary, uiPassivePriorPath) + Item_Offence[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y].n_NeedPoint, color_Explain_Negative);
                        }
                    }
                }
                else
                {
                    // Ability-gated slot: a placeholder name and description, with str_Prior as
                    // flavor, which SetName filled with the prior text for the missing
                    // requirement.
                    ChangeExplainImg(spr_Explain_Default, Color.white);
                    ChangeExplainName(JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath), Color.black);
                    ChangeExplain(JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath), Color.black);
                    ChangeFlavor(Item_Offence[selecter_Offence.n_Selected_X + 3 * selecter_Offence.n_Selected_Y].str_Prior, Color.black);
                }
            }

            else
            {
                // Prerequisites unmet: placeholders only, with the flavor cleared.
                ChangeExplainImg(spr_Explain_Default, Color.white);
                ChangeExplainName(JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath), Color.black);
                ChangeExplain(JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath), Color.black);
                ChangeFlavor(string.Empty, Color.black);
            }
        }
        else if(selecter_Defence.gameObject.activeSelf == true)
        {
            // Same decision order as the offence branch, applied to the defence array and sprite
            // sets.
            if (Item_Defence[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y].b_RootComplete == true)
            {
                if (Item_Defence[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y].b_AblRequired == false)
                {
                    if (Item_Defence[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y].b_Enabled == true)
                    {


                        ChangeExplainImg(spr_ExplainDefence_Positive[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y], Color.white);
                        ChangeExplainName(Item_Defence[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y].str_Name, color_Explain_Positive);
                        ChangeExplain(Item_Defence[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y].str_Explain, color_Explain_Positive);
                        ChangeFlavor(Item_Defence[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y].str_Flavor, color_Explain_Positive);
                    }

                    else
                    {


                        ChangeExplainImg(spr_ExplainDefence_Negative[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y], Color.white);
                        ChangeExplainName(Item_Defence[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y].str_Name, color_Explain_Negative);
                        ChangeExplain(Item_Defence[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y].str_Explain, color_Explain_Negative);

                        // Same affordability tint for the defence cost line as for offence.
                        if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentSpecificPoint >= Item_Defence[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y].n_NeedPoint)
                            ChangeFlavor(JsonLoader.GetString((int)Passive_UIPassivePriorText_JSON.Mary, uiPassivePriorPath) + Item_Defence[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y].n_NeedPoint, color_Explain_Positive);

                        else
                        {
                            ChangeFlavor(JsonLoader.GetString((int)Passive_UIPassivePriorText_JSON.Mary, uiPassivePriorPath) + Item_Defence[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y].n_NeedPoint, color_Explain_Negative);
                        }
                    }
                }
                else
                {
                    ChangeExplainImg(spr_Explain_Default, Color.white);
                    ChangeExplainName(JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath), Color.black);
                    ChangeExplain(JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath), Color.black);
                    ChangeFlavor(Item_Defence[selecter_Defence.n_Selected_X + 3 * selecter_Defence.n_Selected_Y].str_Prior, Color.black);
                }
            }

            else
            {
                ChangeExplainImg(spr_Explain_Default, Color.white);
                ChangeExplainName(JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath), Color.black);
                ChangeExplain(JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath), Color.black);
                ChangeFlavor(string.Empty, Color.black);
            }
        }
        else if(selecter_Explorer.gameObject.activeSelf == true)
        {
            // Same decision order as the offence branch, applied to the explorer array and sprite
            // sets.
            if (Item_Explorer[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y].b_RootComplete == true)
            {

                if (Item_Explorer[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y].b_AblRequired == false)
                {


                    if (Item_Explorer[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y].b_Enabled == true)
                    {


                        ChangeExplainImg(spr_ExplainExplorer_Positive[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y], Color.white);
                        ChangeExplainName(Item_Explorer[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y].str_Name, color_Explain_Positive);
                        ChangeExplain(Item_Explorer[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y].str_Explain, color_Explain_Positive);
                        ChangeFlavor(Item_Explorer[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y].str_Flavor, color_Explain_Positive);
                    }

                    else
                    {

                        ChangeExplainImg(spr_ExplainExplorer_Negative[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y], Color.white);
                        ChangeExplainName(Item_Explorer[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y].str_Name, color_Explain_Negative);
                        ChangeExplain(Item_Explorer[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y].str_Explain, color_Explain_Negative);

                        // Same affordability tint for the explorer cost line.
                        if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentSpecificPoint >= Item_Explorer[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y].n_NeedPoint)
                            ChangeFlavor(JsonLoader.GetString((int)Passive_UIPassivePriorText_JSON.Mary, uiPassivePriorPath) + Item_Explorer[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y].n_NeedPoint, color_Explain_Positive);

                        else
                        {
                            ChangeFlavor(JsonLoader.GetString((int)Passive_UIPassivePriorText_JSON.Mary, uiPassivePriorPath) + Item_Explorer[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y].n_NeedPoint, color_Explain_Negative);
                        }
                    }
                }
                else
                {
                    ChangeExplainImg(spr_Explain_Default, Color.white);
                    ChangeExplainName(JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath), Color.black);
                    ChangeExplain(JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath), Color.black);
                    ChangeFlavor(Item_Explorer[selecter_Explorer.n_Selected_X + 3 * selecter_Explorer.n_Selected_Y].str_Prior, Color.black);
                }
            }
            else
            {
                ChangeExplainImg(spr_Explain_Default, Color.white);
                ChangeExplainName(JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath), Color.black);
                ChangeExplain(JsonLoader.GetString((int)Passive_UIPassiveNameText_JSON.Mary, uiPassiveNamePath), Color.black);
                ChangeFlavor(string.Empty, Color.black);
            }
        }
        else if(selecter_GetSkill.gameObject.activeSelf == true)
        {
            // Confirm prompt open: the sprite and texts keep whatever the last call set, and only
            // the image, name and description tints turn white. The flavor line keeps its tint.
            img_Explain.color = Color.white;
            txt_ExplainName.color = Color.white;
            txt_Explain.color = Color.white;

        }
        else
        {
            // No tab or confirm selecter is active, as at the top level, so the panel is blanked
            // and the balance refreshed.
            InitExplain();
        }

    }

    /// <summary>
    /// Sets the panel sprite and tint. img_Explain must carry a Shadow component, which this
    /// toggles.
    /// </summary>
    private void ChangeExplainImg(Sprite toChange, Color _color)
    {
        img_Explain.sprite = toChange;
        img_Explain.color = _color;

        // A clear tint also turns off the Shadow, so an invisible panel image casts no shadow.
        if (_color == Color.clear)
            img_Explain.GetComponent<Shadow>().enabled = false;
        else
            img_Explain.GetComponent<Shadow>().enabled = true;
    }

    /// <summary>
    /// The font is reassigned on every call, so a language change in OptionManager shows up on the
    /// next update.
    /// </summary>
    private void ChangeExplainName(string toChange, Color _color)
    {
        txt_ExplainName.text = toChange;
        txt_ExplainName.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_ExplainName.color = _color;
    }


    /// <summary>
    /// CheckKeymap is called after the new text and font are set, so it receives the updated
    /// description.
    /// </summary>
    private void ChangeExplain(string toChange, Color _color)
    {
        txt_Explain.text = toChange;
        txt_Explain.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        Singleton<KeyResource>.Instance.CheckKeymap(txt_Explain);
        txt_Explain.color = _color;
    }

    private void ChangeFlavor(string toChange, Color _color)
    {
        txt_Flavor.text = toChange;
        txt_Flavor.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Flavor.color = _color;
    }

    /// <summary>
    /// Sets the point label from the label resource (enum value minus one) and the bold font for
    /// both point fields. InitExplain writes the balance itself.
    /// </summary>
    public void InitExperience()
    {
        txt_PointName.text = JsonLoader.GetString((int)PassiveSkillUI_JSON_TEXT.Title_ExpPoint - 1, uiTextPath);

        txt_PointName.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_PointAmount.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
    }


    /// <summary>
    /// Plays an FMOD one-shot at this object's current position and ignores null or empty event
    /// paths.
    /// </summary>
    public void PlayAudio(string str_SFXtoPlayLoc)
    {
        if (str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != string.Empty)
        {
            RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, gameObject.transform.position);
        }
    }
}

/*
 * Builds a plate screen with six ability slots whose unlock flags come from saved player data, an
 * explanation panel, and HP and MP jade rows driven by shop upgrade levels. InitAll sets the
 * localized title and back texts, blanks every slot, fills each slot from StaticDataManager's
 * ability flags, clears the panel, lays out the jades and finally shows the plate selecter. Two
 * UIArrowSelecters take turns: SetSelecter_Ability hides the plate selecter and enables only
 * unlocked rows, and it registers SetSelecter_Plate with BackButtonActionScript so that back
 * returns to the plate view. b_ItemEnabled is the shared state written by GetItem_Ability and read
 * by both selecter setups, so InitAll has to run before either of them. Each frame Update repaints
 * the icons so that only the row under the ability selecter shows its positive sprite.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_Plate : MonoBehaviour
{
    #region UI Text Path & String
    /// <summary>
    /// JsonLoader table paths. The first four are read with the slot number as the entry index, so
    /// slot n gets entry n. The title and back paths are always read at entry 0.
    /// </summary>
    private const string uiPlateNamePath = "PlateUI/jsonPlateName";
    private const string uiPlateExplainPath = "PlateUI/jsonPlateExplain";
    private const string uiPlateFlavorPath = "PlateUI/jsonPlateFlavor";
    private const string uiPlateSubExplainPath = "PlateUI/jsonPlateSubExplain";
    private const string uiPlateTitlePath = "EscUI/jsonESCUIText";
    private const string uiPlateBackPath = "ETC/jsonGoBack";
    #endregion

    #region Structs
    /// <summary>
    /// One slot. It holds the texts that SetExplain copies into the panel, the icon image with its
    /// two sprites (positive while highlighted, negative otherwise), and b_isActived, which mirrors
    /// the unlock flag. Because this is a struct, the code writes through Item_ability[i].field so
    /// the array element itself is changed.
    /// </summary>
    [Serializable]
    public struct Ability
    {
        public GameObject obj;

        public string str_Name;
        public string str_Explain;
        public string str_Flavor;
        public string str_SubExplain;

        public Image img_Icon;
        public Sprite spr_Positive;
        public Sprite spr_Negative;

        public bool b_isActived;
    }
    #endregion

    /// <summary>
    /// The index is the slot number and also the ability selecter's row n_Selected_Y.
    /// GetItem_Ability and SetSelecter_Ability address slots 0 to 5, so the array needs at least
    /// six entries.
    /// </summary>
    public Ability[] Item_ability;

    [Header("---------------")]
    public UIArrowSelecter selecter_Plate;
    public UIArrowSelecter selecter_Ability;
    public TextMeshProUGUI txt_titleText;
    public TextMeshProUGUI txt_Back;

    #region Explain
    [Header("설명")]
    public Image img_Explain;
    public TextMeshProUGUI txt_ExplainName;
    public TextMeshProUGUI txt_Explain;
    public TextMeshProUGUI txt_Flavor;
    public TextMeshProUGUI txt_SubExplain;

    /// <summary>
    /// SetExplain indexes this by the selected row when that slot is unlocked. spr_Explain_Default
    /// is shown for a locked row.
    /// </summary>
    public Sprite[] spr_Explain;
    public Sprite spr_Explain_Default;
    public string[] str_ExplainName_Default;
    public string[] str_Explain_Default;
    #endregion

    #region Jade obj
    /// <summary>
    /// Parallel arrays where index k of a jade array and the matching tail array form one position.
    /// initJade swaps the tail for the jade at each reached level, so each array needs at least
    /// four entries.
    /// </summary>
    public GameObject[] JadeObj_HP;
    public GameObject[] TailObj_HP;

    public GameObject[] JadeObj_MP;
    public GameObject[] TailObj_MP;
    #endregion

    #region Item enabled
    /// <summary>
    /// Unlock flag per slot, written by GetItem_Ability. Entry 0 also decides whether plate row 1
    /// can be used.
    /// </summary>
    [Header("현재 상태 확인용 (건드리지말것)")]
    public bool[] b_ItemEnabled;
    #endregion

    public void InitAll()
    {
        txt_titleText.text = JsonLoader.GetString(0, uiPlateTitlePath);
        txt_titleText.font = FontManager.Instance.GetUIBoldFontSDF(OptionManager.Instance.langType);
        txt_titleText.color = FontManager.Instance.GetUIFontColor_White();

        txt_Back.text = JsonLoader.GetString(0, uiPlateBackPath);
        txt_Back.font = FontManager.Instance.GetUIBoldFontSDF(OptionManager.Instance.langType);
        txt_Back.color = FontManager.Instance.GetUIFontColor_Black();

        // Order matters here. Slots are blanked first, then refilled, which also fills
        // b_ItemEnabled. SetSelecter_Plate, called last, reads b_ItemEnabled[0].
        InitItem_Ability();
        GetItem_Ability();

        InitExplain();

        initJade();
        SetSelecter_Plate();
    }

    private void Update()
    {
        CheckCurrentSelected();
    }

    /// <summary>
    /// Sets every icon to its negative sprite, then, while the ability selecter is active, sets the
    /// row at n_Selected_Y to positive. For example, with n_Selected_Y = 2, slot 2 shows
    /// spr_Positive and slots 0, 1, 3, 4 and 5 show spr_Negative. Running this every frame keeps
    /// the icons in step with the selecter's movement.
    /// </summary>
    private void CheckCurrentSelected()
    {
        if (selecter_Ability.gameObject.active)
        {
            for (int i = 0; i < Item_ability.Length; i++)
                Item_ability[i].img_Icon.sprite = Item_ability[i].spr_Negative;

            Item_ability[selecter_Ability.n_Selected_Y].img_Icon.sprite = Item_ability[selecter_Ability.n_Selected_Y].spr_Positive;
        }

        else
        {
            for (int i = 0; i < Item_ability.Length; i++)
                Item_ability[i].img_Icon.sprite = Item_ability[i].spr_Negative;
        }
        
    }

    /// <summary>
    /// Removes itself from the back-button stack first, because SetSelecter_Ability registered it
    /// as the exit action. It then shows the plate selecter, resets and hides the ability selecter,
    /// and clears the panel.
    /// </summary>
    public void SetSelecter_Plate()
    {
        BackButtonActionScript.Instance.RemovePop(SetSelecter_Plate);
        selecter_Plate.gameObject.SetActive(true);
        selecter_Ability.InitDefault();
        
        // Plate row 1 and its column 0 are enabled only when slot 0 is unlocked.
        selecter_Plate.b_Actived[1] = b_ItemEnabled[0];
        selecter_Plate.SelObj_Vertical[1].b_Actived[0] = b_ItemEnabled[0];
        selecter_Ability.gameObject.SetActive(false);

        InitExplain();
    }

    /// <summary>
    /// Copies one slot's unlock flag onto both a selecter row and one column of that row, so a
    /// locked slot is disabled in the ability selecter.
    /// </summary>
    private void CheckPlateAbilityItems(int abilno, int selecterno_Y, int selecterno_X)
    {
        selecter_Ability.b_Actived[selecterno_Y] = b_ItemEnabled[abilno];
        selecter_Ability.SelObj_Vertical[selecterno_Y].b_Actived[selecterno_X] = b_ItemEnabled[abilno];
    }

    public void SetSelecter_Ability()
    {
        selecter_Plate.gameObject.SetActive(false);
        selecter_Ability.InitDefault();

        // Slot i maps to row i, column 0, for slots 0 through 5.
        CheckPlateAbilityItems(0, 0, 0);
        CheckPlateAbilityItems(1, 1, 0);
        CheckPlateAbilityItems(2, 2, 0);
        CheckPlateAbilityItems(3, 3, 0);
        CheckPlateAbilityItems(4, 4, 0);
        CheckPlateAbilityItems(5, 5, 0);

        selecter_Ability.gameObject.SetActive(true);
        selecter_Ability.InitDefault();

        // Repaints the icons immediately, as CheckCurrentSelected does, so the highlight is
        // correct before the next Update.
        for (int i = 0; i < Item_ability.Length; i++)
            Item_ability[i].img_Icon.sprite = Item_ability[i].spr_Negative;

        Item_ability[selecter_Ability.n_Selected_Y].img_Icon.sprite = Item_ability[selecter_Ability.n_Selected_Y].spr_Positive;

        Item_ability[selecter_Ability.n_Selected_Y].img_Icon.sprite = Item_ability[selecter_Ability.n_Selected_Y].spr_Positive;
        // Makes back leave the ability view through SetSelecter_Plate.
        BackButtonActionScript.Instance.SetExitFuntions(SetSelecter_Plate);
    }

    /// <summary>
    /// Clears the sprite but leaves the colour white, and empties the four strings of every slot.
    /// </summary>
    private void InitItem_Ability()
    {
        for (int i = 0; i < Item_ability.Length; i++)
        {
            Item_ability[i].img_Icon.sprite = null;
            Item_ability[i].img_Icon.color = Color.white;

            Item_ability[i].str_Name = string.Empty;
            Item_ability[i].str_Explain = string.Empty;
            Item_ability[i].str_Flavor = string.Empty;
            Item_ability[i].str_SubExplain = string.Empty;
        }
    }

    /// <summary>
    /// Copies the saved flag at n_AbilityNo into slot n_ItemNo. An unlocked slot gets the negative
    /// sprite and its four strings. A locked slot gets a null sprite with Color.clear, so it shows
    /// nothing, and its strings stay as InitItem_Ability left them.
    /// </summary>
    private void GetItem_Ability(int n_AbilityNo, int n_ItemNo)
    {
        b_ItemEnabled[n_ItemNo] = StaticDataManager.Instance.playerstatusdata.b_AbilityEnabled[n_AbilityNo].b_Enabled;

        if (b_ItemEnabled[n_ItemNo])
        {
            Item_ability[n_ItemNo].img_Icon.sprite = Item_ability[n_ItemNo].spr_Negative;
            Item_ability[n_ItemNo].img_Icon.color = Color.white;

            // Strings are indexed by slot number, not ability number. Slot 2 reads from ability
            // 18's flag but loads entry 2.
            Item_ability[n_ItemNo].str_Name = JsonLoader.GetString(n_ItemNo, uiPlateNamePath);
            Item_ability[n_ItemNo].str_Explain = JsonLoader.GetString(n_ItemNo, uiPlateExplainPath);
            Item_ability[n_ItemNo].str_Flavor = JsonLoader.GetString(n_ItemNo, uiPlateFlavorPath);
            Item_ability[n_ItemNo].str_SubExplain = JsonLoader.GetString(n_ItemNo, uiPlateSubExplainPath);
            Item_ability[n_ItemNo].b_isActived = true;
        }
        else
        {
            Item_ability[n_ItemNo].img_Icon.sprite = null;
            Item_ability[n_ItemNo].img_Icon.color = Color.clear;

            Item_ability[n_ItemNo].b_isActived = false;
        }
    }

    /// <summary>
    /// Fixed mapping from saved ability index to slot: 9→0, 10→1, 18→2, 11→3, 16→4, 17→5.
    /// </summary>
    private void GetItem_Ability()
    {
        GetItem_Ability(9, 0);
        GetItem_Ability(10, 1);
        GetItem_Ability(18, 2);
        GetItem_Ability(11, 3);
        GetItem_Ability(16, 4);
        GetItem_Ability(17, 5);
    }

    /// <summary>
    /// Hides the panel image by making it transparent and empties all four texts.
    /// </summary>
    private void InitExplain()
    {
        img_Explain.sprite = null;
        img_Explain.color = Color.clear;

        txt_ExplainName.text = string.Empty;
        txt_Explain.text = string.Empty;
        txt_Flavor.text = string.Empty;
        txt_SubExplain.text = string.Empty;
    }

    /// <summary>
    /// While the ability selecter is active, it fills the panel for row n_Selected_Y. An unlocked
    /// slot shows its own sprite and texts. A locked slot shows spr_Explain_Default with blank
    /// texts. Fonts and colours are then reapplied for the current language. When the ability
    /// selecter is inactive, the panel is cleared instead.
    /// </summary>
    public void SetExplain()
    {
        if (selecter_Ability.gameObject.active)
        {
            img_Explain.color = Color.white;

            if (Item_ability[selecter_Ability.n_Selected_Y].b_isActived)
            {
                img_Explain.sprite = spr_Explain[selecter_Ability.n_Selected_Y];
                txt_ExplainName.text = Item_ability[selecter_Ability.n_Selected_Y].str_Name;
                txt_Explain.text = Item_ability[selecter_Ability.n_Selected_Y].str_Explain;
                txt_Flavor.text = Item_ability[selecter_Ability.n_Selected_Y].str_Flavor;
                txt_SubExplain.text = Item_ability[selecter_Ability.n_Selected_Y].str_SubExplain;
            }
            else
            {
                img_Explain.sprite = spr_Explain_Default;
                txt_ExplainName.text = string.Empty;
                txt_Explain.text = string.Empty;
                txt_Flavor.text = string.Empty;
                txt_SubExplain.text = string.Empty;
            }

            KeyResource.Instance.CheckKeymap(txt_Explain);
            KeyResource.Instance.CheckKeymap(txt_SubExplain);

            txt_ExplainName.font = FontManager.Instance.GetUIBoldFontSDF(OptionManager.Instance.langType);
            txt_ExplainName.color = FontManager.Instance.GetUIFontColor_White();

            txt_Explain.font = FontManager.Instance.GetUIBoldFontSDF(OptionManager.Instance.langType);
            txt_Explain.color = FontManager.Instance.GetUIFontColor_White();

            txt_Flavor.font = FontManager.Instance.GetUIBoldFontSDF(OptionManager.Instance.langType);
            txt_Flavor.color = FontManager.Instance.GetUIFontColor_White();

            txt_SubExplain.font = FontManager.Instance.GetUIBoldFontSDF(OptionManager.Instance.langType);
            txt_SubExplain.color = FontManager.Instance.GetUIFontColor_White();
        }
        else
            InitExplain();
    }

    /// <summary>
    /// Turns every tail on and every jade off, then, for each level k from 1 to 4 that HP or MP has
    /// reached, swaps position k−1. For example, HP level 2 shows jades 0 and 1 and tails 2 and 3.
    /// A level of 0 or below leaves all tails, and a level above 4 looks the same as 4.
    /// </summary>
    private void initJade()
    {
        for (int i = 0; i < TailObj_HP.Length; i++)
            TailObj_HP[i].SetActive(true);

        for (int i = 0; i < JadeObj_HP.Length; i++)
            JadeObj_HP[i].SetActive(false);

        for (int i = 0; i < TailObj_MP.Length; i++)
            TailObj_MP[i].SetActive(true);

        for (int i = 0; i < JadeObj_MP.Length; i++)
            JadeObj_MP[i].SetActive(false);

        if (ItemSellerData.Instance.GetHPLevel() >= 1)
        {
            JadeObj_HP[0].SetActive(true);
            TailObj_HP[0].SetActive(false);
        }
        if (ItemSellerData.Instance.GetHPLevel() >= 2)
        {
            JadeObj_HP[1].SetActive(true);
            TailObj_HP[1].SetActive(false);
        }

        if (ItemSellerData.Instance.GetHPLevel() >= 3)
        {
            JadeObj_HP[2].SetActive(true);
            TailObj_HP[2].SetActive(false);
        }

        if (ItemSellerData.Instance.GetHPLevel() >= 4)
        {
            JadeObj_HP[3].SetActive(true);
            TailObj_HP[3].SetActive(false);
        }

        if (ItemSellerData.Instance.GetMPLevel() >= 1)
        {
            JadeObj_MP[0].SetActive(true);
            TailObj_MP[0].SetActive(false);
        }
        if (ItemSellerData.Instance.GetMPLevel() >= 2)
        {
            JadeObj_MP[1].SetActive(true);
            TailObj_MP[1].SetActive(false);
        }

        if (ItemSellerData.Instance.GetMPLevel() >= 3)
        {
            JadeObj_MP[2].SetActive(true);
            TailObj_MP[2].SetActive(false);
        }

        if (ItemSellerData.Instance.GetMPLevel() >= 4)
        {
            JadeObj_MP[3].SetActive(true);
            TailObj_MP[3].SetActive(false);
        }

    }
}

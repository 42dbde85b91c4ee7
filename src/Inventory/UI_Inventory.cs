/*
 * Runs an inventory screen with a category selecter, three item selecters (important items,
 * flowers, weapons), a description panel and a play-statistics panel. InitItem_Inventory,
 * InitImportant, InitFlower and InitWeapon rebuild slot icons and states from StaticDataManager's
 * player data. They write per-slot state into the InventoryItems arrays, and SetExplain later
 * reads it. The SetSelecter_ methods switch which selecter object is active, record the choice in
 * n_CurrentSelected and register callbacks with BackButtonActionScript; Back invokes the last
 * entry of that singleton's exitFuntions list. SetExplain picks its content from whichever item
 * selecter object is active, so a category must be opened before it can be described. Every label
 * comes from JsonLoader by row index and resource path, with font and color from FontManager for
 * the OptionManager language.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

#region Initial Setting
#region Serialized Class , Struct

/// <summary>
/// InitAll must run before the category and description methods, because it writes the titles, slot
/// states and default description that those methods build on.
/// </summary>
public class UI_Inventory : MonoBehaviour
{

    /// <summary>
    /// One inventory slot. Its icon Image shows spr_Positive, spr_Negative or spr_Null depending on
    /// e_Itemstate, which the Init methods set and SetExplain reads to decide whether the slot gets
    /// a description.
    /// </summary>
    [System.Serializable]
    public struct InventoryItems
    {
        public GameObject obj;
        public Image img_Icon;
        public Sprite spr_Positive;
        public Sprite spr_Negative;
        public Sprite spr_Null;

        /// <summary>
        /// SetExplain treats Null and Locked as a reason to show the defaults. Enabled and Disabled
        /// both get a full description.
        /// </summary>
        public itemstate e_Itemstate;
    }
    #endregion

    #region Paths
    /// <summary>
    /// Resource paths passed to JsonLoader.GetString together with a row index. For example, the
    /// category titles use rows 0 to 4 of uiTextPath, with row 4 replacing row 2 when no flower is
    /// owned.
    /// </summary>
    private const string uiTextPath = "InventoryUI/jsonInventoryUIText";
    private const string UseTextPath = "InventoryUI/jsonUseItemText";
    private const string ConsumableNamePath = "ConsumableItemUI/jsonConsumableItemNameText";
    private const string ConsumableExplainPath = "ConsumableItemUI/jsonConsumableItemExplainText";
    private const string ImportantNamePath = "ImportantThingUI/jsonImportantThingNameText";
    private const string ImportantExplainPath = "ImportantThingUI/jsonImportantThingExplainText";
    private const string ImportantFlavorPath = "ImportantThingUI/jsonImportantThingFlavorText";
    private const string ImportantSubExplainPath = "ImportantThingUI/jsonImportantThingSubExplainText";
    private const string FlowerNamePath = "FlowerUI/jsonFlowerNameText";
    private const string FlowerExplainPath = "FlowerUI/jsonFlowerExplainText";
    private const string FlowerFlavorPath = "FlowerUI/jsonFlowerFlavorText";
    private const string WeaponNamePath = "WeaponUI/jsonWeaponNameText";
    private const string WeaponExplainPath = "WeaponUI/jsonWeaponExplainText";
    private const string WeaponSubExplainPath = "WeaponUI/jsonWeaponSubExplainText";
    private const string WeaponFlavorPath = "WeaponUI/jsonWeaponFlavorText";
    private const string uiBackPath = "ETC/jsonGoBack";
    #endregion

    #region public Varable
    /// <summary>
    /// Slot arrays line up by index with player data: Item_Important[i] with Item_Importantdata[i],
    /// Item_Flower[i] with item_Flowerdata[i], and Item_Weapon[i] with b_WeaponEnabled[i]. Each
    /// data array must therefore be at least as long as its slot array.
    /// </summary>
    public InventoryItems[] Item_Important;
    public InventoryItems[] Item_Flower;
    public InventoryItems[] Item_Weapon;

    /// <summary>
    /// Each item selecter's n_Selected_X is used directly as the slot index and as the JsonLoader
    /// row index in SetExplain.
    /// </summary>
    [Header("ArrowSellecter")]
    public UIArrowSelecter selecter_Inventory;
    public UIArrowSelecter selecter_Important;
    public UIArrowSelecter selecter_Flower;
    public UIArrowSelecter selecter_Weapon;

    [Header("아이템 카테고리 이름")]
    public TextMeshProUGUI txt_InventoryTitle;
    public TextMeshProUGUI txt_ImportantTitle;
    public TextMeshProUGUI txt_FlowerTitle;
    public TextMeshProUGUI txt_WeaponTitle;
    public TextMeshProUGUI txt_Back;

    [Header("설명")]
    public Image img_Explain;
    public TextMeshProUGUI txt_ExplainName;
    public TextMeshProUGUI txt_Explain;
    /// <summary>
    /// Indexed by the selected important slot. For slots 0, 2 and 4 this sprite is replaced
    /// afterwards by the matching upgrade table below.
    /// </summary>
    public Sprite[] spr_ExplainImportantItem;
    public Sprite[] spr_ExplainWeaponItem;
    public Sprite spr_Explain_Default;
    /// <summary>
    /// Indexed by the integer value of OptionManager.langType, so each of these arrays needs an
    /// entry for every language value.
    /// </summary>
    public string[] str_ExplainName_Default;
    public string[] str_Explain_Default;

    /// <summary>
    /// Its GameObject is switched off and on per item, and several branches set its text to null or
    /// empty.
    /// </summary>
    public TextMeshProUGUI txt_SubExplain;   
    public TextMeshProUGUI txt_Flavor;

    [Header("Important0 - Potion Upgrade")]
    public Sprite[] spr_PotionUpgrade130;
    public Sprite[] spr_PotionUpgrade;
    private const string PotionUpNamePath = "ImportantThingUI/PotionUpgrade/jsonPotionUpgrade_Name";
    private const string PotionUpExplainPath = "ImportantThingUI/PotionUpgrade/jsonPotionUpgrade_Explain";
    private const string PotionUpSubExplainPath = "ImportantThingUI/PotionUpgrade/jsonPotionUpgrade_SubExplain";
    private const string PotionUpFlavorPath = "ImportantThingUI/PotionUpgrade/jsonPotionUpgrade_Flavor";

    [Header("Important2 - Map Upgrade")]
    public Sprite[] spr_MapUpgrade130;
    public Sprite[] spr_MapUpgrade;
    private const string MapUpNamePath = "ImportantThingUI/MapUpgrade/jsonMapUpgrade_Name";
    private const string MapUpExplainPath = "ImportantThingUI/MapUpgrade/jsonMapUpgrade_Explain";
    private const string MapUpSubExplainPath = "ImportantThingUI/MapUpgrade/jsonMapUpgrade_SubExplain";
    private const string MapUpFlavorPath = "ImportantThingUI/MapUpgrade/jsonMapUpgrade_Flavor";


    [Header("Important4 - Thurible Upgrade")]
    public Sprite[] spr_ThuribleUpgrade130;
    public Sprite[] spr_ThuribleUpgrade;
    private const string ThuribleUpNamePath = "ImportantThingUI/ThuribleUpgrade/jsonThuribleUpgrade_Name";
    private const string ThuribleUpExplainPath = "ImportantThingUI/ThuribleUpgrade/jsonThuribleUpgrade_Explain";
    private const string ThuribleUpSubExplainPath = "ImportantThingUI/ThuribleUpgrade/jsonThuribleUpgrade_SubExplain";
    private const string ThuribleUpSubExplainPath2 = "ImportantThingUI/ThuribleUpgrade/jsonThuribleUpgrade_SubExplain2";
    private const string ThuribleUpFlavorPath = "ImportantThingUI/ThuribleUpgrade/jsonThuribleUpgrade_Flavor";

    [Header("Data 확인용")]
    public GameObject ExplainObj;
    public GameObject DataObj;
    /// <summary>
    /// Rows of this table are read by index in SetData. Row 0 labels play time and is also the
    /// label of the tomb, fugitive and secret rows while they have nothing to show.
    /// </summary>
    private const string PlayDataPath = "ImportantThingUI/PlayData/jsonPlayData_Name";
    public TextMeshProUGUI txt_Data_Title;
    public TextMeshProUGUI txt_Data_PlayTime_Name;
    public TextMeshProUGUI txt_Data_PlayTime_Data;
    public TextMeshProUGUI txt_Data_Explored_Name;
    public TextMeshProUGUI txt_Data_Explored_Data;
    public TextMeshProUGUI txt_Data_Explored_Percent;
    public TextMeshProUGUI txt_Data_Tomb_Name;
    public TextMeshProUGUI txt_Data_Tomb_Data;
    public TextMeshProUGUI txt_Data_Tomb_Percent;
    public TextMeshProUGUI txt_Data_Fugitive_Name;
    public TextMeshProUGUI txt_Data_Fugitive_Data;
    public TextMeshProUGUI txt_Data_Fugitive_Percent;
    public TextMeshProUGUI txt_Data_Secret_Name;
    public TextMeshProUGUI txt_Data_Secret_Data;
    public TextMeshProUGUI txt_Data_Secret_Percent;


    #endregion

    #region local Varable
    /// <summary>
    /// -1 while the category list is active; 0 to 3 after the potion, important, flower or weapon
    /// category is opened. SetSelecter_Action and SetSelecter_Inform branch on this value.
    /// </summary>
    public int n_CurrentSelected;
    
    #endregion

    #endregion

    #region Initial 관련
    /// <summary>
    /// Full setup when the screen opens, and the order matters. InitItem_Inventory writes the
    /// titles and resets icons to spr_Null, and then the selecters are reset. InitImportant,
    /// InitFlower and InitWeapon then assign the real states and icons, and InitExplain fills the
    /// default description. SetSelecter_Inventory leaves only the category selecter active and
    /// rebuilds the slots again, so the final SetExplain finds no item selecter active and shows
    /// the defaults.
    /// </summary>
    public void InitAll()
    {
        Debug.Log("init");
        InitItem_Inventory();
        this.selecter_Inventory.InitDefault();
        this.selecter_Important.InitDefault();
        this.selecter_Flower.InitDefault();
        this.selecter_Weapon.InitDefault();
        this.selecter_Inventory.CheckSelected();

        InitImportant();
        InitFlower();
        InitWeapon();
        InitExplain();
        // Marks the category list as current; SetSelecter_Inventory sets the same value again.
        n_CurrentSelected = -1;
        

        SetSelecter_Inventory();
        SetExplain();
    }
    #endregion

    #region Select / Action 전환

    /// <summary>
    /// Returns to the category list. It shows the category selecter, resets and hides the three
    /// item selecters, rebuilds titles and slot states, and sets n_CurrentSelected to -1. It passes
    /// itself to RemovePop first and, unlike the category methods below, registers no exit
    /// callback.
    /// </summary>
    public void SetSelecter_Inventory()
    {
        Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Inventory);
        
        this.selecter_Inventory.gameObject.SetActive(true);

        this.selecter_Important.InitDefault();
        this.selecter_Important.gameObject.SetActive(false);

        this.selecter_Flower.InitDefault();
        this.selecter_Flower.gameObject.SetActive(false);

        this.selecter_Weapon.InitDefault();
        this.selecter_Weapon.gameObject.SetActive(false);

        // Rebuilding here makes icons and states match the player data at the moment of returning
        // to the list.
        InitItem_Inventory();
        InitImportant();
        InitFlower();
        InitWeapon();
        n_CurrentSelected = -1;
    }

    /// <summary>
    /// Potion category: every selecter is hidden, SetSelecter_Inventory is registered as the exit
    /// callback, and n_CurrentSelected becomes 0.
    /// </summary>
    public void SetSelecter_Potion()
    {
        Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Potion);
        

        this.selecter_Inventory.gameObject.SetActive(false);

        this.selecter_Important.InitDefault();
        this.selecter_Important.gameObject.SetActive(false);

        this.selecter_Flower.InitDefault();
        this.selecter_Flower.gameObject.SetActive(false);

        this.selecter_Weapon.InitDefault();
        this.selecter_Weapon.gameObject.SetActive(false);

        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Inventory);

        n_CurrentSelected = 0;
    }

    /// <summary>
    /// Important category: same pattern as SetSelecter_Potion, but selecter_Important is shown
    /// after InitDefault resets it, and n_CurrentSelected becomes 1. The flower and weapon methods
    /// below differ only in the selecter shown and the value 2 or 3.
    /// </summary>
    public void SetSelecter_Important()
    {
        Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Important);

        this.selecter_Inventory.gameObject.SetActive(false);

        this.selecter_Important.InitDefault();
        this.selecter_Important.gameObject.SetActive(true);

        this.selecter_Flower.InitDefault();
        this.selecter_Flower.gameObject.SetActive(false);

        this.selecter_Weapon.InitDefault();
        this.selecter_Weapon.gameObject.SetActive(false);

        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Inventory);
        n_CurrentSelected = 1;
    }

    public void SetSelecter_Flower()
    {
        Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Flower);
        

        this.selecter_Inventory.gameObject.SetActive(false);

        this.selecter_Important.InitDefault();
        this.selecter_Important.gameObject.SetActive(false);

        this.selecter_Flower.InitDefault();
        this.selecter_Flower.gameObject.SetActive(true);

        this.selecter_Weapon.InitDefault();
        this.selecter_Weapon.gameObject.SetActive(false);

        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Inventory);
        n_CurrentSelected = 2;
    }

    public void SetSelecter_Weapon()
    {
        Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Weapon);
        

        this.selecter_Inventory.gameObject.SetActive(false);

        this.selecter_Important.InitDefault();
        this.selecter_Important.gameObject.SetActive(false);

        this.selecter_Flower.InitDefault();
        this.selecter_Flower.gameObject.SetActive(false);

        this.selecter_Weapon.InitDefault();
        this.selecter_Weapon.gameObject.SetActive(true);

        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Inventory);
        n_CurrentSelected = 3;
    }

    /// <summary>
    /// Leaves the item selecter for an action step. The selecter matching n_CurrentSelected is
    /// hidden, and its own SetSelecter_ method is registered as the exit callback, so going back
    /// reopens that category with a reset cursor. Value 0 registers nothing; -1 or any other
    /// unlisted value registers SetSelecter_Inventory. The category selecter is hidden in every
    /// case.
    /// </summary>
    public void SetSelecter_Action()
    {
        switch (n_CurrentSelected)
        {
            case 0:
                break;
            case 1:
                this.selecter_Important.gameObject.SetActive(false);
                Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Important);
                break;
            case 2:
                this.selecter_Flower.gameObject.SetActive(false);
                Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Flower);
                break;
            case 3:
                this.selecter_Weapon.gameObject.SetActive(false);
                Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Weapon);
                break;
            default:
                Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Inventory);
                break;
        }
        
        this.selecter_Inventory.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same branching as SetSelecter_Action, except each case first passes the category method to
    /// RemovePop and then registers it again. Afterwards SetExplain runs and picks its branch from
    /// whichever selecter objects are active at that moment.
    /// </summary>
    public void SetSelecter_Inform()
    {
        switch (n_CurrentSelected)
        {
           
            case 0:
                break;
            case 1:               
                this.selecter_Important.gameObject.SetActive(false);
                Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Important);
                Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Important);
                break;
            case 2:
                this.selecter_Flower.gameObject.SetActive(false);
                Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Flower);
                Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Flower);
                break;
            case 3:
                this.selecter_Weapon.gameObject.SetActive(false);
                Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Weapon);
                Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Weapon);
                break;
            default:
                Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Inventory);
                Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Inventory);
                break;
        }
        
        this.selecter_Inventory.gameObject.SetActive(false);
        SetExplain();        
    }

    /// <summary>
    /// Registers the exit callback for whichever item selecter object is active, checked in the
    /// order important, flower, weapon, with the category list as fallback. It then continues into
    /// SetSelecter_Inform, which registers again based on n_CurrentSelected.
    /// </summary>
    public void UseItem()
    {
        if(this.selecter_Important.gameObject.active)
        {            
            Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Important);
        }
        else if(this.selecter_Flower.gameObject.active)
        {           
            Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Flower);
        }
        else if(this.selecter_Weapon.gameObject.active)
        {            
            Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Weapon);
        }
        else
        {            
            Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Inventory);
        }
        this.SetSelecter_Inform();
    }

    

    /// <summary>
    /// Invokes the last entry of BackButtonActionScript.exitFuntions. With an empty list the index
    /// Count - 1 is -1, so at least one callback must be registered before this is called.
    /// </summary>
    public void Back()
    {
        Singleton<BackButtonActionScript>.Instance.exitFuntions[Singleton<BackButtonActionScript>.Instance.exitFuntions.Count - 1].Invoke();
    }



    #endregion

    #region 아이템 세팅

    /// <summary>
    /// Writes the four category titles and the back label, then resets every slot icon to spr_Null.
    /// Important and weapon slots whose data is enabled are marked Enabled here, but no state is
    /// cleared; InitImportant, InitFlower and InitWeapon later overwrite both state and icon.
    /// </summary>
    private void InitItem_Inventory()
    {
        txt_InventoryTitle.text = JsonLoader.GetString(0, uiTextPath);
        txt_InventoryTitle.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_InventoryTitle.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        txt_ImportantTitle.text = JsonLoader.GetString(1, uiTextPath);
        txt_ImportantTitle.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_ImportantTitle.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        // Owned flowers are counted only to choose the flower title: row 2 when at least one is
        // enabled, row 4 when none is. For example, 0 of 6 owned gives row 4.
        int FlowerCount = 0;
        for (int i = 0; i < Singleton<StaticDataManager>.Instance.playerstatusdata.item_Flowerdata.Length; i++)
        {
            if (Singleton<StaticDataManager>.Instance.playerstatusdata.item_Flowerdata[i].b_ItemEnabled) FlowerCount++;
        }
        if (FlowerCount > 0)
        {
            txt_FlowerTitle.text = JsonLoader.GetString(2, uiTextPath);
        }
        else
        {
            txt_FlowerTitle.text = JsonLoader.GetString(4, uiTextPath);
        }
        txt_FlowerTitle.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_FlowerTitle.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        txt_WeaponTitle.text = JsonLoader.GetString(3, uiTextPath);
        txt_WeaponTitle.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_WeaponTitle.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
        txt_Back.text = JsonLoader.GetString(0, uiBackPath);
        txt_Back.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Back.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        for (int i = 0; i < this.Item_Important.Length; i++)
        {
            this.Item_Important[i].img_Icon.sprite = this.Item_Important[i].spr_Null;
            if (Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[i].b_ItemEnabled)
            {
                Item_Important[i].e_Itemstate = itemstate.Enabled;
            }
        }
        for (int i = 0; i < this.Item_Flower.Length; i++)
        {
            this.Item_Flower[i].img_Icon.sprite = this.Item_Flower[i].spr_Null;
        }

        for (int i = 0; i < this.Item_Weapon.Length; i++)
        {
            this.Item_Weapon[i].img_Icon.sprite = this.Item_Weapon[i].spr_Null;
            if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_WeaponEnabled[i].b_Enabled)
            {
                Item_Weapon[i].e_Itemstate = itemstate.Enabled;
            }
        }
        // Hides and then shows the sub-explain text again, so it is active when this method
        // returns.
        InitSubExplain();
        this.txt_SubExplain.gameObject.SetActive(true);
    }

    /// <summary>
    /// Used as a reset step that only hides the sub-explain line. Callers that want the line
    /// visible switch it back on immediately afterwards.
    /// </summary>
    private void InitSubExplain()
    {
        this.txt_SubExplain.gameObject.SetActive(false);
    }
    /// <summary>
    /// Sets each important slot to Enabled or Locked from Item_Importantdata. An enabled slot 0
    /// takes its icon from spr_PotionUpgrade130 at ItemSellerData.i_PotionLevel, so that array must
    /// cover every potion level. Other enabled slots use spr_Positive, and locked slots use
    /// spr_Null.
    /// </summary>
    private void InitImportant()
    {
        for (int i = 0; i < this.Item_Important.Length; i++)
        {
            if (Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[i].b_ItemEnabled)
            {
                Item_Important[i].e_Itemstate = itemstate.Enabled;
                if (i.Equals(0))
                {
                    this.Item_Important[i].img_Icon.sprite = spr_PotionUpgrade130[Singleton<ItemSellerData>.Instance.i_PotionLevel];
                }
                else
                {
                    this.Item_Important[i].img_Icon.sprite = this.Item_Important[i].spr_Positive;
                }
            }
            else
            {
                Item_Important[i].e_Itemstate = itemstate.Locked;
                this.Item_Important[i].img_Icon.sprite = this.Item_Important[i].spr_Null;
            }
        }
    }

    /// <summary>
    /// Flowers have two states only: Enabled with spr_Positive or Locked with spr_Null, chosen by
    /// item_Flowerdata[i].b_ItemEnabled.
    /// </summary>
    private void InitFlower()
    {
        for (int i = 0; i < this.Item_Flower.Length; i++)
        {
            if (Singleton<StaticDataManager>.Instance.playerstatusdata.item_Flowerdata[i].b_ItemEnabled)
            {
                Item_Flower[i].e_Itemstate = itemstate.Enabled;
                this.Item_Flower[i].img_Icon.sprite = this.Item_Flower[i].spr_Positive;
            }
            else
            {
                Item_Flower[i].e_Itemstate = itemstate.Locked;
                this.Item_Flower[i].img_Icon.sprite = this.Item_Flower[i].spr_Null;
            }
        }
    }

    /// <summary>
    /// Weapons have three states. A weapon not learned is Locked with spr_Null. A learned weapon
    /// whose index equals n_CurrentWeapon is Enabled with spr_Positive. Any other learned weapon is
    /// Disabled with spr_Negative. Example: weapons 0 and 1 learned and n_CurrentWeapon 1 make slot
    /// 0 Disabled and slot 1 Enabled.
    /// </summary>
    private void InitWeapon()
    {
        // Constant true, so the else-if below is taken for every learned weapon.
        bool b_SecWeaponEnabled = true;

        for (int i = 0; i < this.Item_Weapon.Length; i++)
        {
            bool temp_Enabled = Singleton<StaticDataManager>.Instance.playerstatusdata.b_WeaponEnabled[i].b_Enabled;

            // 잠김
            if (temp_Enabled == false)
            {
                this.Item_Weapon[i].img_Icon.sprite = this.Item_Weapon[i].spr_Null;
                Item_Weapon[i].e_Itemstate = itemstate.Locked;
            }
            else if (temp_Enabled == b_SecWeaponEnabled)
            {
                // 장착됨
                if (Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentWeapon == i)
                {
                    this.Item_Weapon[i].img_Icon.sprite = this.Item_Weapon[i].spr_Positive;
                    Item_Weapon[i].e_Itemstate = itemstate.Enabled;
                }
                // 배운 적 있는 무기
                else
                {
                    this.Item_Weapon[i].img_Icon.sprite = this.Item_Weapon[i].spr_Negative;
                    Item_Weapon[i].e_Itemstate = itemstate.Disabled;
                }
            }
        }
    }

    #endregion

    #region Explain

    /// <summary>
    /// Puts the description panel into its empty state. The default sprite is hidden with a clear
    /// color, the default name and text for the current language are shown, and sub-explain and
    /// flavor are emptied. Fonts and white color are applied, and the explanation object is shown
    /// in place of the data panel.
    /// </summary>
    private void InitExplain()
    {
        this.img_Explain.sprite = spr_Explain_Default;
        this.img_Explain.color = Color.clear;
        this.txt_ExplainName.text = str_ExplainName_Default[(int)Singleton<OptionManager>.Instance.langType];
        this.txt_ExplainName.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        this.txt_ExplainName.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        this.txt_Explain.text = str_Explain_Default[(int)Singleton<OptionManager>.Instance.langType];
        this.txt_Explain.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        this.txt_Explain.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        this.txt_SubExplain.text = string.Empty;
        this.txt_SubExplain.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        this.txt_SubExplain.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        this.txt_Flavor.text = string.Empty;
        this.txt_Flavor.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        this.txt_Flavor.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        ExplainObj.SetActive(true);
        DataObj.SetActive(false);
    }

    /// <summary>
    /// Fills the description panel for the highlighted slot of the first active item selecter,
    /// checked as important, flower, weapon. Null or Locked slots, and the case where no item
    /// selecter is active, fall back to InitExplain. Fonts are reapplied at the end on every path,
    /// so a language change takes effect on the next call.
    /// </summary>
    public void SetExplain()
    {
        if (this.selecter_Important.gameObject.active)
        {
            if (Item_Important[selecter_Important.n_Selected_X].e_Itemstate == itemstate.Null || Item_Important[selecter_Important.n_Selected_X].e_Itemstate == itemstate.Locked)
            {
                InitExplain();
                InitSubExplain();
            }
            else
            {
                // Generic per-slot content is written first; the switch below overrides it for
                // slots that have upgrade levels or extra lines.
                this.img_Explain.sprite = spr_ExplainImportantItem[selecter_Important.n_Selected_X];
                this.img_Explain.color = Color.white;
                this.txt_ExplainName.text = JsonLoader.GetString(selecter_Important.n_Selected_X, ImportantNamePath);
                this.txt_Explain.text = JsonLoader.GetString(selecter_Important.n_Selected_X, ImportantExplainPath);
                this.txt_Flavor.text = JsonLoader.GetString(selecter_Important.n_Selected_X, ImportantFlavorPath);
                // Cleared here so that slots 5 and 6, which show the sub-explain object without
                // setting its text, show it empty.
                this.txt_SubExplain.text = null;
                ExplainObj.SetActive(true);
                DataObj.SetActive(false);
                switch (selecter_Important.n_Selected_X)
                {
                    
                    // 물약
                    case 0:
                        int temp_PotionLv = 0;
                        // This level indexes spr_PotionUpgrade and all four PotionUp text tables,
                        // so each of them needs an entry per level.
                        temp_PotionLv = Singleton<ItemSellerData>.Instance.GetPotionLevel();
                        this.img_Explain.sprite = spr_PotionUpgrade[temp_PotionLv];
                        this.txt_ExplainName.text = JsonLoader.GetString(temp_PotionLv, PotionUpNamePath);
                        this.txt_Explain.text = JsonLoader.GetString(temp_PotionLv, PotionUpExplainPath);
                        this.txt_Flavor.text = JsonLoader.GetString(temp_PotionLv, PotionUpFlavorPath);

                        InitSubExplain();
                        this.txt_SubExplain.gameObject.SetActive(true);
                        // Appends the stock as current/max from Item_Importantdata[0]. For
                        // example, current 3 and max 5 give the row text followed by 3/5.
                        this.txt_SubExplain.text = JsonLoader.GetString(temp_PotionLv, PotionUpSubExplainPath) + Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_CurrentItem + "/" + Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_MaxItem;
                        // Called after the text is complete, so KeyResource.CheckKeymap receives
                        // the whole string.
                        Singleton<KeyResource>.Instance.CheckKeymap(txt_SubExplain);
                        break;
                    // 맵 아이템
                    case 1:
                        InitSubExplain();
                        this.txt_SubExplain.gameObject.SetActive(true);
                        this.txt_SubExplain.text = JsonLoader.GetString(selecter_Important.n_Selected_X, ImportantSubExplainPath);
                        Singleton<KeyResource>.Instance.CheckKeymap(txt_SubExplain);
                        break;
                    // 지도 상점 해금
                    case 2:
                        // Counts chapters 0 to 9 that pass CheckChapterDetail. The result, 0 to
                        // 10, is the map upgrade level; chapters 0, 1 and 4 passing gives level 3.
                        int temp_LvCount = 0;
                        for (int i = 0; i < 10; i++)
                        {
                            if (Singleton<MapSellerManager>.Instance.CheckChapterDetail(i))
                            {
                                temp_LvCount += 1;
                            }
                        }
                        this.img_Explain.sprite = spr_MapUpgrade[temp_LvCount];
                        this.txt_ExplainName.text = JsonLoader.GetString(temp_LvCount, MapUpNamePath);
                        this.txt_Explain.text = JsonLoader.GetString(temp_LvCount, MapUpExplainPath);
                        this.txt_Flavor.text = JsonLoader.GetString(temp_LvCount, MapUpFlavorPath);
                        
                        InitSubExplain();
                        this.txt_SubExplain.gameObject.SetActive(true);
                        this.txt_SubExplain.text = JsonLoader.GetString(temp_LvCount, MapUpSubExplainPath);
                        Singleton<KeyResource>.Instance.CheckKeymap(txt_SubExplain);
                        break;

                    // 정보
                    case 3:
                        // Statistics slot: SetData fills the data labels, and the data panel
                        // replaces the explanation panel.
                        SetData();
                        ExplainObj.SetActive(false);
                        DataObj.SetActive(true);
                        break;
                    // 추적
                    case 4:
                        int temp_FugitiveLv = 0;
                        // Used as the upgrade level for the sprite and for all five Thurible text
                        // tables.
                        temp_FugitiveLv = Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[4].n_CurrentItem;
                        this.img_Explain.sprite = spr_ThuribleUpgrade[temp_FugitiveLv];
                        this.txt_ExplainName.text = JsonLoader.GetString(temp_FugitiveLv, ThuribleUpNamePath);
                        this.txt_Explain.text = JsonLoader.GetString(temp_FugitiveLv, ThuribleUpExplainPath);
                        this.txt_Flavor.text = JsonLoader.GetString(temp_FugitiveLv, ThuribleUpFlavorPath);

                        InitSubExplain();
                        this.txt_SubExplain.gameObject.SetActive(true);
                        // Builds two lines: the first row text followed by [fugitive count/max],
                        // then the second row text followed by [receiving count]. For example,
                        // counts 2, 5 and 1 give [2/5] and [1].
                        this.txt_SubExplain.text = JsonLoader.GetString(temp_FugitiveLv, ThuribleUpSubExplainPath) + " [" + Singleton<UserData_WorldMap>.Instance.runnerFugitiveData.Count + "/" + Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxFugitve + "]\n" + JsonLoader.GetString(temp_FugitiveLv, ThuribleUpSubExplainPath2) + " [" + Singleton<UserData_WorldMap>.Instance.GetFugitiveReceiveRunnerCount() + "]";
                        Singleton<KeyResource>.Instance.CheckKeymap(txt_SubExplain);
                        break;
                    // 특산품
                    case 5:
                        // Slots 5 and 6 show the sub-explain object with the empty text set above.
                        InitSubExplain();
                        this.txt_SubExplain.gameObject.SetActive(true);                       
                        break;
                    // 버튼
                    case 6:
                        InitSubExplain();
                        this.txt_SubExplain.gameObject.SetActive(true);                       
                        break;
                    // Any slot index above 6 leaves the sub-explain line hidden.
                    default:
                        InitSubExplain();                   
                        break;
                }
            }
        }
        else if(this.selecter_Flower.gameObject.active)
        {
            if (Item_Flower[selecter_Flower.n_Selected_X].e_Itemstate == itemstate.Null || Item_Flower[selecter_Flower.n_Selected_X].e_Itemstate == itemstate.Locked)
            {
                InitExplain();
                InitSubExplain();
            }
            else
            {
                // Flower descriptions use the slot's own spr_Positive as the image and the slot
                // index as the row for name, text and flavor. No CheckKeymap pass is made in this
                // branch.
                this.img_Explain.sprite = Item_Flower[selecter_Flower.n_Selected_X].spr_Positive;
                this.img_Explain.color = Color.white;
                this.txt_ExplainName.text = JsonLoader.GetString(selecter_Flower.n_Selected_X, FlowerNamePath);
                this.txt_Explain.text = JsonLoader.GetString(selecter_Flower.n_Selected_X, FlowerExplainPath);
                InitSubExplain();
                this.txt_SubExplain.gameObject.SetActive(true);
                this.txt_Flavor.text = JsonLoader.GetString(selecter_Flower.n_Selected_X, FlowerFlavorPath);
            }            
        }
        else if(this.selecter_Weapon.gameObject.active)
        {
            if (Item_Weapon[selecter_Weapon.n_Selected_X].e_Itemstate == itemstate.Null || Item_Weapon[selecter_Weapon.n_Selected_X].e_Itemstate == itemstate.Locked)
            {
                InitExplain();
                InitSubExplain();
            }
            else
            {
                // Weapon image, name, text and sub-explain all come from the slot index. Both
                // texts then pass through CheckKeymap before the sub-explain is trimmed below.
                this.img_Explain.sprite = spr_ExplainWeaponItem[selecter_Weapon.n_Selected_X];
                this.img_Explain.color = Color.white;
                this.txt_ExplainName.text = JsonLoader.GetString(selecter_Weapon.n_Selected_X, WeaponNamePath);
                this.txt_Explain.text = JsonLoader.GetString(selecter_Weapon.n_Selected_X, WeaponExplainPath);
                InitSubExplain();
                this.txt_SubExplain.gameObject.SetActive(true);
                this.txt_SubExplain.text = JsonLoader.GetString(selecter_Weapon.n_Selected_X, WeaponSubExplainPath);
                Singleton<KeyResource>.Instance.CheckKeymap(txt_Explain);
                Singleton<KeyResource>.Instance.CheckKeymap(txt_SubExplain);

                // The sub-explain line is kept only while ability 7 is enabled. If weapon 1 is not
                // learned, everything from the first newline on is removed and the first line
                // stays. The row text must contain a newline, because Remove with an index of -1
                // throws.
                if (StaticDataManager.Instance.playerstatusdata.b_AbilityEnabled[7].b_Enabled)
                {
                    if(!StaticDataManager.Instance.playerstatusdata.b_WeaponEnabled[1].b_Enabled)
                    {
                        txt_SubExplain.text = txt_SubExplain.text.Remove(txt_SubExplain.text.IndexOf("\n"));
                    }
                    else
                    {
                        // With a pad connected, everything from <OnlyKeyboard> to the end is
                        // dropped; otherwise only the marker is removed. For example,
                        // A\nB<OnlyKeyboard>C becomes A\nB with a pad and A\nBC without one. In
                        // the pad case the marker must be present, for the same IndexOf reason.
                        if (Singleton<KeyMappingManager>.Instance.ConnectPad())
                        {
                            txt_SubExplain.text = txt_SubExplain.text.Remove(txt_SubExplain.text.IndexOf("<OnlyKeyboard>"));
                        }
                        else
                        {
                            txt_SubExplain.text = txt_SubExplain.text.Replace("<OnlyKeyboard>", string.Empty);
                        }
                    }
                }
                else
                {
                    this.txt_SubExplain.text = string.Empty;
                }
                
                
                // Flavor is read last and is not affected by the ability checks above.
                this.txt_Flavor.text = JsonLoader.GetString(selecter_Weapon.n_Selected_X, WeaponFlavorPath);
            }
        }
        else
        {
            // No item selecter is active, as on the category list or after SetSelecter_Action has
            // hidden it.
            InitExplain();
            InitSubExplain();
        }


        // Applied on every path, including after InitExplain, which already set the same fonts.
        this.txt_ExplainName.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        this.txt_Explain.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        this.txt_SubExplain.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        this.txt_Flavor.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);

    }

    #endregion

    #region Data

    /// <summary>
    /// Fills the statistics panel. Percentages use ToString("00"), which rounds to a whole number
    /// and pads to two digits, so 7.4 shows 07 and 100 shows 100. Rows with no progress show
    /// PlayDataPath row 0 and blank value and percent texts. Fonts and colors for every label are
    /// set at the end.
    /// </summary>
    private void SetData()
    {
        txt_Data_Title.text = JsonLoader.GetString(3, ImportantNamePath);

        txt_Data_PlayTime_Name.text = JsonLoader.GetString(0, PlayDataPath);
        // The play time value is always left empty here.
        txt_Data_PlayTime_Data.text = string.Empty;

        txt_Data_Explored_Name.text = JsonLoader.GetString(2, PlayDataPath);

        int temp_Explored = Singleton<UserData_WorldMap>.Instance.playerVisitMap.Count;
        int temp_ExploredMax = Singleton<WorldMapUI>.Instance.n_MaxMapCount;
        // Visited map count over WorldMapUI.n_MaxMapCount as a percentage; 12 of 48 gives 25.
        // Float division means a zero maximum does not throw.
        txt_Data_Explored_Data.text = (System.Convert.ToSingle(temp_Explored)/ System.Convert.ToSingle(temp_ExploredMax)*100).ToString("00");
        txt_Data_Explored_Percent.text = "%";

        int temp_Tomb = Singleton<Manager_NPCProgress>.Instance.GetFindedTombCount();
        int temp_TombMax = Singleton<Manager_NPCProgress>.Instance.GetTombMaxCount();
        // The tomb row shows found over max only once at least one tomb has been found; 3 of 12
        // gives 25.
        if (temp_Tomb > 0)
        {           
            txt_Data_Tomb_Name.text = JsonLoader.GetString(3, PlayDataPath);
            txt_Data_Tomb_Data.text = (System.Convert.ToSingle(temp_Tomb)/ System.Convert.ToSingle(temp_TombMax)*100).ToString("00");
            txt_Data_Tomb_Percent.text = "%";
        }
        else
        {
            txt_Data_Tomb_Name.text = JsonLoader.GetString(0, PlayDataPath);
            txt_Data_Tomb_Data.text = string.Empty;
            txt_Data_Tomb_Percent.text = string.Empty;
        }
        

        // Whether the fugitive row is filled depends on important item 4 being enabled, not on the
        // counts.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[4].b_ItemEnabled)
        {
            txt_Data_Fugitive_Name.text = JsonLoader.GetString(4, PlayDataPath);
            float temp_FugitiveMax = Singleton<UserData_WorldMap>.Instance.runnerFugitiveData.Count + Singleton<UserData_WorldMap>.Instance.runnerReceiveData.Count;
            float temp_FugitiveCompleteMax = 100f;
            // The sum is divided by 100 and multiplied by 100, so the shown number equals the sum
            // of fugitive and receiving counts; 4 and 3 show 07.
            txt_Data_Fugitive_Data.text = (temp_FugitiveMax / temp_FugitiveCompleteMax * 100f).ToString("00");
            txt_Data_Fugitive_Percent.text = "%";
        }
        else
        {
            txt_Data_Fugitive_Name.text = JsonLoader.GetString(0, PlayDataPath);
            txt_Data_Fugitive_Data.text = string.Empty;
            txt_Data_Fugitive_Percent.text = string.Empty;
        }
        

        if (Singleton<UserData_WorldMap>.Instance.secretAreaData.Count > 0)
        {
            txt_Data_Secret_Name.text = JsonLoader.GetString(5, PlayDataPath);
            float temp_SecretMax = 100f;
            // Same arithmetic as the fugitive row: the shown number equals the secretAreaData
            // count, so 12 areas show 12.
            txt_Data_Secret_Data.text = (System.Convert.ToSingle(Singleton<UserData_WorldMap>.Instance.secretAreaData.Count) / temp_SecretMax * 100f).ToString("00");
            txt_Data_Secret_Percent.text = "%";
        }
        else
        {
            txt_Data_Secret_Name.text = JsonLoader.GetString(0, PlayDataPath);
            txt_Data_Secret_Data.text = string.Empty;
            txt_Data_Secret_Percent.text = string.Empty;
        }

        txt_Data_Title.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_Title.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        txt_Data_PlayTime_Name.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_PlayTime_Name.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        txt_Data_PlayTime_Data.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_PlayTime_Data.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        txt_Data_Explored_Name.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_Explored_Name.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        txt_Data_Explored_Data.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_Explored_Data.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        txt_Data_Explored_Percent.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_Explored_Percent.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        txt_Data_Tomb_Name.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_Tomb_Name.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        txt_Data_Tomb_Data.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_Tomb_Data.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        txt_Data_Tomb_Percent.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_Tomb_Percent.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        txt_Data_Fugitive_Name.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_Fugitive_Name.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        txt_Data_Fugitive_Data.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_Fugitive_Data.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        txt_Data_Fugitive_Percent.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_Fugitive_Percent.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        txt_Data_Secret_Name.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_Secret_Name.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        txt_Data_Secret_Data.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_Secret_Data.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        txt_Data_Secret_Percent.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Data_Secret_Percent.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
    }
    #endregion

    /// <summary>
    /// Casts the slot number to e_WeaponType and equips it only when the player type is Lilly; for
    /// other types nothing happens. While b_BlockedChangeWeapon is set, iTween shakes the
    /// selecter's current item by 2 units on each axis for half a second instead of equipping. Slot
    /// icons are not rebuilt here; InitWeapon does that on the next SetSelecter_Inventory or
    /// InitAll.
    /// </summary>
    public void ChangeWeapon(int _WeaponNo)
    {
        e_WeaponType temp_EquipWeaponType = (e_WeaponType)_WeaponNo;
        if (Singleton<PlayerBase>.Instance._Mover.playertype == PlayerMover.PlayerType.Lilly)
        {
            if (Singleton<PlayerBase>.Instance._Status.b_BlockedChangeWeapon)
            {
                iTween.ShakePosition(selecter_Weapon.Current, new Vector3(2f, 2f, 2f), .5f);
            }
            else
            {
                Singleton<PlayerBase>.Instance._Status.SetWeaponEquiped(temp_EquipWeaponType);
            }
        }
    }

}

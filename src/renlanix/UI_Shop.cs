/*
 * Runs an in-game shop that sells potion, max HP and max MP upgrades, chapter maps and
 * inspector-priced entries through two UIArrowSelecter menus: sel_Items lists the goods with a
 * back button on row 0, and sel_Buy confirms a purchase. initItem rebuilds the selector rows and,
 * through SetItems and GetEnabled, works out from ItemSellerData levels and MapSellerManager
 * chapter flags which rows are still for sale, with their prices and sprites. SetExplain fills the
 * description area for the highlighted row. GetItem checks coins, applies and saves a purchase,
 * then rebuilds every row. Opening and closing pause or resume time, hand the back button to this
 * panel and block or restore player control.
 */
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using TMPro;

public class UI_Shop : MonoBehaviour
{
    #region Const Text

    /// <summary>
    /// Keys passed to JsonLoader.GetString with an index: the upgrade keys are read with the
    /// current upgrade level, the map keys with the entry's n_ItemNo, and the sold-out key with
    /// index 0.
    /// </summary>
    private const string Shop_PotionUpNamePath = "ShopUI/jsonShopPotionUpName";
    private const string Shop_PotionUpExplainPath = "ShopUI/jsonShopPotionUpExplain";
    private const string Shop_PotionUpFlavorPath = "ShopUI/jsonShopPotionUpFlavor";
    private const string Shop_HPMaxUpNamePath = "ShopUI/jsonShopHPMaxUpName";
    private const string Shop_HPMaxUpExplainPath = "ShopUI/jsonShopHPMaxUpExplain";
    private const string Shop_HPMaxUpFlavorPath = "ShopUI/jsonShopHPMaxUpFlavor";
    private const string Shop_MPMaxUpNamePath = "ShopUI/jsonShopMPMaxUpName";
    private const string Shop_MPMaxUpExplainPath = "ShopUI/jsonShopMPMaxUpExplain";
    private const string Shop_MPMaxUpFlavorPath = "ShopUI/jsonShopMPMaxUpFlavor";
    private const string Shop_MapNamePath = "ShopUI/jsonShopMapName";
    private const string Shop_MapExplainPath = "ShopUI/jsonShopMapExplain";
    private const string Shop_MapFlavorPath = "ShopUI/jsonShopMapFlavor";
    private const string Shop_SoldOutNamePath = "ShopUI/jsonShopSoldOut";

    #endregion

    public GameObject ShopPanel;
    public GameObject BuyPanel;
    /// <summary>
    /// Item list selector; GetEnabled binds its vertical rows with row 0 as the back button and row
    /// i showing shopitem[i - 1].
    /// </summary>
    public UIArrowSelecter sel_Items;
    /// <summary>
    /// Confirmation selector, shown by OnShopBuySel while BuyPanel is open.
    /// </summary>
    public UIArrowSelecter sel_Buy;
    public GameObject btn_Back;
    
    /// <summary>
    /// Row objects bound to selector rows 1 and up, one per shopitem entry; entries past
    /// shopitem.Length are hidden together with the background at the same index, so background
    /// must be at least as long as this array.
    /// </summary>
    [Tooltip("건드리지 마세요")]
    public GameObject[] tmpitems;
    public GameObject[] background;
    /// <summary>
    /// Indexed by the current upgrade level, so each upgrade array needs an entry for every level
    /// at which that upgrade is still for sale.
    /// </summary>
    public Sprite[] spr_PotionUp;
    public Sprite[] spr_HPMaxUp;
    public Sprite[] spr_MPMaxUp;
    /// <summary>
    /// Indexed by a map entry's n_ItemNo.
    /// </summary>
    public Sprite[] spr_Map;

    //Explain Sprites
    public Sprite[] spr_Explain_PotionUp;
    /// <summary>
    /// For each upgrade, the explain image follows the level only when its array holds more than
    /// two sprites; with one or two, element 0 is shown at every level (see SetExplain).
    /// </summary>
    public Sprite[] spr_Explain_HPMaxUp;
    public Sprite[] spr_Explain_MPMaxUp;
    public Sprite[] spr_Explain_Map;

    bool isOn;
    public enum ShopItemType
    {
        Map,
        BasicShop,
        WeaponUpgrade,
    }
    /// <summary>
    /// Shop entry set up in the inspector. For BasicShop, n_ItemNo 0, 1 and 2 select the potion,
    /// max HP and max MP upgrades; for Map it is the chapter number passed to MapSellerManager and
    /// the index into the map sprite arrays.
    /// </summary>
    [System.Serializable]
    public struct ShopItems
    {
        [Tooltip("인스펙터에서 구분하기용 이름 (코드에는 필요없음)")]
        public string str_NameforInspector;
        /// <summary>
        /// b_AfterSell is true once an entry is sold out. GetEnabled recomputes it for BasicShop
        /// and Map entries, so only WeaponUpgrade entries keep the inspector value.
        /// </summary>
        [Header("구매하기 위한 정보")]
        [Tooltip("언어 설정용으로 개수 맞추기")]
        public bool b_AfterSell;
        [Header("구매되는 아이템의 정보")]
        public ShopItemType itemtype;
        public int n_ItemNo;
        /// <summary>
        /// Overwritten in GetEnabled for active BasicShop and Map rows and set to 99999 for
        /// inactive rows; only other active types use the inspector value.
        /// </summary>
        public int n_Price;
        public Image img_Shop;
        public Image img_Coin;
        public TextMeshProUGUI txt_Price;


    }
    [Header("--------------------------")]
    public ShopItems[] shopitem;
    [Header("Explain")]
    public TextMeshProUGUI txt_ExplainName;
    public Image img_Explain;
    public TextMeshProUGUI txt_ExplainData;
    public TextMeshProUGUI txt_ExplainFlavor;
    /// <summary>
    /// Indexed by (int)langType, so it needs one entry per language type.
    /// </summary>
    public string[] str_ExplainDefaultName;
    public Sprite spr_ExplainDefault;
    public Sprite spr_SoldOut;
    public TextMeshProUGUI txt_CurrentCoin;

    #region SFX
    /// <summary>
    /// FMOD event paths, played through PlayAudio.
    /// </summary>
    string SFX_BuySuccess = "event:/SFX/UI_MENU/sfx_shop_buy";
    string SFX_BuyFailed = "event:/SFX/UI_MENU/sfx_shop_failed";
    #endregion
    /// <summary>
    /// Size given to each active item image in GetEnabled.
    /// </summary>
    private Vector2 v_130 = Vector2.one * 130;
    /// <summary>
    /// Rows are built while both selectors are inactive, so nothing can be navigated until
    /// OnShopPanel shows the list.
    /// </summary>
    void Start()
    {
        sel_Items.gameObject.SetActive(false);
        initItem();
        sel_Buy.gameObject.SetActive(false);
    }
    /// <summary>
    /// Allocates one selector row per shop entry plus the back-button row, and a fresh b_Actived
    /// array that starts all false, then fills the rows through SetItems. Because the array is
    /// replaced, any active flags set before this call are discarded.
    /// </summary>
    void initItem()
    {
        sel_Items.SelObj_Vertical = new UIArrowSelecter.SelObjs[shopitem.Length + 1];
        sel_Items.SelObj_Vertical[0].SelObj_Horizontal = new GameObject[1];
        sel_Items.SelObj_Vertical[0].SelObj_Horizontal[0] = btn_Back;
        sel_Items.b_Actived = new bool[shopitem.Length + 1];
        SetItems();
    }

    /// <summary>
    /// Rows 1..n must be bound to tmpitems before sel_Items.InitDefault runs. The first loop reads
    /// current and max upgrade levels, or chapter flags for maps, to set b_AfterSell and the
    /// matching b_Actived flag. The second loop then gives each active row its price, sprite and
    /// coin icon, and blanks each inactive row as sold out.
    /// </summary>
    public void GetEnabled()
    {
        SetSelItemActive(0, true);
        for (int i = 1; i < sel_Items.SelObj_Vertical.Length; i++)
        {
            sel_Items.SelObj_Vertical[i].SelObj_Horizontal = new GameObject[1];
            sel_Items.SelObj_Vertical[i].SelObj_Horizontal[0] = tmpitems[i - 1];
        }
        sel_Items.InitDefault();

        //일단 잠금해제 먼저 하기
        for (int i = 0; i < shopitem.Length; i++)
        {
            // The level switch runs for every entry, but only BasicShop entries use the result; an
            // n_ItemNo outside 0 to 2 leaves both values at 0.
            int currentLv = 0;
            int maxLv = 0;
            switch (shopitem[i].n_ItemNo)
            {
                case 0:
                    currentLv = Singleton<ItemSellerData>.Instance.GetPotionLevel();
                    maxLv = Singleton<ItemSellerData>.Instance.GetPotionMaxLevel;
                    break;
                case 1:
                    currentLv = Singleton<ItemSellerData>.Instance.GetHPLevel();
                    maxLv = Singleton<ItemSellerData>.Instance.GetHPMaxLevel;
                    break;
                case 2:
                    currentLv = Singleton<ItemSellerData>.Instance.GetMPLevel();
                    maxLv = Singleton<ItemSellerData>.Instance.GetMPMaxLevel;
                    break;
                default:
                    break;
            }
            if (shopitem[i].itemtype == ShopItemType.BasicShop)
            {                
                // The upgrade stays on sale while CustomMath.AisBiggerThanB(maxLv - 1, currentLv)
                // holds; otherwise it is marked sold and its row disabled. Because this is
                // recomputed from levels, an upgrade that GetItem marked as sold is offered again
                // at its next level whenever this check still holds.
                if (CustomMath.AisBiggerThanB((maxLv - 1), currentLv))
                {
                    shopitem[i].b_AfterSell = false;
                    SetSelItemActive(i + 1, true);
                }
                else
                {
                    shopitem[i].b_AfterSell = true;
                    SetSelItemActive(i + 1, false);
                }
            }
            // A map counts as sold once MapSellerManager.CheckChapterDetail returns true for its
            // chapter, the flag GetItem sets through ChangeChapterDetail.
            if (shopitem[i].itemtype == ShopItemType.Map)
            {
                //지도파는 순서용
                if(Singleton<MapSellerManager>.Instance.CheckChapterDetail(shopitem[i].n_ItemNo))
                {
                    shopitem[i].b_AfterSell = true;
                    SetSelItemActive(i + 1, false);

                }
                else
                {
                    shopitem[i].b_AfterSell = false;
                    SetSelItemActive(i + 1, true);
                }



            }
        }
        // Second pass over the selector rows, reading the b_Actived flags set in the first pass.
        for (int i = 1; i < sel_Items.SelObj_Vertical.Length; i++)
        {
            if (sel_Items.b_Actived[i])
            {
                if (shopitem[i - 1].itemtype == ShopItemType.BasicShop)
                {
                    int currency = 0;
                    switch (shopitem[i - 1].n_ItemNo)
                    {
                        case 0:
                            currency = Singleton<ItemSellerData>.Instance.GetPotionPrice();
                            shopitem[i - 1].img_Shop.rectTransform.sizeDelta = v_130;
                            // The sprite index is the current level, so spr_PotionUp and its HP
                            // and MP counterparts must be longer than the highest level still for
                            // sale.
                            shopitem[i - 1].img_Shop.sprite = spr_PotionUp[Singleton<ItemSellerData>.Instance.GetPotionLevel()];
                            break;
                        case 1:
                            currency = Singleton<ItemSellerData>.Instance.GetHPMaxPrice();
                            shopitem[i - 1].img_Shop.rectTransform.sizeDelta = v_130;
                            shopitem[i - 1].img_Shop.sprite = spr_HPMaxUp[Singleton<ItemSellerData>.Instance.GetHPLevel()];
                            break;
                        case 2:
                            currency = Singleton<ItemSellerData>.Instance.GetMPMaxPrice();
                            shopitem[i - 1].img_Shop.rectTransform.sizeDelta = v_130;
                            shopitem[i - 1].img_Shop.sprite = spr_MPMaxUp[Singleton<ItemSellerData>.Instance.GetMPLevel()];
                            break;
                        default:
                            break;
                    }
                    shopitem[i - 1].n_Price = currency;
                    shopitem[i - 1].txt_Price.text = currency.ToString();
                    shopitem[i - 1].txt_Price.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
                }
                else if (shopitem[i - 1].itemtype == ShopItemType.Map)
                {
                    int currency = 0;
                    // Map prices come from MapSellerManager per chapter, not from the inspector.
                    currency = Singleton<MapSellerManager>.Instance.CheckMapPrice(shopitem[i - 1].n_ItemNo);
                    shopitem[i - 1].n_Price = currency;
                    shopitem[i - 1].img_Shop.rectTransform.sizeDelta = v_130;
                    shopitem[i - 1].img_Shop.sprite = spr_Map[shopitem[i - 1].n_ItemNo];
                    shopitem[i - 1].txt_Price.text = currency.ToString();
                    shopitem[i - 1].txt_Price.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
                    shopitem[i - 1].txt_Price.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
                }
                else
                {
                    // Other item types keep the price set in the inspector.
                    shopitem[i - 1].img_Shop.rectTransform.sizeDelta = v_130;
                    shopitem[i - 1].txt_Price.text = shopitem[i - 1].n_Price.ToString();
                    shopitem[i - 1].txt_Price.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
                    shopitem[i - 1].txt_Price.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
                }
                shopitem[i - 1].img_Coin.gameObject.SetActive(true);
            }
            else
            {
                shopitem[i - 1].txt_Price.text = string.Empty;
                shopitem[i - 1].txt_Price.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
                shopitem[i - 1].txt_Price.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
                // Sentinel price for an inactive row. GetItem compares coins against n_Price, so
                // this row passes that check only when the player holds at least 99999 coins.
                shopitem[i - 1].n_Price = 99999;
                shopitem[i - 1].img_Shop.sprite = spr_SoldOut;
                shopitem[i - 1].img_Coin.gameObject.SetActive(false);
            }
            
        }
        
        
    }
    /// <summary>
    /// Runs GetEnabled, then copies each b_AfterSell into the row's active flag. For BasicShop and
    /// Map this repeats what GetEnabled set; for other types this is where the flag is set. It then
    /// shows one tmpitem and background per shop entry and hides the rest.
    /// </summary>
    void SetItems()
    {

        GetEnabled();
        for (int i = 1; i < shopitem.Length + 1; i++)
        {
            if (!shopitem[i - 1].b_AfterSell)
            {
                SetSelItemActive(i, true);

            }
            else
            {
                SetSelItemActive(i, false);

            }
        }
        for (int i = 0; i < tmpitems.Length; i++)
        {
            // A tmpitem with no matching shop entry is hidden together with its background.
            if (i > shopitem.Length - 1)
            {
                tmpitems[i].gameObject.SetActive(false);
                background[i].gameObject.SetActive(false);
            }
            else
            {
                tmpitems[i].gameObject.SetActive(true);
                SetTmpItems(i);
                background[i].gameObject.SetActive(true);
            }

        }
    }
    #region PlayingOn

    /// <summary>
    /// Waits 0.1 s of scaled time before putting the player back in play and unblocking input.
    /// </summary>
    IEnumerator PlayingOnCoroutine()
    {

        yield return new WaitForSeconds(0.1f);
        Singleton<PlayerBase>.Instance.PlayingOn();
        Singleton<PlayerBase>.Instance.UnBlockInput();
    }
    #endregion
    /// <summary>
    /// Pauses time through TimeManager, registers OffShopPanel as the back-button exit and takes
    /// the player out of play, then shows the item list with the buy panel hidden. The back-button
    /// registration happens only when a PlayerBase instance exists.
    /// </summary>
    public void OnShopPanel()
    {
        if (Singleton<TimeManager>.Instance)
        {
            Singleton<TimeManager>.Instance.StopTimeScale();
        }

        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<BackButtonActionScript>.Instance.SetExitFuntions(this.OffShopPanel);
            Singleton<PlayerBase>.Instance.PlayingOff();
        }

        isOn = true;
        ShopPanel.SetActive(true);
        sel_Items.gameObject.SetActive(true);
        BuyPanel.SetActive(false);
        sel_Buy.gameObject.SetActive(false);

        Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.SetPos_Big();
    }
    /// <summary>
    /// Reverses OnShopPanel. Time resumes, the back-button exit is removed, and the player is put
    /// back in play with input blocked and the attack and jump pressed flags cleared.
    /// PlayingOnCoroutine unblocks input 0.1 s later. initItem rebuilds the rows before the panels
    /// are hidden.
    /// </summary>
    public void OffShopPanel()
    {
        if (Singleton<TimeManager>.Instance)
        {
            Singleton<TimeManager>.Instance.ResumePlay();
        }
        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<BackButtonActionScript>.Instance.RemovePop(this.OffShopPanel);

            Singleton<PlayerBase>.Instance.PlayingOn();
            Singleton<PlayerBase>.Instance.BlockInPut();
            Singleton<PlayerBase>.Instance.b_Keypressed_Attack = false;
            Singleton<PlayerBase>.Instance.b_Keypressed_Jump = false;
            StartCoroutine(PlayingOnCoroutine());
        }
        isOn = false;
        initItem();
        ShopPanel.SetActive(false);
        sel_Items.gameObject.SetActive(false);
        BuyPanel.SetActive(false);
        sel_Buy.gameObject.SetActive(false);

        Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain.OffAll();
    }
    /// <summary>
    /// Explain view for the back-button row: the localized default name, the default sprite, empty
    /// body texts, and the current coin count, which is refreshed only on this path.
    /// </summary>
    void SetExplainDefault()
    {
        txt_ExplainName.text = str_ExplainDefaultName[(int)Singleton<OptionManager>.Instance.langType];
        txt_ExplainName.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_ExplainName.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        img_Explain.sprite = spr_ExplainDefault;

        txt_ExplainData.text = string.Empty;
        txt_ExplainData.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_ExplainData.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        txt_ExplainFlavor.text = string.Empty;
        txt_ExplainFlavor.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_ExplainFlavor.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        txt_CurrentCoin.text = Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentCoin.ToString();
        txt_CurrentCoin.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_CurrentCoin.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
    }
    /// <summary>
    /// Updates the explain area for the row highlighted in sel_Items. Row 0, and types other than
    /// BasicShop and Map, use the default view. For every other row, fonts and colors are applied
    /// again afterwards.
    /// </summary>
    public void SetExplain()
    {
        if (sel_Items.n_Selected_Y == 0)
        {
            SetExplainDefault();
        }
        else
        {
            if (shopitem[sel_Items.n_Selected_Y - 1].itemtype == ShopItemType.BasicShop)
            {
                // The case is picked by row position rather than n_ItemNo, so the first three shop
                // entries must be the potion, max HP and max MP upgrades in that order; a
                // BasicShop entry at a later position leaves the texts unchanged.
                switch (sel_Items.n_Selected_Y - 1)
                {
                    case 0:
                        if (!Singleton<ItemSellerData>.Instance.PotionIsMaxLevel())
                        {
                            txt_ExplainName.text = JsonLoader.GetString(Singleton<ItemSellerData>.Instance.GetPotionLevel(), Shop_PotionUpNamePath);
                            txt_ExplainData.text = JsonLoader.GetString(Singleton<ItemSellerData>.Instance.GetPotionLevel(), Shop_PotionUpExplainPath);
                            txt_ExplainFlavor.text = JsonLoader.GetString(Singleton<ItemSellerData>.Instance.GetPotionLevel(), Shop_PotionUpFlavorPath);
                            // With three or more sprites the image follows the level, so level 1
                            // shows element 1; with one or two sprites it always shows element 0.
                            if (spr_Explain_PotionUp.Length > (2))
                            {
                                img_Explain.sprite = spr_Explain_PotionUp[Singleton<ItemSellerData>.Instance.GetPotionLevel()];
                            }
                            else
                            {
                                img_Explain.sprite = spr_Explain_PotionUp[0];
                            }
                        }
                        else
                        {
                            // At max level the row shows the sold-out name read at index 0, empty
                            // body texts and the sold-out sprite.
                            txt_ExplainName.text = JsonLoader.GetString(0, Shop_SoldOutNamePath);
                            txt_ExplainData.text = string.Empty;
                            txt_ExplainFlavor.text = string.Empty;
                            img_Explain.sprite = spr_SoldOut;
                        }

                        break;
                    case 1:
                        if (!Singleton<ItemSellerData>.Instance.HPIsMaxLevel())
                        {
                            txt_ExplainName.text = JsonLoader.GetString(Singleton<ItemSellerData>.Instance.GetHPLevel(), Shop_HPMaxUpNamePath);
                            txt_ExplainData.text = JsonLoader.GetString(Singleton<ItemSellerData>.Instance.GetHPLevel(), Shop_HPMaxUpExplainPath);
                            txt_ExplainFlavor.text = JsonLoader.GetString(Singleton<ItemSellerData>.Instance.GetHPLevel(), Shop_HPMaxUpFlavorPath);
                            if (spr_Explain_HPMaxUp.Length > (2))
                            {
                                img_Explain.sprite = spr_Explain_HPMaxUp[Singleton<ItemSellerData>.Instance.GetHPLevel()];
                            }
                            else
                            {
                                img_Explain.sprite = spr_Explain_HPMaxUp[0];
                            }
                        }
                        else
                        {
                            txt_ExplainName.text = JsonLoader.GetString(0, Shop_SoldOutNamePath);
                            txt_ExplainData.text = string.Empty;
                            txt_ExplainFlavor.text = string.Empty;
                            img_Explain.sprite = spr_SoldOut;
                        }
                        break;
                    case 2:
                        if (!Singleton<ItemSellerData>.Instance.MPIsMaxLevel())
                        {
                            txt_ExplainName.text = JsonLoader.GetString(Singleton<ItemSellerData>.Instance.GetMPLevel(), Shop_MPMaxUpNamePath);
                            txt_ExplainData.text = JsonLoader.GetString(Singleton<ItemSellerData>.Instance.GetMPLevel(), Shop_MPMaxUpExplainPath);
                            txt_ExplainFlavor.text = JsonLoader.GetString(Singleton<ItemSellerData>.Instance.GetMPLevel(), Shop_MPMaxUpFlavorPath);
                            if (spr_Explain_MPMaxUp.Length > (2))
                            {
                                img_Explain.sprite = spr_Explain_MPMaxUp[Singleton<ItemSellerData>.Instance.GetMPLevel()];
                            }
                            else
                            {
                                img_Explain.sprite = spr_Explain_MPMaxUp[0];
                            }
                        }
                        else
                        {
                            txt_ExplainName.text = JsonLoader.GetString(0, Shop_SoldOutNamePath);
                            txt_ExplainData.text = string.Empty;
                            txt_ExplainFlavor.text = string.Empty;
                            img_Explain.sprite = spr_SoldOut;
                        }
                        break;
                }
            }
            else if (shopitem[sel_Items.n_Selected_Y - 1].itemtype == ShopItemType.Map)
            {
                // A map not yet bought shows texts and an image indexed by its chapter number; a
                // bought map shows the sold-out view.
                if (!Singleton<MapSellerManager>.Instance.CheckChapterDetail(shopitem[sel_Items.n_Selected_Y - 1].n_ItemNo))
                {
                    txt_ExplainName.text = JsonLoader.GetString(shopitem[sel_Items.n_Selected_Y - 1].n_ItemNo, Shop_MapNamePath);
                    txt_ExplainData.text = JsonLoader.GetString(shopitem[sel_Items.n_Selected_Y - 1].n_ItemNo, Shop_MapExplainPath);
                    txt_ExplainFlavor.text = JsonLoader.GetString(shopitem[sel_Items.n_Selected_Y - 1].n_ItemNo, Shop_MapFlavorPath);
                    img_Explain.sprite = spr_Explain_Map[shopitem[sel_Items.n_Selected_Y - 1].n_ItemNo];
                }
                else
                {
                    txt_ExplainName.text = JsonLoader.GetString(0, Shop_SoldOutNamePath);
                    txt_ExplainData.text = string.Empty;
                    txt_ExplainFlavor.text = string.Empty;
                    img_Explain.sprite = spr_SoldOut;
                }

            }
            else
            {
                SetExplainDefault();
            }
            
            
            txt_ExplainName.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
            txt_ExplainName.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
            txt_ExplainData.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
            txt_ExplainData.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
            txt_ExplainFlavor.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
            txt_ExplainFlavor.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
            txt_CurrentCoin.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
            txt_CurrentCoin.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
        }
    }

    
    /// <summary>
    /// Opens the confirmation step. It resets sel_Buy, swaps which selector is active, and
    /// registers OffShopBuySel, so the back button first closes only the confirmation.
    /// </summary>
    public void OnShopBuySel()
    {
        sel_Buy.InitDefault();
        sel_Items.gameObject.SetActive(false);
        sel_Buy.gameObject.SetActive(true);
        BuyPanel.SetActive(true);
        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(this.OffShopBuySel);
    }
    /// <summary>
    /// Returns from confirmation to the item list and calls sel_Buy.InitDefault again before the
    /// next confirmation.
    /// </summary>
    public void OffShopBuySel()
    {
        Singleton<BackButtonActionScript>.Instance.RemovePop(this.OffShopBuySel);
        ShopPanel.SetActive(true);
        sel_Items.gameObject.SetActive(true);
        sel_Buy.gameObject.SetActive(false);
        BuyPanel.SetActive(false);
        sel_Buy.InitDefault();
    }
    /// <summary>
    /// Buys the highlighted entry; row 0, the back button, does nothing. On success it applies the
    /// effect, saves, deducts the price, returns to the list and rebuilds every row. On failure it
    /// shakes the panel and plays the failed sound.
    /// </summary>
    public void GetItem()
    {

        if (sel_Items.n_Selected_Y > 0)
        {
            // _item is a copy of the struct, so writes that must reach the array go through
            // shopitem[...] instead.
            ShopItems _item = shopitem[sel_Items.n_Selected_Y - 1];
            // Example: with 120 coins, a row priced 100 passes and a row priced 150 fails.
            if (_item.n_Price <= Singleton<StaticDataManager>.Instance.playerstatusdata.n_CurrentCoin)
            {
                switch (_item.itemtype)
                {
                    case ShopItemType.Map:
                        Singleton<MapSellerManager>.Instance.ChangeChapterDetail(_item.n_ItemNo, true);
                        Singleton<StaticDataManager>.Instance.Save_SaveMapitem();

                        
                        break;
                    case ShopItemType.BasicShop:
                        switch (_item.n_ItemNo)
                        {
                            case 0:
                                // For each upgrade, raising the level, recalculating the derived
                                // maximum and refreshing the status UI go together. The row's next
                                // price and sprite come from the new level when GetEnabled runs
                                // below.
                                Singleton<ItemSellerData>.Instance.SetPotionLevel(Singleton<ItemSellerData>.Instance.GetPotionLevel() + 1);
                                Singleton<StaticDataManager>.Instance.CalculateMaxPotionQuantity();

                                Singleton<StatusUI>.Instance.InitPotion();
                                break;
                            case 1:
                                Singleton<ItemSellerData>.Instance.SetHPLevel(Singleton<ItemSellerData>.Instance.GetHPLevel() + 1);
                                Singleton<StaticDataManager>.Instance.CalculateMaxHP();

                                Singleton<StatusUI>.Instance.InitHP();
                                break;
                            case 2:
                                Singleton<ItemSellerData>.Instance.SetMPLevel(Singleton<ItemSellerData>.Instance.GetMPLevel() + 1);
                                Singleton<StaticDataManager>.Instance.CalculateMaxMP();

                                Singleton<StatusUI>.Instance.InitMP();
                                break;
                            default:
                                break;
                        }

                        
                        // This flag is recomputed from levels by the GetEnabled calls below.
                        shopitem[sel_Items.n_Selected_Y - 1].b_AfterSell = true;
                        Singleton<StaticDataManager>.Instance.Save_SaveShopitem();
                        break;
                    case ShopItemType.WeaponUpgrade:

                        break;
                    default:
                        break;
                }
                // initItem below replaces b_Actived with a new array, and GetEnabled then sets
                // this row's flag again from the stored state.
                SetSelItemActive(sel_Items.n_Selected_Y, false);
                // The price comes from the copy taken before the purchase changed any state.
                Singleton<PlayerBase>.Instance._Status.ReduceCurrentCoin(_item.n_Price);
                Singleton<StaticDataManager>.Instance.Save_SaveCoin();
                // The confirmation closes here without OffShopBuySel, so its back-button exit is
                // removed by hand; OnShopPanel then shows the list again and registers
                // OffShopPanel.
                Singleton<BackButtonActionScript>.Instance.RemovePop(this.OffShopBuySel);
                OnShopPanel();
                initItem();

                sel_Items.InitDefault();
                GetEnabled();
                PlayAudio(SFX_BuySuccess);
            }
            else
            {
                // iTween shakes the panel by up to 2 units on each axis over 0.5 s.
                iTween.ShakePosition(ShopPanel, new Vector3(2, 2, 2), 0.5f);
                PlayAudio(SFX_BuyFailed);
            }
        }
    }

    /// <summary>
    /// i is a selector row index: shop entry k uses i = k + 1, and 0 is the back button.
    /// </summary>
    void SetSelItemActive(int i, bool _TF)
    {
        sel_Items.b_Actived[i] = _TF;
    }
    /// <summary>
    /// Sets the list sprite of entry _index from the active flag of selector row _index + 1. An
    /// active upgrade shows the sprite for its current level, or the sold-out sprite at max level.
    /// An inactive entry shows the sold-out sprite. Active entries of other types map to case -1
    /// and keep the sprite GetEnabled gave them.
    /// </summary>
    void SetTmpItems(int _index)
    {
        if (shopitem.Length > _index)
        {
            if (sel_Items.b_Actived[_index + 1])
            {

                switch (shopitem[_index].itemtype == ShopItemType.BasicShop ? shopitem[_index].n_ItemNo : -1)
                {
                    case 0:
                        if (!Singleton<ItemSellerData>.Instance.PotionIsMaxLevel())
                        {
                            shopitem[_index].img_Shop.sprite = spr_PotionUp[Singleton<ItemSellerData>.Instance.GetPotionLevel()];
                        }
                        else
                        {
                            shopitem[_index].img_Shop.sprite = spr_SoldOut;
                        }
                        break;
                    case 1:
                        if (!Singleton<ItemSellerData>.Instance.HPIsMaxLevel())
                        {
                            shopitem[_index].img_Shop.sprite = spr_HPMaxUp[Singleton<ItemSellerData>.Instance.GetHPLevel()];
                        }
                        else
                        {
                            shopitem[_index].img_Shop.sprite = spr_SoldOut;
                        }
                        break;
                    case 2:
                        if (!Singleton<ItemSellerData>.Instance.MPIsMaxLevel())
                        {
                            shopitem[_index].img_Shop.sprite = spr_MPMaxUp[Singleton<ItemSellerData>.Instance.GetMPLevel()];
                        }
                        else
                        {
                            shopitem[_index].img_Shop.sprite = spr_SoldOut;
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                shopitem[_index].img_Shop.sprite = spr_SoldOut;
            }
        }
    }

    /// <summary>
    /// Plays the FMOD event at this object's position; a null or empty path is ignored.
    /// </summary>
    public void PlayAudio(string str_SFXtoPlayLoc)
    {
        if (str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != string.Empty)
        {
            RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, gameObject.transform.position);
        }
    }
}

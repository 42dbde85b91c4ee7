/*
 * Drives the character screen's ability grid, explanation panel and data rows. InitAll locks every
 * ability slot with placeholder text (JSON entry 12) and unlocks the slots whose player ability
 * flag is set. It then resets the explanation, fills the data names and returns to the character
 * selector. Three UIArrowSelecter objects act as nested levels; entering the ability or data level
 * pushes SetSelecter_Char onto the back-button handler, so going back returns to the character
 * level. SetExplain reads the ability selector's row and column to show a slot's image and text,
 * replacing key placeholders with a gamepad button or the bound keyboard key.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class UI_Character : MonoBehaviour
{
    #region 능력
    private const string uiCharacterNamePath = "CharacterUI/jsonCharName";
    private const string uiCharacterExplainPath = "CharacterUI/jsonCharExplain";
    /// <summary>
    /// One grid slot. The Image under obj shows the lock state, str_Name and str_Explain come from
    /// JSON, and b_isActived records whether the mapped ability is enabled.
    /// </summary>
    [System.Serializable]
    public struct Ability
    {
        public GameObject obj;
        public Sprite spr_Positive;
        public Sprite spr_Negative;
        public string str_Name;
        public string str_Explain;
        public bool b_isActived;
    }
    /// <summary>
    /// Needs at least 12 entries: GetItem_Ability() writes slots 0-11, and SetExplain reads row 0
    /// as slots 0-5 and row 1 as 6-11.
    /// </summary>
    public Ability[] Item_ability;
    #endregion 능력

    #region 데이터

    /// <summary>
    /// JSON source for the data-row names, of which InitData reads only entry 0.
    /// </summary>
    private const string uiCharacterDataPath = "CharacterUI/jsonCharDataName";

    [Header("Data")]
    public string str_Data0;
    public string str_Data1;
    public string str_Data2;
    public string str_Data3;
    public string str_Data4;

    public Text txt_DataName0, txt_DataName1, txt_DataName2, txt_DataName3, txt_DataName4;
    public Text txt_DataRate0, txt_DataRate1, txt_DataRate2, txt_DataRate3, txt_DataRate4;
    public Text txt_DataPercent0, txt_DataPercent1, txt_DataPercent2, txt_DataPercent3, txt_DataPercent4;

    #endregion 데이터

    #region 공통

    [Header("---------------")]
    public UIArrowSelecter selecter_Char;
    public UIArrowSelecter selecter_Ability;
    public UIArrowSelecter selecter_Data;

    #endregion 공통

    #region 설명

    [Header("설명")]

    public Image img_Explain;
    public Text txt_ExplainName, txt_Explain;
    public Sprite[] spr_Explain;
    /// <summary>
    /// spr_Locked covers the grid slots, while spr_Locked200 is used in the explanation image.
    /// </summary>
    public Sprite spr_Locked, spr_Locked200, spr_Explain_Default;
    public string[] str_ExplainName_Default, str_Explain_Default;

    #endregion 설명

    /// <summary>
    /// Property wrapper returning and replacing the txt_DataName0 field.
    /// </summary>
    public Text Txt_DataName0 { get => txt_DataName0; set => txt_DataName0 = value; }

    /// <summary>
    /// Order matters: InitItem_Ability must run before GetItem_Ability, because locked slots keep
    /// the placeholder strings the first call writes.
    /// </summary>
    public void InitAll()
    {
        InitItem_Ability();
        GetItem_Ability();

        InitExplain();

        InitData();
        SetData();

        SetSelecter_Char();
    }

    public void SetSelecter_Char()
    {
        // Pops itself from the back-button handler, undoing the push made by SetSelecter_Ability
        // or SetSelecter_Data.
        Singleton<BackButtonActionScript>.Instance.RemovePop(SetSelecter_Char);

        selecter_Char.gameObject.SetActive(true);

        selecter_Ability.InitDefault();
        selecter_Ability.gameObject.SetActive(false);

        selecter_Data.InitDefault();
        selecter_Data.gameObject.SetActive(false);

        InitExplain();
    }

    public void SetSelecter_Ability()
    {
        selecter_Char.gameObject.SetActive(false);

        selecter_Ability.InitDefault();
        selecter_Ability.gameObject.SetActive(true);

        selecter_Data.InitDefault();
        selecter_Data.gameObject.SetActive(false);

        // Back now returns to the character selector through SetSelecter_Char; SetSelecter_Data
        // does the same.
        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Char);
    }

    public void SetSelecter_Data()
    {
        selecter_Char.gameObject.SetActive(false);

        selecter_Ability.InitDefault();
        selecter_Ability.gameObject.SetActive(false);

        selecter_Data.InitDefault();
        selecter_Data.gameObject.SetActive(true);

        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(SetSelecter_Char);
    }

    #region 능력선택

    private void InitItem_Ability()
    {
        for (int i = 0; i < Item_ability.Length; i++)
        {
            // Every slot starts locked, with the locked sprite and entry 12 of both the name and
            // explanation files.
            Item_ability[i].obj.GetComponentInChildren<Image>().sprite = spr_Locked;
            Item_ability[i].str_Name = JsonLoader.GetString(12, uiCharacterNamePath);
            Item_ability[i].str_Explain = JsonLoader.GetString(12, uiCharacterExplainPath);
        }
    }


    private void GetItem_Ability(int n_AbilityNo, int n_ItemNo)
    {
        // n_AbilityNo indexes the player's ability flags, while n_ItemNo picks both the slot and
        // the JSON entry. Example: GetItem_Ability(13, 3) checks flag 13 and, if it is set, loads
        // entry 3 into slot 3.
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.
            b_AbilityEnabled[n_AbilityNo].b_Enabled)
        {
            Item_ability[n_ItemNo].obj.GetComponentInChildren<Image>().sprite = Item_ability[n_ItemNo].spr_Positive;
            Item_ability[n_ItemNo].str_Name = JsonLoader.GetString(n_ItemNo, uiCharacterNamePath);
            Item_ability[n_ItemNo].str_Explain = JsonLoader.GetString(n_ItemNo, uiCharacterExplainPath);

            Item_ability[n_ItemNo].b_isActived = true;
        }
        else
        {
            // Disabled slots change only their sprite and keep the entry-12 placeholder text from
            // InitItem_Ability.
            Item_ability[n_ItemNo].obj.GetComponentInChildren<Image>().sprite = Item_ability[n_ItemNo].spr_Negative;

            Item_ability[n_ItemNo].b_isActived = false;
        }
    }

    private void GetItem_Ability()
    {
        // Maps each of the 12 slots to an ability flag. Slots 7 and 8 both use flag 18, so they
        // unlock together.
        GetItem_Ability(3, 0);//상승 능력_AssiaSkill
        GetItem_Ability(4, 1);//상승 능력_DashSkill
        GetItem_Ability(8, 2);//상승 능력_FlyingKick
        GetItem_Ability(13,3);//상승 능력_HighJump
        GetItem_Ability(7, 4);//스위치 능력_AttackDelayDecrease
        GetItem_Ability(9, 5);//스위치 능력_FlyingKickCharger
        GetItem_Ability(10,6);//스위치 능력_HurricaneKick
        GetItem_Ability(18,7);//UI1_SkillSlot2
        GetItem_Ability(18,8);//UI2_CardSlot1
        GetItem_Ability(11,9);//강화 능력_AttackEnhance
        GetItem_Ability(16, 10);//효과_HealEnhance
        GetItem_Ability(17, 11);//효과_InvincibilityEnahnce
    }

    #endregion 능력선택

    #region 설명
    private void InitExplain()
    {
        // The locked sprite is assigned but the colour is fully transparent, so no image shows
        // until SetExplain sets it to white.
        img_Explain.sprite = spr_Locked200;

        img_Explain.color = Color.clear;
        // The default name and text arrays are indexed by the LangType value.
        txt_ExplainName.text = str_ExplainName_Default[(int)Singleton<OptionManager>.Instance.langType];
        txt_Explain.text = str_Explain_Default[(int)Singleton<OptionManager>.Instance.langType];
    }

    public void SetExplain()
    {
        // Only the ability level shows slot details; every other level falls back to the defaults.
        if(selecter_Ability.gameObject.active)
        {
            // Row 0 shows slot X directly, and row 1 adds 6. A column of 6 or more, or any other
            // row, leaves the panel unchanged.
            if(selecter_Ability.n_Selected_Y==0)
            {
                if(selecter_Ability.n_Selected_X<6)
                {
                    img_Explain.color = Color.white;

                    // Unlocked slots show their own sprite and stored strings, and locked ones
                    // show the large locked sprite with the entry-12 placeholder.
                    if (Item_ability[selecter_Ability.n_Selected_X].b_isActived)
                    {
                        img_Explain.sprite = spr_Explain[selecter_Ability.n_Selected_X];
                        txt_ExplainName.text = Item_ability[selecter_Ability.n_Selected_X].str_Name;
                        txt_Explain.text = Item_ability[selecter_Ability.n_Selected_X].str_Explain;
                    }
                    else
                    {
                        img_Explain.sprite = spr_Locked200;
                        txt_ExplainName.text = JsonLoader.GetString(12, uiCharacterNamePath);
                        txt_Explain.text = JsonLoader.GetString(12, uiCharacterExplainPath);
                    }

                    // Swaps key placeholders for a gamepad button when a pad is connected, or else
                    // for the current keyboard binding. Example: in slot 0, [X] becomes [A] on a
                    // pad. Replace leaves the text as it is when the placeholder is absent.
                    switch (selecter_Ability.n_Selected_X)
                    {
                        case 0:
                            if (Singleton<KeyMappingManager>.Instance.ConnectPad())
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[X]", "[A]");
                            }
                            else
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[X]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.JUMP) + "]");
                            }
                            break;
                        case 1:
                            if (Singleton<KeyMappingManager>.Instance.ConnectPad())
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[Z]", "[X]");
                            }
                            else
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[Z]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.ATTACK) + "]");
                            }
                            break;
                        case 2:
                            if (Singleton<KeyMappingManager>.Instance.ConnectPad())
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[Shift]", "[LT]");
                            }
                            else
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[Shift]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.DASH) + "]");
                            }
                            break;
                        case 3:
                            if (Singleton<KeyMappingManager>.Instance.ConnectPad())
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[F]", "[RT]");
                            }
                            else
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[F]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.TRANSFORM) + "]");
                            }
                            break;
                        case 4:
                            if (Singleton<KeyMappingManager>.Instance.ConnectPad())
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[C]", "[Y]");
                            }
                            else
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[C]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.SKILL) + "]");
                            }
                            break;
                        // Slot 5's text carries two placeholders, so both are replaced.
                        case 5:
                            if (Singleton<KeyMappingManager>.Instance.ConnectPad())
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[X]", "[A]");
                                txt_Explain.text = txt_Explain.text.Replace("[Shift]", "[LT]");
                            }
                            else
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[X]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.JUMP) + "]");
                                txt_Explain.text = txt_Explain.text.Replace("[Shift]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.DASH) + "]");
                            }
                            break;
                        default:
                            break;
                    }

                }
            }
            else if(selecter_Ability.n_Selected_Y == 1)
            {
                if (selecter_Ability.n_Selected_X < 6)
                {
                    img_Explain.color = Color.white;

                    // Row 1 maps column X to slot X + 6. For example, column 2 shows slot 8 with
                    // spr_Explain[8], so spr_Explain also needs 12 entries.
                    if (Item_ability[selecter_Ability.n_Selected_X + 6].b_isActived)
                    {
                        img_Explain.sprite = spr_Explain[selecter_Ability.n_Selected_X + 6];
                        txt_ExplainName.text = Item_ability[selecter_Ability.n_Selected_X + 6].str_Name;
                        txt_Explain.text = Item_ability[selecter_Ability.n_Selected_X + 6].str_Explain;
                    }
                    else
                    {
                        img_Explain.sprite = spr_Locked200;
                        txt_ExplainName.text = JsonLoader.GetString(12, uiCharacterNamePath);
                        txt_Explain.text = JsonLoader.GetString(12, uiCharacterExplainPath);
                    }

                    // The switch is on the column, not the slot, so case 0 here handles slot 6.
                    switch (selecter_Ability.n_Selected_X)
                    {
                        case 0:
                            if (Singleton<KeyMappingManager>.Instance.ConnectPad())
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[X]", "[A]");
                            }
                            else
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[X]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.JUMP) + "]");
                            }
                            break;
                        case 1:
                            if (Singleton<KeyMappingManager>.Instance.ConnectPad())
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[Z]", "[X]");
                                // The down-arrow placeholder becomes the DOWN binding on both pad
                                // and keyboard.
                                txt_Explain.text = txt_Explain.text.Replace("[↓]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.DOWN) + "]");
                            }
                            else
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[Z]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.ATTACK) + "]");
                                txt_Explain.text = txt_Explain.text.Replace("[↓]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.DOWN) + "]");
                            }
                            break;
                        case 2:
                            if (Singleton<KeyMappingManager>.Instance.ConnectPad())
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[X]", "[A]");
                            }
                            else
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[X]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.JUMP) + "]");
                            }
                            break;
                        case 3:
                            if (Singleton<KeyMappingManager>.Instance.ConnectPad())
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[C]", "[Y]");
                            }
                            else
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[C]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.SKILL) + "]");
                            }
                            break;
                        case 4:
                            if (Singleton<KeyMappingManager>.Instance.ConnectPad())
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[C]", "[Y]");
                            }
                            else
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[C]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.SKILL) + "]");
                            }
                            break;
                        case 5:
                            if (Singleton<KeyMappingManager>.Instance.ConnectPad())
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[C]", "[Y]");
                            }
                            else
                            {
                                txt_Explain.text = txt_Explain.text.Replace("[C]", "[" + Singleton<KeyResource>.Instance.GetKeyString(KEY.SKILL) + "]");
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        else
        {
            InitExplain();
        }
    }
    #endregion 설명

    #region 데이터

    private void InitData()
    {
        // All five names read entry 0, and the rate and percent texts are blanked.
        str_Data0 = JsonLoader.GetString(0, uiCharacterDataPath);
        str_Data1 = JsonLoader.GetString(0, uiCharacterDataPath);
        str_Data2 = JsonLoader.GetString(0, uiCharacterDataPath);
        str_Data3 = JsonLoader.GetString(0, uiCharacterDataPath);
        str_Data4 = JsonLoader.GetString(0, uiCharacterDataPath);

        txt_DataName0.text = str_Data0;
        txt_DataName1.text = str_Data1;
        txt_DataName2.text = str_Data2;
        txt_DataName3.text = str_Data3;
        txt_DataName4.text = str_Data4;


        txt_DataRate0.text = string.Empty;
        txt_DataRate1.text = string.Empty;
        txt_DataRate2.text = string.Empty;
        txt_DataRate3.text = string.Empty;
        txt_DataRate4.text = string.Empty;


        txt_DataPercent0.text = string.Empty;
        txt_DataPercent1.text = string.Empty;
        txt_DataPercent2.text = string.Empty;
        txt_DataPercent3.text = string.Empty;
        txt_DataPercent4.text = string.Empty;
    }

    private void SetData()
    {

    }


    #endregion 데이터
}

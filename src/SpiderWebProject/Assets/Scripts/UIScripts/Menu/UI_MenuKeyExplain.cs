/*
 * Shows a menu's two key hints, each made of a key box and a text, and places them on anchors set
 * in the scene. Each time the object is enabled, SetKey refreshes both key boxes. It then loads
 * both texts from one localized JSON file, using the bold font for the current language.
 * SetPos_Big and SetPos_Small turn all six parts on and then move them, and OffAll hides the same
 * six.
 */
using UnityEngine;
using XInputDotNetPure;

public class UI_MenuKeyExplain : MonoBehaviour
{
    #region string
    /// <summary>
    /// This is the JSON resource that both hint texts are read from. Entry 0 is the positive hint
    /// and entry 1 is the negative hint.
    /// </summary>
    const string str_KeyExplain = "ETC/jsonMenuKeyExplain";

    #endregion

    #region var

    public GameObject Img_Positive;
    public KeyExplainBox_UI key_Positive;
    public TMPro.TextMeshProUGUI txt_Positive;
    public GameObject Img_Negative;
    public KeyExplainBox_UI key_Negative;
    public TMPro.TextMeshProUGUI txt_Negative;
 

    //pos
    #region Big

    public Transform pos_KeyPositive_Big;
    public Transform pos_Txt_Positive_Big;
    public Transform pos_KeyNegative_Big;
    public Transform pos_txt_Negative_Big;

    #endregion

    #region Small

    public Transform pos_KeyPositive_Small;
    public Transform pos_Txt_Positive_Small;
    public Transform pos_KeyNegative_Small;
    public Transform pos_txt_Negative_Small;

    #endregion

    #endregion

    /// <summary>
    /// This runs on every activation, so the hints pick up the current language and pad state each
    /// time the menu is shown.
    /// </summary>
    private void OnEnable()
    {
        SetKey();   
    }
    public void SetKey()
    {

        // This runs before SetItems, so any pad state it updates is already in place when the key
        // boxes fill themselves.
        Singleton<KeyMappingManager>.Instance.CheckPadConnected();

        key_Positive.SetItems();
        key_Negative.SetItems();
        txt_Positive.text = JsonLoader.GetString(0 , str_KeyExplain);
        txt_Positive.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Positive.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        
        txt_Negative.text = JsonLoader.GetString(1 , str_KeyExplain);
        txt_Negative.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Negative.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
    }
    

    #region pos

    /// <summary>
    /// OnAll runs first so the hints are visible even after OffAll. Then each part takes its
    /// anchor's world position.
    /// </summary>
    public void SetPos_Big()
    {
        OnAll();
        key_Positive.transform.position = pos_KeyPositive_Big.position;
        txt_Positive.transform.position = pos_Txt_Positive_Big.position;
        key_Negative.transform.position = pos_KeyNegative_Big.position;
        txt_Negative.transform.position = pos_txt_Negative_Big.position;
    }
    public void SetPos_Small()
    {
        SetPos_Big();
    }

    #endregion
    #region allOnOff

    public void OnAll()
    {
        Img_Positive.SetActive(true);
        key_Positive.gameObject.SetActive(true);
        txt_Positive.gameObject.SetActive(true);
        Img_Negative.SetActive(true);
        key_Negative.gameObject.SetActive(true);
        txt_Negative.gameObject.SetActive(true);
    }

    public void OffAll()
    {
        Img_Positive.SetActive(false);
        key_Positive.gameObject.SetActive(false);
        txt_Positive.gameObject.SetActive(false);
        Img_Negative.SetActive(false);
        key_Negative.gameObject.SetActive(false);
        txt_Negative.gameObject.SetActive(false);
    }
    #endregion

}

/*
 * Localises a set of TextMeshPro boxes each time the object is enabled. Each JsonUI entry gives a
 * text path and a line number, and SetText loads that string, sets the current language's bold or
 * extra-bold font, and picks white or black. Once every text is set, the optional arrow selecter
 * is reset.
 */
using System;
using UnityEngine;
using TMPro;

public class UI_ETC : MonoBehaviour
{
    [Serializable]
    public struct JsonUI
    {
        public string uiTextPath;
        public TextMeshProUGUI TxtBox;
        public int n_TextNo;
        public bool b_isWhite;
        public bool b_isExtraBold; // for Option title txt
    }

    public JsonUI[] jsonui;
    public UIArrowSelecter selecter;

    private void OnEnable()
    {
        SetText();
    }

    public void SetText()
    {

        for (int i = 0; i < jsonui.Length; i++)
        {
            jsonui[i].TxtBox.text = JsonLoader.GetString(jsonui[i].n_TextNo, jsonui[i].uiTextPath);
            // Runs after the string is loaded, so the key check sees the final text.
            Singleton<KeyResource>.Instance.CheckKeymap(jsonui[i].TxtBox);
            // The bold font is always set first and is replaced only when b_isExtraBold is set.
            jsonui[i].TxtBox.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
            if (jsonui[i].b_isExtraBold)
            {
                jsonui[i].TxtBox.font = Singleton<FontManager>.Instance.GetUIExtraBoldFontSDF(Singleton<OptionManager>.Instance.langType);
            }
            if (jsonui[i].b_isWhite)
            {
                jsonui[i].TxtBox.color = Singleton<FontManager>.Instance.GetUIFontColor_White();
            }

            else
            {
                jsonui[i].TxtBox.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
            }
        }
        if (selecter)
        {
            selecter.InitDefault();
        }

    }
}

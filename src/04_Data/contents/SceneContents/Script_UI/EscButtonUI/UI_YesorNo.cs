/*
 * Fills the Yes and No labels of a confirmation box with entries 0 and 1 of EscUI/JsonYesorNo, in
 * the current language's bold UI font and in black, each time the object is enabled.
 */
using UnityEngine;
using TMPro;

/*
 * 파 일 명 : UI_YesorNo.cs
 * 개    요 : 언어에 맞는 텍스트로 변경하는 스크립트
 */
public class UI_YesorNo : MonoBehaviour
{
    private const string uiTextPath = "EscUI/JsonYesorNo";

    public TextMeshProUGUI txt_Yes;
    public TextMeshProUGUI txt_No;

    private void OnEnable()
    {
        SetText();
    }

    /// <summary>
    /// Public so it can be called again after a language change while the box is already shown.
    /// </summary>
    public void SetText()
    {
        //Yes
        //===
        txt_Yes.text = JsonLoader.GetString(0, uiTextPath);
        txt_Yes.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Yes.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        //No
        //===
        txt_No.text = JsonLoader.GetString(1, uiTextPath);
        txt_No.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_No.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

    }
}

/*
 * Fills one row with a label and a key name, both in black. The four arrow glyphs use the arrow
 * font, and any other key text uses the current language's bold UI font.
 */
using UnityEngine;
using TMPro;

public class KeyMap : MonoBehaviour
{
    public TextMeshProUGUI label;
    public TextMeshProUGUI keyCode;

    public void SetKeyCode(string _label, string _keyCode)
    {
        label.text = _label;
        keyCode.text = _keyCode;
        label.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        label.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
        if (_keyCode.Equals("↑") || _keyCode.Equals("↓") || _keyCode.Equals("←") || _keyCode.Equals("→"))
        { keyCode.font = Singleton<FontManager>.Instance.GetArrowFont(); }
        else
        {
            keyCode.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        }
        keyCode.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
    }
}

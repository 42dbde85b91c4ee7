/*
 * Scans every TextMeshProUGUI when enabled and gives each language name shown in the option
 * dropdowns its own language's font. Every entry can then be drawn whatever the current language
 * is.
 */
using UnityEngine;
using TMPro;

/* 
 * 파 일 명 : OptionDropdownLangChecker.cs
 * 개    요 : OptionDropdown 구성으로 있는 UI들 --> 강제로 폰트를 변경시킴.(어디서 어디로 갈지 모르기 때문)
 */
public class OptionDropdownLangChecker : MonoBehaviour
{
    public TextMeshProUGUI[] _TMProGUI;

    public void OnEnable()
    {
        LangTypeSet();
    }

    public void LangTypeSet()
    {
        // Searches the whole scene on each call and overwrites this field, so anything assigned in
        // the Inspector is replaced.
        _TMProGUI = FindObjectsOfType<TextMeshProUGUI>();
        for (int i = 0; i < _TMProGUI.Length; i++)
        {
            if (_TMProGUI[i] != null)
            {
                // The match is on the exact label text; any other text, including a name with
                // extra spaces, is left alone.
                switch (_TMProGUI[i].text)
                {
                    case "한국어":
                        // The font is reassigned only when it differs from the target.
                        if (_TMProGUI[i].font != Singleton<FontManager>.Instance.GetNormalFontSDF(LangType.Kor))
                            _TMProGUI[i].font = Singleton<FontManager>.Instance.GetNormalFontSDF(LangType.Kor);
                        break;

                    case "English":
                        if (_TMProGUI[i].font != Singleton<FontManager>.Instance.GetNormalFontSDF(LangType.Eng))
                            _TMProGUI[i].font = Singleton<FontManager>.Instance.GetNormalFontSDF(LangType.Eng);
                        break;

                    case "日本語":
                        if (_TMProGUI[i].font != Singleton<FontManager>.Instance.GetNormalFontSDF(LangType.Jpn))
                            _TMProGUI[i].font = Singleton<FontManager>.Instance.GetNormalFontSDF(LangType.Jpn);
                        break;
                           
                }                    
            }
        }
    }
}

/*
 * Fills a tutorial box on enable. TutoNo picks the entry from each of up to four text paths, and
 * every text gets the current language's bold UI font in white. The sub-explanation is first
 * trimmed by input device and passed to KeyResource.CheckKeymap before it is styled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//튜토리얼 UI 특수판.
public class UI_Tuto_ExplainBox : MonoBehaviour
{
    /// <summary>
    /// Index used for every JsonLoader lookup in this box.
    /// </summary>
    public int TutoNo;                              //튜토리얼 번호.

    public string uiTextTitlePath;                  //UI 타이틀명 
    public TextMeshProUGUI txt_Title;               //UI 타이틀 ---> 알아먹기 쉽게 씀.

    public string uiTextExplainPath;                //UI 설명문 경로.
    public TextMeshProUGUI txt_Explain;             //UI 설명 Text ---> 알아먹기 쉽게 씀.

    public string uiTextFlavorPath;                  //UI 설명문 경로.
    public TextMeshProUGUI txt_Flavor;              //UI 설명 Text ---> 알아먹기 쉽게 씀.

    public string uiTextSubExplainPath;                //UI 설명문 경로.
    public TextMeshProUGUI txt_SubExplain;             //UI 설명 Text ---> 알아먹기 쉽게 씀.

    /// <summary>
    /// When true, txt_SubExplain and its path are never touched, so both may be left empty.
    /// </summary>
    public bool b_NonUseSubExplainBox;                  //서브 해설 상자 사용하지 않을 경우

    public GameObject[] KeyBoardObj;
    public GameObject[] keyPadObj;

    private void OnEnable()
    {
        SetText();
    }

    //텍스트 변경.
    public void SetText()
    {
        txt_Title.text = JsonLoader.GetString(TutoNo, uiTextTitlePath);
        txt_Title.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Title.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        txt_Explain.text = JsonLoader.GetString(TutoNo, uiTextExplainPath);
        txt_Explain.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Explain.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        txt_Flavor.text = JsonLoader.GetString(TutoNo, uiTextFlavorPath);
        txt_Flavor.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Flavor.color = Singleton<FontManager>.Instance.GetUIFontColor_White();

        if (!b_NonUseSubExplainBox)
        {
            txt_SubExplain.text = JsonLoader.GetString(TutoNo, uiTextSubExplainPath);
            // Example with "Jump: A<OnlyKeyboard> or Space": with a pad connected, everything from
            // the marker on is cut, giving "Jump: A". Without a pad only the marker is removed,
            // giving "Jump: A or Space".
            if (Singleton<KeyMappingManager>.Instance.ConnectPad())
            {
                int keyboardIndex = txt_SubExplain.text.IndexOf("<OnlyKeyboard>");
                if (keyboardIndex >= 0)
                {
                    txt_SubExplain.text = txt_SubExplain.text.Remove(keyboardIndex);
                }
            }
            else
            {
                txt_SubExplain.text = txt_SubExplain.text.Replace("<OnlyKeyboard>", string.Empty);
            }
            // Runs after trimming, so CheckKeymap receives the final text that will be shown.
            Singleton<KeyResource>.Instance.CheckKeymap(txt_SubExplain);
            txt_SubExplain.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
            txt_SubExplain.color =Singleton<FontManager>.Instance.GetUIFontColor_White();
        }
    }
}

/*
 * Localizes title-screen elements on enable. OptionManager.langType, cast to int, indexes
 * per-language arrays of strings, font sizes, sprites and GameObjects. Each text entry uses the
 * first component it has: TextMeshPro, then TextMeshProUGUI, then legacy Text. Only the two
 * TextMeshPro kinds also get the language's normal font.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/*
 * 파 일 명 : LangSetter.cs
 * 개    요 : 타이틀에 사용됨. --> Text --> TextMeshPro, TextMeshPro UGUI로 변경
            : LangType에 따른 폰트 변경 기능 추가.
 */
public class LangSetter : MonoBehaviour
{
    //텍스트 데이터.
    [System.Serializable]
    public struct TextData
    {
        [Tooltip("하나만 있어도 됨. 상황에 따라 골라씀 _ TextMeshPro")]
        public TextMeshPro txt_TextMesh;
        [Tooltip("하나만 있어도 됨. 상황에 따라 골라씀 _ TextMeshPro UI")]
        public TextMeshProUGUI txt_TextMeshUI;
        [Tooltip("하나만 있어도 됨. 상황에 따라 골라씀 _ UIText")]
        public Text txt_TextUI;

        /// <summary>
        /// Holds one string per language, ordered by LangType value; an array that is too short
        /// throws when indexed.
        /// </summary>
        public string[] str;
        public bool useSize;
        /// <summary>
        /// Read only when useSize is true, and indexed the same way as str.
        /// </summary>
        public int[] fontSize;
    };

    [System.Serializable]
    public struct LangSetImgData
    {
        [Tooltip("하나만 있어도 됨. 상황에 따라 골라씀 _ SpriteRenderer")]
        public SpriteRenderer sr;
        [Tooltip("하나만 있어도 됨. 상황에 따라 골라씀 _ UI Iamge")]
        public Image img;
        /// <summary>
        /// Ordered by LangType value. When both components are set, the SpriteRenderer is used.
        /// </summary>
        public Sprite[] sprite;
    }

    //Setting.
    public TextData[] langset;
    public LangSetImgData[] langsetImg;
    /// <summary>
    /// Holds one object per language; after SetLang only the current language's object is active.
    /// </summary>
    public GameObject[] langsetObj;

    //Language Setting.
    public void SetLang()
    {
        //0. LangSetting
        //==============
        for (int i = 0; i < langset.Length; i++)
        {
            if (langset[i].txt_TextMesh)
            {
                langset[i].txt_TextMesh.text = langset[i].str[(int)Singleton<OptionManager>.Instance.langType];
                langset[i].txt_TextMesh.font = Singleton<FontManager>.Instance.GetNormalFontSDF(Singleton<OptionManager>.Instance.langType);
                if (langset[i].useSize)
                {
                    langset[i].txt_TextMesh.fontSize = langset[i].fontSize[(int)Singleton<OptionManager>.Instance.langType];
                }
            }
            else if (langset[i].txt_TextMeshUI)
            {
                langset[i].txt_TextMeshUI.text = langset[i].str[(int)Singleton<OptionManager>.Instance.langType];
                langset[i].txt_TextMeshUI.font = Singleton<FontManager>.Instance.GetNormalFontSDF(Singleton<OptionManager>.Instance.langType);
                if (langset[i].useSize)
                {
                    langset[i].txt_TextMeshUI.fontSize = langset[i].fontSize[(int)Singleton<OptionManager>.Instance.langType];
                }
            }
            else if (langset[i].txt_TextUI)
            {
                // Legacy Text gets its text and size but keeps its own font.
                langset[i].txt_TextUI.text = langset[i].str[(int)Singleton<OptionManager>.Instance.langType];
                if (langset[i].useSize)
                {
                    langset[i].txt_TextUI.fontSize = langset[i].fontSize[(int)Singleton<OptionManager>.Instance.langType];
                }
            }
        }

        for (int i = 0; i < langsetImg.Length; i++)
        {
            if (langsetImg[i].sr)
            {
                langsetImg[i].sr.sprite = langsetImg[i].sprite[(int)Singleton<OptionManager>.Instance.langType];
            }
            else if (langsetImg[i].img)
            {
                langsetImg[i].img.sprite = langsetImg[i].sprite[(int)Singleton<OptionManager>.Instance.langType];
            }
        }

        if (langsetObj != null)
        {
            // Trace with current index 1 and three objects: pass 0 disables 0 and enables 1, pass
            // 1 disables and re-enables 1, and pass 2 disables 2 and enables 1, leaving only
            // object 1 active.
            for (int i = 0; i < langsetObj.Length; i++)
            {
                if (langsetObj[i])
                {
                    langsetObj[i].SetActive(false);
                }
            
                langsetObj[(int)Singleton<OptionManager>.Instance.langType].SetActive(true);

            }
        }
    }
   
    //Set.
    private void OnEnable()
    {
        SetLang();
    }
}

/*
 * Shows a boss's name in a three-part box and fades the box and text in or out over frames.
 * StartBossName resets the colours to clear, activates the parts, then loads and lays out the
 * text. FinishBossName starts the fade out. Update advances tempTime from 0 past 1 and applies the
 * matching colour to all four parts through ColorChange. When the fade finishes, Update snaps the
 * parts to the end colour and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BossNameController : MonoBehaviour
{
    private const string bossnamePath = "ETC/jsonBossName";

    public TextMeshProUGUI txt;

    public Image img_NameBox_L;
    public Image img_NameBox_M;
    public Image img_NameBox_R;

    /// <summary>
    /// Lower bound for the estimated width of the text and middle box.
    /// </summary>
    public float f_MinMidLength;

    /// <summary>
    /// At most one of these flags is acted on per frame, and _AlphaAdd wins if both are set.
    /// </summary>
    bool _AlphaAdd = false;
    bool _AlphaSub = false;
    float tempTime;
    public float FadeInSpeed;
    public float FadeOutSpeed;

    public int n_BossNo = 0;

    public delegate void FadeOutFunction();
    FadeOutFunction fadeOutEndFunc;

    void OnEnable()
    {
        img_NameBox_M.type = Image.Type.Tiled;
        ColorChange(Color.clear);
    }

    // Update is called once per frame
    void Update()
    {
        if (_AlphaAdd)
        {
            tempTime += FadeInSpeed * Time.deltaTime;

            if (tempTime > 1)
            {
                _AlphaAdd = false;
                ColorChange(Color.white);
                tempTime = 0;
                return;
            }

            // Adding white × t to clear gives (t,t,t,t), so at t=0.5 every part is half-grey at
            // half alpha.
            ColorChange(Color.clear + (Color.white * tempTime));
        }
        else if (_AlphaSub)
        {
            // Both directions advance at FadeInSpeed.
            tempTime += FadeInSpeed * Time.deltaTime;

            if (tempTime > 1)
            {
                _AlphaSub = false;
                ColorChange(Color.clear);
                tempTime = 0;
                return;
            }

            // The fade out subtracts white × t from white, giving (1−t,1−t,1−t,1−t).
            ColorChange(Color.white - (Color.white * tempTime));
        }
    }

    public void StartBossName()
    {
        // The colour is cleared before the parts are activated, so they come on already invisible.
        StartAlphaAdd();
        OnAll();
        SetText();
    }

    public void FinishBossName()
    {
        StartAlphaSub();
    }

    void OnAll()
    {
        txt.gameObject.SetActive(true);
        img_NameBox_L.gameObject.SetActive(true);
        img_NameBox_M.gameObject.SetActive(true);
        img_NameBox_R.gameObject.SetActive(true);
    }

    void OffAll()
    {
        txt.gameObject.SetActive(false);
        img_NameBox_L.gameObject.SetActive(false);
        img_NameBox_M.gameObject.SetActive(false);
        img_NameBox_R.gameObject.SetActive(false);
    }

    void SetText()
    {

        // The text comes from the JSON entry at n_BossNo under bossnamePath.
        txt.text = JsonLoader.GetString(n_BossNo, bossnamePath);
        txt.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt.transform.localPosition = Vector3.zero;

        float tempFloat = 0;
        // Width is estimated, not measured: English uses 0.6 × fontSize per character and other
        // languages use 1.1. For example, 10 English characters at size 40 give 240, which is then
        // raised to f_MinMidLength if smaller.
        if (Singleton<OptionManager>.Instance.langType.Equals(LangType.Eng))
        {
            tempFloat = txt.text.Length * txt.fontSize * 0.6f;
        }
        else
        {
            tempFloat = txt.text.Length * txt.fontSize * 1.1f;
        }

        if (tempFloat < f_MinMidLength)
        {
            tempFloat = f_MinMidLength;
        }

        txt.rectTransform.sizeDelta = new Vector2(tempFloat, 200);
        img_NameBox_M.rectTransform.sizeDelta = new Vector2(tempFloat, 200);

        //중간을 중심으로 왼쪽,오른쪽 이동
        img_NameBox_M.transform.localPosition = Vector2.zero;

        // The left cap sits half the middle width to the left. The right cap sits half the width
        // to the right plus 50, so for a width of 240 the caps are at −120 and 170.
        img_NameBox_L.transform.localPosition = new Vector2(-(img_NameBox_M.rectTransform.sizeDelta.x * 0.5f), 0);
        img_NameBox_R.transform.localPosition = new Vector2(50 + (img_NameBox_M.rectTransform.sizeDelta.x * 0.5f), 0);
    }

    void StartAlphaAdd()
    {
        ColorChange(Color.clear);
        _AlphaAdd = true;
        tempTime = 0;
    }

    void StartAlphaSub()
    {
        ColorChange(Color.white);
        _AlphaSub = true;
        tempTime = 0;
    }

    void ColorChange(Color _tochange)
    {

        img_NameBox_L.color = _tochange;

        img_NameBox_M.color = _tochange;

        img_NameBox_R.color = _tochange;

        txt.color = _tochange;
    }
}

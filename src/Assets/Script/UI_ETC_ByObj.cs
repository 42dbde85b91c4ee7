/*
 * Shows at most one language-specific object when enabled: all of them are switched off first,
 * then the one matching OptionManager.langType is switched on.
 */
using UnityEngine;
using TMPro;

public class UI_ETC_ByObj : MonoBehaviour
{
    public GameObject korTuto;
    public GameObject engTuto;
    public GameObject jpnTuto;
    public GameObject chnTuto;
    public GameObject otherLang;

    private void OnEnable()
    {
        AllLangActiveFalse();
        CheckLang();
    }

    public void AllLangActiveFalse()
    {
        if(korTuto != null)
            korTuto.SetActive(false);
        if(engTuto != null)
            engTuto.SetActive(false);
        if(jpnTuto != null)
            jpnTuto.SetActive(false);
        if(chnTuto != null)
            chnTuto.SetActive(false);
        if (otherLang != null)
            otherLang.SetActive(false);
    }

    public void CheckLang()
    {
        // The Korean, English, Japanese and Chinese objects are used without a null check, so they
        // must be assigned. Any other language falls back to otherLang, which may be left empty.
        switch (Singleton<OptionManager>.Instance.langType)
        {
            case LangType.Kor: korTuto.SetActive(true); break;
            case LangType.Eng: engTuto.SetActive(true); break;
            case LangType.Jpn: jpnTuto.SetActive(true); break;
            case LangType.Chn: chnTuto.SetActive(true); break;
            default: if (otherLang != null) otherLang.SetActive(true); break;
        }
    }


}

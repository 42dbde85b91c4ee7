using UnityEngine;

// Puts the in-game menu's texts (its main page's and the open pages') into the language just chosen in the settings;
// hidden pages set theirs when shown.
public class ChangeLangauge_InGame : Singleton<ChangeLangauge_InGame>
{
    public void ChangeLang()
    {
        Singleton<UIMainMenu>.Instance.ui_Ingame.SetText();

        UI_ETC[] etcs = FindObjectsOfType<UI_ETC>();
        for (int i = 0; i < etcs.Length; i++)
            etcs[i].SetText();

        UI_YesorNo[] yesorNos = FindObjectsOfType<UI_YesorNo>();
        for (int i = 0; i < yesorNos.Length; i++)
            yesorNos[i].SetText();

        UI_ETC_ByObj[] etcByObjs = FindObjectsOfType<UI_ETC_ByObj>();
        for (int i = 0; i < etcByObjs.Length; i++)
        {
            etcByObjs[i].AllLangActiveFalse();
            etcByObjs[i].CheckLang();
        }

        OptionDropdownLangChecker[] langCheckers = FindObjectsOfType<OptionDropdownLangChecker>();
        for (int i = 0; i < langCheckers.Length; i++)
            langCheckers[i].LangTypeSet();
    }
}

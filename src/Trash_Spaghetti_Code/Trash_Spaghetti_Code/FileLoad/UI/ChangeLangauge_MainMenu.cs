using UnityEngine;

// Puts the title's texts (LangSetter) and logo (LangSetter_PosDifference) into the language just chosen in the settings.
public class ChangeLangauge_MainMenu : Singleton<ChangeLangauge_MainMenu>
{
    public void ChangeLang()
    {
        LangSetter[] langSetters = FindObjectsOfType<LangSetter>();
        for (int i = 0; i < langSetters.Length; i++)
            langSetters[i].SetLang();

        LangSetter_PosDifference[] logos = FindObjectsOfType<LangSetter_PosDifference>();
        for (int i = 0; i < logos.Length; i++)
            logos[i].SendMessage("SetObjs");
    }
}

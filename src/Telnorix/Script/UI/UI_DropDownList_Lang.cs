/*
 * Shows and hides a language drop-down. ShowDropDown places each language name at its slot in that
 * language's own font, moves the cursor to the current language and registers HideDropDown with
 * the back-button handler. HideDropDown reverses this and restores the closed label. AddCur and
 * MinCur move the cursor, and ChangeLang writes the cursor index into OptionManager.langType.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class UI_DropDownList_Lang : MonoBehaviour
{
    private const string langtypepath = "EscUI/jsonLangType";
    public bool b_isDropDownOn;
    public TextMeshProUGUI txt_Selected;
    public GameObject obj_Dropdown_Back;
    public Rect rct_Dropdown_Back;
    public GameObject obj_Dropdown_Cur;
    public Rect rct_Dropdown_Cur;
    public GameObject obj_Dropdown_DownArrow;
    public Transform[] tr_ItemsPos;
    public TextMeshProUGUI[] txt_Items;
    public UI_PositionSet posset;
    public int n_CurrentSelected;
    private void InitAll()
    {
        HideDropDown();
    }

    public void ShowDropDown()
    {
        posset.SetPos_Force();

        obj_Dropdown_Back.SetActive(true);
        obj_Dropdown_Cur.SetActive(true);

        obj_Dropdown_DownArrow.SetActive(false);
        // Item i gets language-name entry i and the font for LangType i, so each name renders in
        // its own script. tr_ItemsPos needs at least as many entries as txt_Items, in LangType
        // order.
        for (int i = 0; i < txt_Items.Length; i++)
        {
            txt_Items[i].transform.position = tr_ItemsPos[i].position;
            txt_Items[i].gameObject.SetActive(true);
            txt_Items[i].text = JsonLoader.LoadLangName(i, langtypepath);
            txt_Items[i].font = Singleton<FontManager>.Instance.GetUIBoldFontSDF((LangType)i);
            txt_Items[i].color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
        }

        n_CurrentSelected = (int)Singleton<OptionManager>.Instance.langType;
        ChangeCur();

        // The closed-state label is blanked while the list is open.
        txt_Selected.text = string.Empty;
        txt_Selected.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Selected.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        b_isDropDownOn = true;

        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(HideDropDown);
        
    }

    public void HideDropDown()
    {
        obj_Dropdown_Back.SetActive(false);
        obj_Dropdown_Cur.SetActive(false);

        obj_Dropdown_DownArrow.SetActive(true);
        for (int i = 0; i < txt_Items.Length; i++)
        {
            txt_Items[i].gameObject.transform.localPosition = tr_ItemsPos[i].localPosition;
            txt_Items[i].gameObject.SetActive(false);
        }

        // In the closed state, the label shows entry 0 of the language list.
        txt_Selected.text = JsonLoader.GetString(0, langtypepath);
        txt_Selected.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Selected.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();

        Singleton<BackButtonActionScript>.Instance.RemovePop(HideDropDown);
    }

    /// <summary>
    /// Neither AddCur nor MinCur clamps, so callers must keep n_CurrentSelected inside tr_ItemsPos
    /// or ChangeCur indexes out of range.
    /// </summary>
    public void AddCur()
    {
        n_CurrentSelected++;
        ChangeCur();
    }

    public void MinCur()
    {
        n_CurrentSelected--;
        ChangeCur();
    }

    private void ChangeCur()
    {
        // rct_Dropdown_Cur is a Rect value field, so this updates only the stored rect; the next
        // line moves the visible cursor.
        rct_Dropdown_Cur.position = tr_ItemsPos[n_CurrentSelected].position;
        obj_Dropdown_Cur.transform.position = tr_ItemsPos[n_CurrentSelected].position;
    }

    public void ChangeLang()
    {
        // The cast assumes the cursor index matches the LangType values. Nothing here re-applies
        // texts or closes the list.
        Singleton<OptionManager>.Instance.langType = (LangType)n_CurrentSelected;
    }
}

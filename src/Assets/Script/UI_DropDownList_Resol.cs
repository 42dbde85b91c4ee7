/*
 * Drives a resolution picker. ShowDropDown opens the list, fills each item from
 * ScreenResolutionManager.resolutions and puts the cursor on the resolution in use. AddCur and
 * MinCur move the cursor by index, and ChangeResol applies and saves the highlighted index.
 * HideDropDown folds the list back into a single label. n_CurrentSelected is the shared state: an
 * index into both tr_ItemsPos and the resolution list. While the list is open, HideDropDown is
 * registered as the back action, and it unregisters itself when it closes.
 */
using UnityEngine;
using TMPro;

public class UI_DropDownList_Resol : MonoBehaviour
{
    public bool b_isDropDownOn;
    public TextMeshProUGUI txt_Selected;

    public GameObject obj_Dropdown_Back;
    public Rect rct_Dropdown_Back;

    // Changeable rect transform obj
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
        for(int i = 0; i < txt_Items.Length; i++)
        {
            // Item i is placed at slot i and labelled with resolution i, so txt_Items must not be
            // longer than tr_ItemsPos or the resolution list.
            txt_Items[i].transform.position = tr_ItemsPos[i].position;
            txt_Items[i].gameObject.SetActive(true);
            txt_Items[i].text = GetResolToString(i);
            txt_Items[i].font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
            txt_Items[i].color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
        }

        // Current resolution now
        n_CurrentSelected = Singleton<ScreenResolutionManager>.Instance.CurrentResolution;
        // The cursor starts on the applied resolution, so a choice moved to but never confirmed on
        // an earlier opening is not shown again.
        ChangeCur();

        // Current Text is nothing
        txt_Selected.text = "";
        txt_Selected.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);
        txt_Selected.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
        b_isDropDownOn = true;
        // Pairs with the RemovePop call in HideDropDown, so the back action closes the list only
        // while it is open.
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
        // The label shows the applied resolution, not n_CurrentSelected, so moving the cursor and
        // closing without ChangeResol leaves the shown value unchanged.
        txt_Selected.text = GetResolToString(Singleton<ScreenResolutionManager>.Instance.CurrentResolution);
        txt_Selected.font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType); 
        txt_Selected.color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
        Singleton<BackButtonActionScript>.Instance.RemovePop(HideDropDown);
    }

    public void AddCur()
    {
        // ChangeCur indexes tr_ItemsPos with the new value as it is, so the caller keeps it
        // between 0 and the last slot.
        n_CurrentSelected += 1;
        ChangeCur();
    }

    public void MinCur()
    {
        n_CurrentSelected -= 1;
        ChangeCur();
    }

    private void ChangeCur()
    {
        // Both the stored Rect and the cursor object follow the slot's world position.
        rct_Dropdown_Cur.position = tr_ItemsPos[n_CurrentSelected].position;
        obj_Dropdown_Cur.transform.position = tr_ItemsPos[n_CurrentSelected].position;
    }

    private string GetResolToString(int _index)
    {
        // For example, width 1920 and height 1080 give "1920 / 1080".
        return Singleton<ScreenResolutionManager>.Instance.resolutions[_index].width 
            + " / " + Singleton<ScreenResolutionManager>.Instance.resolutions[_index].height;
    }

    public void ChangeResol()
    {
        // CurrentResolution is set before the save so that the saved value is the new index. The
        // target width and height are then read back through that same index and applied.
        Singleton<ScreenResolutionManager>.Instance.CurrentResolution = n_CurrentSelected;
        Singleton<StaticDataManager>.Instance.Save_SaveOptionSetting_Resol();
        Singleton<ScreenResolutionManager>.Instance.ChangeTargetResolution(
            Singleton<ScreenResolutionManager>.Instance.resolutions[Singleton<ScreenResolutionManager>.Instance.CurrentResolution].width,
            Singleton<ScreenResolutionManager>.Instance.resolutions[Singleton<ScreenResolutionManager>.Instance.CurrentResolution].height);
        Singleton<ScreenResolutionManager>.Instance.SetScreenResolution();
    }
}

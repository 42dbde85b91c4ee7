/*
 * Switches an option menu between four selecter panels and keeps exactly one of them active at a
 * time. When enabled, it calls every panel setter in turn and ends on the main option panel. It
 * then registers that panel's setter with the back-button handler, so a back press returns to it.
 * Back runs whichever exit function was registered last.
 */
using UnityEngine;

public class UI_Option : MonoBehaviour
{
    [System.Serializable]
    public struct OptionItems
    {
        public GameObject obj;
        public Sprite spr_Positive;
        public Sprite spr_Negative;
        public Sprite spr_Null;
        public string[] str_Name;
        public string[] str_Explain;
    }

    #region var

  
    public UIArrowSelecter selecter_Option;
    public UIArrowSelecter selecter_Setting;

    public UIArrowSelecter selecter_KeyboardSetting;
    public UIArrowSelecter selecter_ControllerSetting;

    #endregion

    private void OnEnable()
    {
        InitItem_Option();
        SetSelecter_Setting();
        SetSelecter_KeyboardSetting();
        SetSelecter_ControllerSetting();

        SetSelecter_Option();
        // SetSelecter_Option, called just above, has already passed itself to RemovePop.
        // Registering only after that call keeps this fresh entry from being handed back straight
        // away.
        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(new BackButtonActionScript.ExitFuntion(SetSelecter_Option));
    }
    public void SetSelecter_Option()
    {
        // This runs on every call, including when a back press invokes it, so returning to the
        // main panel also hands its own entry to RemovePop.
        Singleton<BackButtonActionScript>.Instance.RemovePop(new BackButtonActionScript.ExitFuntion(SetSelecter_Option));
        selecter_Option.gameObject.SetActive(true);
        selecter_Setting.gameObject.SetActive(false);

        selecter_KeyboardSetting.gameObject.SetActive(false);
        selecter_ControllerSetting.gameObject.SetActive(false);

        InitItem_Option();
    }
    public void SetSelecter_Setting()
    {
        selecter_Option.gameObject.SetActive(false);
        selecter_Setting.gameObject.SetActive(true);

        selecter_KeyboardSetting.gameObject.SetActive(false);
        selecter_ControllerSetting.gameObject.SetActive(false);
    }
    public void SetSelecter_KeyboardSetting()
    {
        selecter_Option.gameObject.SetActive(false);
        selecter_Setting.gameObject.SetActive(false);

        selecter_KeyboardSetting.gameObject.SetActive(true);
        selecter_ControllerSetting.gameObject.SetActive(false);
    }
    public void SetSelecter_ControllerSetting()
    {
        selecter_Option.gameObject.SetActive(false);
        selecter_Setting.gameObject.SetActive(false);

        selecter_KeyboardSetting.gameObject.SetActive(false);
        selecter_ControllerSetting.gameObject.SetActive(true);


    }
    public void InitItem_Option()
    {

    }
    public void Back()
    {
        // This invokes the last exit function in the list. At least one must be registered, since
        // an empty list makes the index Count - 1 equal to -1.
        Singleton<BackButtonActionScript>.Instance.exitFuntions[Singleton<BackButtonActionScript>.Instance.exitFuntions.Count - 1]();
    }
}

/*
 * Fronts the popup UI: a save animation, short notices that hide themselves after 2.5 seconds, and
 * a reward canvas that marks the player as being in a popup while it is open.
 */
using UnityEngine;

public class PopUpUICanvas : Singleton<PopUpUICanvas>
{
    public GameObject saveObj;
    public SaveImgAnim saveImg;

    public Obj_SetActiver save_Manual;
    public Obj_SetActiver save_Auto;
    

    public Obj_SetActiver GetSpecificpoint;
    public UI_ETC GetSpecificpointTxt;

    public Obj_SetActiver GetFugitiveSoul;
    public UI_ETC GetFugitiveSoulTxt;

    public Obj_SetActiver GetThurible_Full;
    public UI_ETC GetThurible_FullTxt;

    public Obj_SetActiver GiveFugitiveSoul;
    public UI_ETC GiveFugitiveSoulTxt;


    public TutorialCanvasScript GetSoulGuideReward;
    public NPC_SoulGuideReward soulguidereward;
    #region 저장관련UI
    public void OnSaveUI()
    {
        saveImg.OnAnim();
    }

    public void OnSave_Manual()
    {
    }


    public void OnSave_Auto()
    {
    }

    public void OffSave_Manual()
    {
        save_Manual.Activer_False();
    }

    public void OffSave_Auto()
    {
        save_Auto.Activer_False();
    }

    #endregion

    #region 스페셜포인트라던지 혼자주웠을때 혼을악마레스에게 줬을때
    public void OnGetSpecificPoint()
    {
        GetSpecificpoint.Activer_True();

        GetSpecificpointTxt.SetText();
        
        // Invoke finds the method by its name string, so renaming OffGetSpecificPoint breaks the
        // timer without a compile error. A second call within 2.5 seconds leaves the first timer
        // pending, and that timer hides the notice early.
        Invoke("OffGetSpecificPoint", 2.5f);
        
    }

    public void OffGetSpecificPoint()
    {
        GetSpecificpoint.Activer_False();
    }

    public void OnGetFugitiveSoul()
    {
        GetFugitiveSoul.Activer_True();

        GetFugitiveSoulTxt.SetText();
        Invoke("OffGetFugitiveSoul", 2.5f);
    }

    public void OffGetFugitiveSoul()
    {
        GetFugitiveSoul.Activer_False();
    }


    public void OnGetThurible_Full()
    {
        GetThurible_Full.Activer_True();

        GetThurible_FullTxt.SetText();
        Invoke("OffGetThurible_Full", 2.5f);
    }

    public void OffGetThurible_Full()
    {
        GetThurible_Full.Activer_False();
    }


    public void OnGiveFugitive()
    {
        GiveFugitiveSoul.Activer_True();

        GiveFugitiveSoulTxt.SetText();
        Invoke("OffGiveFugitive", 2.5f);
    }

    public void OffGiveFugitive()
    {
        GiveFugitiveSoul.Activer_False();
    }

    #endregion

    #region 성배멸종지진 퀘스트보상

    /// <summary>
    /// Sets the player's b_isPopUp flag, which stays true until OffGetSoulGuideReward clears it.
    /// </summary>
    public void OnGetSoulGuideReward(int _coin, int _spe)
    {
        GetSoulGuideReward.OnCanvas();
        soulguidereward.SetAll(_coin, _spe);
        PlayerBase.Instance.b_isPopUp = true;
    }

    public void OffGetSoulGuideReward()
    {
        GetSoulGuideReward.OffCanvas();
        PlayerBase.Instance.b_isPopUp = false;
    }

    #endregion
}

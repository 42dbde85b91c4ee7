using System.Collections.Generic;
using UnityEngine;

// The back key (KeyMappingManager's cancel input) closes the last opened UI: each UI pushes its close function
// when it opens and pops it when it closes. With nothing open, the back key opens the in-game menu.
public class BackButtonActionScript : Singleton<BackButtonActionScript>
{
    public delegate void ExitFuntion();

    public List<ExitFuntion> exitFuntions = new List<ExitFuntion>();
    public bool b_BlockCancel;
    public bool b_OnMainMenu;

    void Update()
    {
        if (b_BlockCancel || !KeyMappingManager.InputCancel_Down())
            return;

        if (exitFuntions.Count > 0)
            exitFuntions[exitFuntions.Count - 1]();
        else if (!b_OnMainMenu && Singleton<UIMainMenu>.Instance)
            Singleton<UIMainMenu>.Instance.OnMainMenu();
    }

    public void SetExitFuntions(ExitFuntion _func)
    {
        exitFuntions.Add(_func);
    }

    public void RemovePop(ExitFuntion _func)
    {
        exitFuntions.RemoveAll(f => f == _func);
    }

    public void BlockCancel()
    {
        b_BlockCancel = true;
    }

    public void UnBlockCancel()
    {
        b_BlockCancel = false;
    }

    // The menu opened from the title (options only): the back key closes its pages but never opens the menu.
    public void OnMainMenu()
    {
        b_OnMainMenu = true;
    }

    public void OffMainMenu()
    {
        b_OnMainMenu = false;
    }
}

/*
 * Pools three kinds of dialog objects: text boxes, selection boxes and ready markers. An object
 * counts as free while it is inactive, and each getter hands out the first inactive one it finds.
 */
using UnityEngine;

public class ObjectPooler_DialogManager : Singleton<ObjectPooler_DialogManager>
{
    public Dialog_TextBoxScaler[] txtBoxScaler;
    public Dialog_SelectBoxScaler[] selectBoxScaler;

    public GameObject[] dialogReady;

    /// <summary>
    /// Activating each object once lets Unity run initialization on its components before
    /// AllObjectOff deactivates them again. The fixed count of 3 requires every array to hold at
    /// least three entries, or an IndexOutOfRangeException is thrown.
    /// </summary>
    public void Awake()
    {
        for (int ii = 0; ii < 3; ii++)
        {
            txtBoxScaler[ii].gameObject.SetActive(true);
            selectBoxScaler[ii].gameObject.SetActive(true);
            dialogReady[ii].SetActive(true);
        }

        AllObjectOff();
    }

    public void AllObjectOff()
    {

        for (int ii = 0; ii < 3; ii++)
        {
            txtBoxScaler[ii].gameObject.SetActive(false);
            txtBoxScaler[ii].NullNPC();
            selectBoxScaler[ii].gameObject.SetActive(false);
            selectBoxScaler[ii].NullNPC();
            dialogReady[ii].SetActive(false);
        }


    }

    /// <summary>
    /// Returns null when all markers are active. The getter does not activate what it returns, so
    /// the caller must call SetActive(true) or the same object is handed out again.
    /// </summary>
    public GameObject GetDialogReady()
    {
        for (int ii = 0; ii < dialogReady.Length; ii++)
        {
            if (dialogReady[ii].activeSelf == false)
            {
                return dialogReady[ii];
            }
        }
        return null;
    }

    public Dialog_TextBoxScaler GetTextBoxScaler()
    {
        for (int ii = 0; ii < txtBoxScaler.Length; ii++)
        {
            if (txtBoxScaler[ii].gameObject.activeSelf == false)
            {
                return txtBoxScaler[ii];
            }
        }

        return null;
    }

    public Dialog_SelectBoxScaler GetSelectBoxScaler()
    {
        for (int ii = 0; ii < selectBoxScaler.Length; ii++)
        {
            if (selectBoxScaler[ii].gameObject.activeSelf == false)
            {
                return selectBoxScaler[ii];
            }
        }

        return null;
    }

}

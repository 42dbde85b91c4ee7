/*
 * Keeps this object's local y at mainpos minus 30 per dropdown index and reapplies that on every
 * frame in which any key is held.
 */
using UnityEngine;
using TMPro;

public class UI_DropDown_SelectedPos : MonoBehaviour
{
    public TMP_Dropdown dropdown;
    public float mainpos;

    private void Update()
    {
        if(Input.anyKey)
        {
            SetPos();
        }
    }

    public void SetPos()
    {
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, mainpos - (dropdown.value * 30));
    }
}

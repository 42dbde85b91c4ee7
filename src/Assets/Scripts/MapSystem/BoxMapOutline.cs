/*
 * Shows or hides a set of outline images and tints them with the selected or unselected colour,
 * keeping each state in its own flag. Visibility and colour are independent: selecting does not
 * turn outlines on, and hiding keeps the last colour for the next show.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxMapOutline : MonoBehaviour
{
    public Image[] img_Outlines;
    public Color SelectColor = Color.white;
    public Color UnSelectColor = Color.gray;
    public bool b_isOn;
    public bool b_isSelected;

    public void OnOutlines()
    {
        for (int i = 0; i < img_Outlines.Length; i++)
        {
            img_Outlines[i].gameObject.SetActive(true);
        }
        b_isOn = true;
    }

    public void OffOutlines()
    {
        for (int i = 0; i < img_Outlines.Length; i++)
        {
            img_Outlines[i].gameObject.SetActive(false);
        }
        b_isOn = false;
    }

    public void SelectOutline()
    {
        for (int i = 0; i < img_Outlines.Length; i++)
        {
            img_Outlines[i].color = SelectColor;
        }
        b_isSelected = true;
    }

    public void UnSelectOutlines()
    {
        for (int i = 0; i < img_Outlines.Length; i++)
        {
            img_Outlines[i].color = UnSelectColor;
        }
        b_isSelected = false;
    }
}

/*
 * OnAnim shows the icon for f_ShowTime seconds. Calling it again cancels the pending hide, so the
 * timer restarts.
 */
using UnityEngine;

// 저장할 때 잠깐 보이는 저장 아이콘
public class SaveImgAnim : MonoBehaviour
{
    public GameObject obj_SaveImg;
    public float f_ShowTime = 2f;
    public bool b_isOn;

    public void OnAnim()
    {
        obj_SaveImg.SetActive(true);
        b_isOn = true;
        CancelInvoke("OffAnim");
        Invoke("OffAnim", f_ShowTime);
    }

    void OffAnim()
    {
        obj_SaveImg.SetActive(false);
        b_isOn = false;
    }
}

/*
 * OnObject and OffObject both go through SetMasks, which records the state in b_isOn and then
 * shows or hides every mask together.
 */
using UnityEngine;

// 비밀장소의 스포트라이트: 어둠을 뚫는 마스크를 켜고 끈다.
public class SpotlightMaskScript : MonoBehaviour
{
    public GameObject[] obj_Masks;
    public bool b_isOn;

    public void OnObject()
    {
        SetMasks(true);
    }

    public void OffObject()
    {
        SetMasks(false);
    }

    void SetMasks(bool _isOn)
    {
        b_isOn = _isOn;
        for (int i = 0; i < obj_Masks.Length; i++)
        {
            obj_Masks[i].SetActive(_isOn);
        }
    }
}

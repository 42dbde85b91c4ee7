using UnityEngine;
using UnityEngine.UI;

// 선택한 칸만 밝게 보이게 하는 반전 마스크(InvertedMaskImage)를 켜고 끄고 옮긴다.
public class InvertMaskUIController : MonoBehaviour
{
    public Image img_InvertMask;
    public bool b_isOn;

    public void OnInvertMask()
    {
        b_isOn = true;
        img_InvertMask.gameObject.SetActive(true);
    }

    public void OffInvertMask()
    {
        b_isOn = false;
        img_InvertMask.gameObject.SetActive(false);
    }

    public void MoveMask(Vector3 _pos)
    {
        img_InvertMask.transform.position = _pos;
    }
}

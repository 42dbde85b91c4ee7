/*
 * Each frame the scale steps toward v_TargetScale or zero by at most f_ScaleSpeed × deltaTime in
 * vector length; one to zero is about 1.73 long, about 0.58 s at speed 3.
 */
using UnityEngine;

// 비밀장소의 빛: 켜면 목표 크기까지 커지고, 끄면 0까지 줄어든다.
public class TargetScaling : MonoBehaviour
{
    public Vector3 v_TargetScale = Vector3.one;
    public float f_ScaleSpeed = 3f;
    public bool b_isOn;

    public void OnObject()
    {
        b_isOn = true;
    }

    public void OffObject()
    {
        b_isOn = false;
    }

    void Update()
    {
        transform.localScale = Vector3.MoveTowards(transform.localScale, b_isOn ? v_TargetScale : Vector3.zero, f_ScaleSpeed * Time.deltaTime);
    }
}

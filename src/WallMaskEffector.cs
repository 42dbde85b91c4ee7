/*
 * The two calls only set a goal; Update moves the uniform scale toward it at f_ScaleSpeed vector
 * length per second, so a call can reverse it midway.
 */
using UnityEngine;

// 벽 투시 마스크를 목표 크기까지 키우고 다시 줄인다.
public class WallMaskEffector : MonoBehaviour
{
    public float f_ScaleSpeed = 10f;
    public float f_TargetScale;

    public void OnScaled_Big(float _maxSize)
    {
        f_TargetScale = _maxSize;
    }

    public void OnScaled_Small()
    {
        f_TargetScale = 0f;
    }

    void Update()
    {
        transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one * f_TargetScale, f_ScaleSpeed * Time.deltaTime);
    }
}

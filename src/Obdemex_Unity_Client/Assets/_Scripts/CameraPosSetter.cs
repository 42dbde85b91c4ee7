/*
 * Inspector lists of camera and player positions, indexed by start-position number.
 */
using UnityEngine;

public class CameraPosSetter : MonoBehaviour
{
    [Tooltip("시작 위치 번호별 카메라 위치")]
    public Vector3[] cameraStartPos;
    [Tooltip("시작 위치 번호별 플레이어 위치")]
    public Vector3[] playerStartPos;
}

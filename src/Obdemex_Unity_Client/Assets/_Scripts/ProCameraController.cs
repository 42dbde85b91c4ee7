/*
 * Awake copies the camera's follow smoothness once, so SetCameraSmooth always restores those
 * startup values and not any set later; this needs a ProCamera2D in the scene at Awake, or the
 * read throws. The moving-platform pair zeroes smoothness on entry. It restores smoothness on exit
 * only when an entry was recorded, so a stray exit leaves smoothness untouched.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

// ProCamera2D 호출 모음 (타겟, 위치, 따라가기 부드러움)
public class ProCameraController : Singleton<ProCameraController>
{
    public float f_CamSmoothX;
    public float f_CamSmoothY;
    public bool b_isOnMovePlatform;

    void Awake()
    {
        f_CamSmoothX = ProCamera2D.Instance.HorizontalFollowSmoothness;
        f_CamSmoothY = ProCamera2D.Instance.VerticalFollowSmoothness;
    }

    public void AddCameraTarget(Transform _target)
    {
        // Adds the target with full horizontal and vertical influence and no blend-in time.
        ProCamera2D.Instance.AddCameraTarget(_target, 1f, 1f, 0f);
    }

    public void CameraRemoveAllTarget()
    {
        ProCamera2D.Instance.RemoveAllCameraTargets(0f);
    }

    public void SetCameraPostion(Vector3 _pos)
    {
        Transform tr_Cam = ProCamera2D.Instance.transform;
        // Keeps the camera's current z; only _pos.x and _pos.y are used.
        tr_Cam.position = new Vector3(_pos.x, _pos.y, tr_Cam.position.z);
    }

    public void SetCameraSmooth()
    {
        ProCamera2D.Instance.HorizontalFollowSmoothness = f_CamSmoothX;
        ProCamera2D.Instance.VerticalFollowSmoothness = f_CamSmoothY;
    }

    public void SetCameraSmooth_Zero()
    {
        ProCamera2D.Instance.HorizontalFollowSmoothness = 0f;
        ProCamera2D.Instance.VerticalFollowSmoothness = 0f;
    }

    // 움직이는 발판 위에서는 카메라가 늦게 따라가지 않도록
    public void OnMovePlatform()
    {
        b_isOnMovePlatform = true;
        SetCameraSmooth_Zero();
    }

    public void OutMovePlatform()
    {
        if (b_isOnMovePlatform)
        {
            b_isOnMovePlatform = false;
            SetCameraSmooth();
        }
    }
}

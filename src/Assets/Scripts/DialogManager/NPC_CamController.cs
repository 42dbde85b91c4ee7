/*
 * Redirects a ProCamera2D camera during NPC scenes: SetCam makes one configured transform the
 * camera's only target, and ResetCam puts the player back as the target and restores follow
 * smoothness. The camera is looked up in Start, so SetCam and ResetCam do nothing before then or
 * when no ProCamera2D exists in the scene.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class NPC_CamController : MonoBehaviour
{
    public ProCamera2D procam;
    public Transform[] Tr_CamData;
    // Start is called before the first frame update
    void Start()
    {
        procam = Object.FindObjectOfType<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetCam(int _CamNo)
    {
        if(procam != null)
        {
            // A null entry in Tr_CamData falls back to following the player, and an index outside
            // the array throws.
            if (Tr_CamData[_CamNo] != null)
            {
                // Clearing all targets first leaves the chosen transform as the sole target,
                // rather than one of several the camera frames together.
                procam.RemoveAllCameraTargets();
                procam.AddCameraTarget(Tr_CamData[_CamNo], 1, 1, 0, Vector2.zero);
            }

            else
            {
                procam.RemoveAllCameraTargets();
                procam.AddCameraTarget(Singleton<PlayerBase>.Instance.transform, 1, 1, 0, Vector2.zero);
            }
        }
    }

    public void ResetCam()
    {
        if (procam != null)
        {
            procam.RemoveAllCameraTargets();
            procam.AddCameraTarget(Singleton<PlayerBase>.Instance.transform, 1, 1, 0, Vector2.zero);
            ReSetCamSpeed();
        }
    }

    public void ChangeCamSpeedX(float _Speed)
    {
        procam.HorizontalFollowSmoothness = _Speed;
    }

    public void ChangeCamSpeedY(float _Speed)
    {
        procam.VerticalFollowSmoothness = _Speed;
    }

    public void ReSetCamSpeed()
    {
        // 0.15 is the smoothness that ResetCam restores after a scene has changed either axis.
        ChangeCamSpeedX(0.15f);
        ChangeCamSpeedY(0.15f);
    }
}

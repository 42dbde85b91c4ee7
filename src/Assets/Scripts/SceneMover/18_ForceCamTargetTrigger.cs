/*
 * While the PlayerFinder reports the player inside, every frame replaces all ProCamera2D targets
 * with CamTarget. The first frame after the player leaves puts the player back as the only target,
 * and b_isSetted keeps that release to a single call.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;


public class ForceCamTargetTrigger : MonoBehaviour
{

    public ProCamera2D procam;
    public PlayerFinder finder;
    public Transform CamTarget;

    public bool b_isSetted;

    void Start()
    {
        procam = ProCamera2D.Instance;

        b_isSetted = false;
    }

    void Update()
    {
        if (finder.b_isPlayerOn)
        {
            ConnectCamTarget();
        }
        else if (b_isSetted)
        {
            ReleaseCamTarget();
        }
    }

    public void ConnectCamTarget()
    {
        procam.RemoveAllCameraTargets(0f);
        procam.AddCameraTarget(CamTarget, 1f, 1f, 0f);
        b_isSetted = true;
    }

    public void ReleaseCamTarget()
    {
        procam.RemoveAllCameraTargets(0f);
        procam.AddCameraTarget(PlayerBase.Instance.transform, 1f, 1f, 0f);
        b_isSetted = false;
    }
}

/*
 * Plays a single looping FMOD footstep event for the player. Every 0.3 s the event is paused or
 * resumed depending on whether the player is landed and moving. Trigger contact with a platform
 * sets the event's "ground_type" parameter from the platform's material. Any collision exit sets
 * the ground type to -1, which stops Update from pushing the value.
 */
using UnityEngine;
using FMODUnity;

public class FMod_FootStep : MonoBehaviour
{
    [FMODUnity.EventRef]
    public string InputFootSteps;
    FMOD.Studio.EventInstance FootStepEvent;
    FMOD.Studio.ParameterInstance Param_Groundtype;
    public float f_GroundType;
    public bool b_isMoving;

    // Start is called before the first frame update
    void Start()
    {
        // The instance is created and started once. After that, audibility is controlled only by
        // pausing.
        FootStepEvent = RuntimeManager.CreateInstance(InputFootSteps);
        FootStepEvent.getParameter("ground_type", out Param_Groundtype);

        InvokeRepeating("CallFootSteps", 0, 0.3f);
        FootStepEvent.start();
    }

    void Update()
    {
        // Negative values are skipped, so FMOD keeps the last ground type it was given. The value
        // is written both through the parameter handle and by name.
        if (f_GroundType >= 0)
        {
            Param_Groundtype.setValue(f_GroundType);
            FootStepEvent.setParameterValue("ground_type", f_GroundType);
        }
        else
        {
        }
    }

    void CallFootSteps()
    {
        // Sound plays only when the player is both landed and moving. Both of the other cases
        // pause it in the same way.
        if (Singleton<PlayerBase>.Instance._Mover.b_isLanded && Singleton<PlayerBase>.Instance._Mover.b_isMoving)
        {
            b_isMoving = true;
            FootStepEvent.setPaused(false);
        }
        else if (Singleton<PlayerBase>.Instance._Mover.b_isLanded && Singleton<PlayerBase>.Instance._Mover.b_isMoving == false)
        {
            b_isMoving = false;
            FootStepEvent.setPaused(true);
        }
        else
        {
            b_isMoving = false;
            FootStepEvent.setPaused(true);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.GetComponent<Platform_Base>())
        {
            // Ch1 to Ch3 map to ground types 1 to 3. The other materials leave the previous value,
            // because InitAll does nothing.
            switch (collision.GetComponent<Platform_Base>().PlatformMaterial)
            {
                case E_PlatformMaterial.Ch1:
                    InitAll();
                    f_GroundType = 1;
                    break;
                case E_PlatformMaterial.Ch2:
                    InitAll();
                    f_GroundType = 2;
                    break;
                case E_PlatformMaterial.Ch3:
                    InitAll();
                    f_GroundType = 3;
                    break;
                case E_PlatformMaterial.Ch4:
                    InitAll();
                    break;
                case E_PlatformMaterial.Ch5:
                    InitAll();
                    break;
                case E_PlatformMaterial.Ch6:
                    InitAll();
                    break;
                case E_PlatformMaterial.Ch7:
                    InitAll();
                    break;
                default:
                    break;

            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        f_GroundType = -1;
    }

    void InitAll()
    {
        
    }
}

/*
 * Moves the object every frame along v_MoveSpeed while FadeCanvas reports b_StartOperation,
 * reversing direction every f_MoveTime seconds after an initial f_StartTime delay. Update runs
 * SetDirectionByTime before MoveUpDown, so a flip takes effect on the same frame. ChangeSpeed and
 * ChangeTime override the motion, and ResetSpeed and ResetTime restore the values captured in
 * Start.
 */
using UnityEngine;

public class Obj_UpDown : MonoBehaviour
{
    //True일때 올라감
    public bool b_MoveUp;
    public Vector3 v_StartPos;
    public Vector3 v_MoveSpeed;

    //0일때 즉시 시작
    public float f_StartTime=0;

    bool b_AfterStart = false;

    public float f_MoveTime;
    float f_Timer = 0;

    int tmpDirection = 0;

    /// <summary>
    /// Snapshot of the inspector values taken in Start, used by ResetSpeed and ResetTime.
    /// </summary>
    Vector3 v_OriginalSpeed;
    float f_OriginalTime;

    private void Start()
    {
        v_StartPos = transform.localPosition;

        b_AfterStart = false;
        v_OriginalSpeed = v_MoveSpeed;
        f_OriginalTime = f_MoveTime;
    }
    private void Update()
    {
        if (Singleton<FadeCanvas>.Instance.b_StartOperation)
        {
            SetDirectionByTime();
            MoveUpDown(b_MoveUp);
        }
    }

    void MoveUpDown(bool b_Up)
    {
        if (b_Up)
        {
            tmpDirection = 1;
        }
        else
        {
            tmpDirection = -1;
        }

        // The speed is scaled by 0.01 × 60 × deltaTime, so 5 on an axis moves 0.05 units per frame
        // at 60 fps, which is 3 units per second.
        transform.position = new Vector3(transform.position.x + tmpDirection * v_MoveSpeed.x * 0.01f * 60f * Time.deltaTime, transform.position.y + tmpDirection * v_MoveSpeed.y * 0.01f * 60f * Time.deltaTime, transform.position.z + tmpDirection * v_MoveSpeed.z * 0.01f * 60f * Time.deltaTime);
    }

    /// <summary>
    /// The timer is zeroed on each switch, so any overshoot past the threshold is dropped.
    /// </summary>
    void SetDirectionByTime()
    {
        f_Timer += Time.deltaTime;
        if (b_AfterStart)
        {
            if (f_Timer > f_MoveTime)
            {
                f_Timer = 0;
                b_MoveUp = !b_MoveUp;
            }
        }
        else
        {
            if (f_Timer > f_StartTime)
            {
                f_Timer = 0;
                b_AfterStart = true;
            }
        }
    }

    public void ChangeSpeed(Vector3 _SpeedToChange)
    {
        v_MoveSpeed = _SpeedToChange;
    }

    public void ResetSpeed()
    {
        v_MoveSpeed = v_OriginalSpeed;
    }

    public void ChangeTime(float _TimeToChange)
    {
        f_MoveTime= _TimeToChange;
    }

    public void ResetTime()
    {
        f_MoveTime=f_OriginalTime;
    }
}

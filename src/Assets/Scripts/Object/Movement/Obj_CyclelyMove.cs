/*
 * Moves the object by a fixed step each frame in one direction. Once f_StartTime has passed, it
 * wraps the object along the x axis between two target points. Movement only runs after FadeCanvas
 * reports b_StartOperation.
 */
using UnityEngine;

public class Obj_CyclelyMove : MonoBehaviour
{
    public Transform[] tr_TargetPos = new Transform[2];
    public bool b_MoveRight;

    public Vector3 v_StartPos;
    // 현재 본 코드에서 시간에 따른 보간은 MoveSpeed * 0.01로 이뤄지기 때문에 그 수치를 고려해서 숫자를 넣어줍니다.
    public Vector3 v_MoveSpeed;


    // 타이머 관련 전역 변수
    public float f_StartTime;
    private bool b_AfterStart;
    private float f_Timer;

    int tmpDirection;
    // Use this for initialization
    void Start()
    {
        v_StartPos = this.transform.localPosition;
        b_AfterStart = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (Singleton<FadeCanvas>.Instance.b_StartOperation.Equals(true))
        {
            SetPosByReached();
            MoveObj(b_MoveRight);
        }
    }

    // 지금 위치에서 움직이는 방향당 speed만큼 이동
    void MoveObj(bool b_Right)
    {
        if (b_Right)
        {
            tmpDirection = 1;
        }
        else
        {
            tmpDirection = -1;
        }

        // The step is direction × v_MoveSpeed × 0.01 per Update call, with no Time.deltaTime
        // factor. For example, v_MoveSpeed.x of 5 moves 0.05 units each frame.
        transform.position = new Vector3(transform.position.x + (tmpDirection * v_MoveSpeed.x * 0.01f),
            transform.position.y + (tmpDirection * v_MoveSpeed.y * 0.01f),
            transform.position.z + (tmpDirection * v_MoveSpeed.z * 0.01f));
    }

    void SetPosByReached()
    {
        f_Timer += Time.deltaTime;
        if (b_AfterStart == true)
        {
            if (b_MoveRight)
            {
                // Moving right past tr_TargetPos[1], the object jumps back to tr_TargetPos[0]'s x,
                // keeping its y and z; moving left mirrors this. Only x wraps.
                if (transform.position.x > tr_TargetPos[1].position.x)
                {
                    transform.position = new Vector3(tr_TargetPos[0].position.x, transform.position.y, transform.position.z);
                }
            }
            else
            {
                if (transform.position.x < tr_TargetPos[0].position.x)
                {
                    transform.position = new Vector3(tr_TargetPos[1].position.x, transform.position.y, transform.position.z);
                }
            }
        }
        else
        {
            // Before the delay ends, no wrapping happens, so the object can move past the targets.
            if (f_Timer > f_StartTime)
            {
                f_Timer = 0.0f;
                b_AfterStart = true;
            }
        }
    }

}

/*
 * Spins the Center object around the z axis at f_RotateSpeed degrees per second once started. It
 * either turns continuously in one direction or swings back and forth between f_MinRotateAngle and
 * f_MaxRotateAngle. Rotation begins after FadeCanvas reports b_StartOperation, and optionally also
 * waits for the player in this object's PlayerFinder. After each rotation step, the Platform
 * objects are reset to identity world rotation. Speed drops to zero while the world map or main
 * menu UI is open.
 */
using UnityEngine;

public class Object_Rotate : MonoBehaviour
{
    public GameObject Center;
    [Tooltip("플랫폼일때만 사용. 장애물이면 필요 X")]
    public GameObject[] Platform;

    [Header("공통")]
    [Tooltip("회전속도")]
    public float f_RotateSpeed;
    public float f_CurrentSpeed;


    [Header("회전방향")]
    public bool b_isReverseRotate;

    [Header("각도기반 회전")]
    [Tooltip("체크 안하면 그냥 한방향으로 회전함")]
    public bool b_UseRotateAngle;
    [Range(-180.0f, 180.0f)]
    public float f_MaxRotateAngle;
    [Range(-180.0f, 180.0f)]
    public float f_MinRotateAngle;
    private int f_direction;


    // 외부에서 Start를 동작시키는 조건
    public bool b_Start;

    // 플레이어가 범위 내에 있을 때 회전 True / False
    public bool b_IsStartAtPlayerOn;
    private PlayerFinder finder;
    [Tooltip("최소값이 0 이하일때 사용됨. 기본은 3인데 만약 방향 전환이 안될 경우 속도가 너무 빨라서 그런거니까 수치를 조금씩 올려가면서 테스트해봐야함.")]
    public float f_Offset = 3.0f;

    // Use this for initialization
    void Start()
    {
        b_Start = false;

        if (b_isReverseRotate)
            f_direction = -1;
        else
            f_direction = 1;


        if (finder == null)
        {
            finder = GetComponent<PlayerFinder>();
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Sets the speed every frame: 0 while either UI is open, otherwise f_RotateSpeed, so edits
        // to f_CurrentSpeed do not persist.
        if (Singleton<WorldMapUI>.Instance.isOn == true || Singleton<UIMainMenu>.Instance.isOn == true)
        {
            f_CurrentSpeed = 0;
        }
        else
        {
            if (f_CurrentSpeed != f_RotateSpeed)
            {
                f_CurrentSpeed = f_RotateSpeed;
            }
        }

        if (b_Start.Equals(true))
        {
            // Rotate Angle 체크시 회전각도 내에서만 회전
            if (b_UseRotateAngle.Equals(true))
            {
                if (f_MaxRotateAngle > f_MinRotateAngle)
                {
                    // eulerAngles.z is read in the 0–360 range, so the limits are compared in that
                    // range. When both limits are positive, they are compared directly.
                    if (f_MinRotateAngle > 0.0f)
                    {
                        if (Center.transform.rotation.eulerAngles.z > f_MaxRotateAngle)
                        {
                            f_direction = -1;
                        }
                        else if (Center.transform.rotation.eulerAngles.z < f_MinRotateAngle)
                        {
                            f_direction = 1;
                        }
                        else
                        {

                        }
                    }
                    else if (f_MaxRotateAngle > 0.0f)
                    {
                        // [0]에서 180도까지
                        if (Center.transform.rotation.eulerAngles.z > f_MaxRotateAngle &&
                            Center.transform.rotation.eulerAngles.z < f_MaxRotateAngle + f_Offset)
                        {
                            // When the limits straddle 0, the minimum maps to 360 + min. Each flip
                            // only happens inside a window f_Offset degrees wide just past a
                            // limit, so angles on the far side of the circle do not trigger it.
                            // For example, with min -30, max 45 and offset 3, z in (45, 48) turns
                            // back and z in (327, 330) turns forward. A frame step larger than 3
                            // degrees can skip over the window.
                            f_direction = -1;
                        }
                        else if(Center.transform.rotation.eulerAngles.z < 360.0f + f_MinRotateAngle &&
                           Center.transform.rotation.eulerAngles.z > 360.0f + f_MinRotateAngle - f_Offset)
                        {
                            f_direction = 1;
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        // When both limits are at or below 0, each maps to 360 plus its value; for
                        // example, -90 and -30 become 270 and 330.
                        if (Center.transform.rotation.eulerAngles.z > 360.0f + f_MaxRotateAngle)
                        {
                            f_direction = -1;
                        }
                        else if (Center.transform.rotation.eulerAngles.z < 360.0f + f_MinRotateAngle)
                        {
                            f_direction = 1;
                        }

                        else
                        {
                            Debug.LogError(gameObject + "Rotate에러 최소값과 최대값 사이에 Center를 배치해주세요");
                        }

                    }
                }
                else
                {
                    // If max is not above min, an error is logged every frame and the direction
                    // keeps its previous value.
                    Debug.LogError(gameObject + "Rotate에러 최대값보다 최소값이 큽니다.");
                }
            }
            else
            {
                // 체크 안하면 반전 체크에 따름
                if (b_isReverseRotate)
                    f_direction = -1;
                else
                    f_direction = 1;
            }

            // Transform.Rotate takes degrees, so each frame turns Center by speed × deltaTime
            // degrees in the sign of f_direction.
            Center.transform.Rotate(f_direction * Vector3.forward * Time.deltaTime * f_CurrentSpeed);

            RotatePlatform();
        }
        else
        {
            // 특정 구역에 들어가서 회전시키고자 할 때
            if (Singleton<FadeCanvas>.Instance.b_StartOperation.Equals(true))
            {
                if (b_IsStartAtPlayerOn)
                {
                    // Requires a PlayerFinder on this GameObject when b_IsStartAtPlayerOn is set.
                    // Once b_Start is true, this branch is not reached until b_Start is cleared.
                    if (finder.b_isPlayerOn.Equals(true))
                    {
                        b_Start = true;
                    }
                }
                else
                {
                    b_Start = true;
                }
            }
            
        }


    }

    void RotateByCenter()
    {


    }

    void RotatePlatform()
    {
        // 플랫폼을 제외한 장애물 일때는 회전시키지 않아도 됨
        for (int i = 0; i < Platform.Length; ++i)
        {
            // Sets each platform's world rotation to identity after Center has turned.
            Platform[i].transform.rotation = Quaternion.identity;
        }
    }
}

/*
 * Casts a ray straight down every frame, sorts the hit by tag the way the ground ray script does,
 * and also records the y coordinate where the ray met ground. Here isObj depends on an Object_Base
 * component instead of a tag, so it can be true together with isGround.
 */
using UnityEngine;

public class LandPosRayCastScript : MonoBehaviour
{
    public CapsuleCollider2D height; //세로높이
    public bool isGround;
    public bool isObj;
    public float f_Length; //레이보이는 길이
    public LayerMask layer; //체크할때 볼 레이어명.
    public Transform target;
    public int n_GroundType; //땅 = 1 , 계단 = 2, 물 = 3 , 을위 =4, 을밑 =5 , 오브젝트
    /// <summary>
    /// World y of the last ground hit. It keeps its old value after a miss or a non-ground hit, so
    /// readers should check isGround first.
    /// </summary>
    public float f_AttatchedPoint;

    private void Update()
    {
        RayCastFire(transform.position, -Vector2.up, f_Length);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawRay(transform.position, -Vector2.up * f_Length);
    }

    //origin에서  벡터 방향으로 길이 만큼 레이를 쏜다.
    void RayCastFire(Vector2 _Axis, Vector2 _Dir, float _length)
    {
        Debug.DrawRay(_Axis, _Dir * _length, Color.blue, 0.1f);
        RaycastHit2D hit = Physics2D.Raycast(_Axis, _Dir, _length, layer);

        //문서상 hit에 값이 잡혔다면 아래의 명령 수행.
        if (hit)
        {
            target = hit.transform;

            if (target != null)
            {
                // This is set from the component before the tag checks, so a ground-tagged object
                // reports both flags.
                isObj = target.GetComponent<Object_Base>() != null;

                if (target.CompareTag("Ground"))
                {
                    isGround = true;
                    n_GroundType = 1;
                }
                else if (target.CompareTag("Stair"))
                {
                    isGround = true;
                    n_GroundType = 2;
                }
                else if (target.CompareTag("Water"))
                {
                    isGround = true;
                    n_GroundType = 3;
                }
                else if (target.CompareTag("Platformer_NonPass"))
                {
                    isGround = true;
                    n_GroundType = 4;
                }
                else if (target.CompareTag("Platformer_Pass"))
                {
                    isGround = true;
                    n_GroundType = 5;
                }
                else
                {
                    // Non-ground tags clear target but leave isObj as it was computed above.
                    isGround = false;
                    target = null;
                    n_GroundType = 0;

                }
            }
            else if (target.GetComponent<Object_Base>() != null)
            {
                isObj = true;
            }
            else
            {
                isGround = false;
                target = null;
                n_GroundType = 0;
            }

            if(isGround)
            {
                // hit.point is where the ray meets the collider surface; for example, a platform
                // top at y 1.5 stores 1.5.
                f_AttatchedPoint = hit.point.y;
            }

        }
        else
        {
            isGround = false;
            isObj = false;
            target = null;
            n_GroundType = 0;

        }

    }

}

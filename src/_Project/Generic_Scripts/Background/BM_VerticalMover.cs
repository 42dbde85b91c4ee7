/*
 * Moves an object up or down on its local Y axis. In repeat mode it snaps back to startPostion_Y
 * after crossing endPostion_Y. In rotation mode it bounces between the two values, reversing at
 * each end. Start reorders the endpoints once so that the end lies in the direction of travel, and
 * Update relies on that ordering.
 */
using UnityEngine;

public class BM_VerticalMover : MonoBehaviour, BM_Interface {
    [Header("End위치로 이동후 Start에서 새로이동")]
    public bool isRepeat;
    [Header("End위치로 이동후 Start위치로 다시이동")]
    public bool isRotation;
    [Header("")]
    public E_Vertical moveDirection;
    public float endPostion_Y;
    public float startPostion_Y;    
    public float moveSpeed;

    bool isPositionEnd;

    /// <summary>
    /// If the end is behind the starting local Y, for example moving Down from y=0 toward end=3,
    /// the endpoints are swapped. This keeps the crossing checks in Update reachable.
    /// </summary>
    public void Start() {
        if (moveDirection == E_Vertical.Down) {
            if (endPostion_Y > transform.localPosition.y) {
                var tmp = endPostion_Y;
                endPostion_Y = startPostion_Y;
                startPostion_Y = tmp;
            }
        }
        else {
            if (endPostion_Y < transform.localPosition.y) {
                var tmp = endPostion_Y;
                endPostion_Y = startPostion_Y;
                startPostion_Y = tmp;
            }
        }
    }

    void Update() {
        if (isRepeat) {

            // The enum's integer value gives the sign and size of each step along Y.
            transform.localPosition += Vector3.up * (int)moveDirection * Time.deltaTime * moveSpeed;
            if (moveDirection == E_Vertical.Down) {
                if (transform.localPosition.y < endPostion_Y) {
                    transform.localPosition = new Vector3(transform.localPosition.x, startPostion_Y);
                }
            }
            else {
                if (transform.localPosition.y > endPostion_Y) {
                    transform.localPosition = new Vector3(transform.localPosition.x, startPostion_Y);
                }
            }
        }
        else if (isRotation) {
            // After the object crosses the end, it is clamped there, its direction flips, and the
            // endpoints swap. The next leg then heads back toward the old start.
            transform.localPosition += Vector3.up * (int)moveDirection * Time.deltaTime * moveSpeed;
            if (moveDirection == E_Vertical.Down) {
                if (transform.localPosition.y < endPostion_Y) {
                    transform.localPosition = new Vector3(transform.localPosition.x, endPostion_Y);
                    moveDirection = E_Vertical.Up;
                    var tmp = endPostion_Y;
                    endPostion_Y = startPostion_Y;
                    startPostion_Y = tmp;
                }
            }
            else {
                if (transform.localPosition.y > endPostion_Y) {
                    transform.localPosition = new Vector3(transform.localPosition.x, endPostion_Y);
                    moveDirection = E_Vertical.Down;
                    var tmp = endPostion_Y;
                    endPostion_Y = startPostion_Y;
                    startPostion_Y = tmp;
                }
            }
        }
    }
}

/*
 * Moves an object left or right along X in one of two modes. In repeat mode it wraps back to a
 * start point after passing an end point. It measures that either by the start and end X values or
 * by the sprite's edges against two line transforms. In rotation mode it ping-pongs between the
 * two X values, turning around at each end and optionally flipping the sprite. Start orders the
 * two X values once so that Update can always test against endPostion_X in the direction of
 * travel.
 */
using UnityEngine;

public class BM_HorizontalMover : MonoBehaviour, BM_Interface {
    public SpriteRenderer sprr;
    [Header("End위치로 이동후 Start에서 새로이동")]
    public bool isRepeat;
    [Header("End위치로 이동후 Start위치로 다시이동")]
    public bool isRotation;
    [Header("End위치로 이동후 Sprite Flip")]
    public bool isFlip;

    public float endPostion_X;
    public float startPostion_X;
    public bool useLine_Repeat;

    public Transform endLine;
    public Transform startLine;
    [Header("")]
    public E_Horizontal moveDirection = E_Horizontal.Left;
    public float moveSpeed;

    bool isPositionEnd;

    public bool uselocalPos;                        // LineTransform을 부모-자식 관계일때 True

    /// <summary>
    /// Swaps the endpoints when the end lies behind the object's starting local X. For example,
    /// moving Left from x=0 with start=-5 and end=5 swaps them to end=-5 and start=5, so the Update
    /// checks for passing the end are ever reached.
    /// </summary>
    public void Start() {
        if(moveDirection == E_Horizontal.Left) {
            if(endPostion_X > transform.localPosition.x) {
                var tmp = endPostion_X;
                endPostion_X = startPostion_X;
                startPostion_X = tmp;
            }
        }
        else {
            if (endPostion_X < transform.localPosition.x) {
                var tmp = endPostion_X;
                endPostion_X = startPostion_X;
                startPostion_X = tmp;
            }
        }
    }

    void Update() {
        if(isRepeat) {

            // The enum's integer value sets the sign and scale of the step, so one line serves
            // both directions.
            transform.position += Vector3.right * (int)moveDirection * Time.deltaTime * moveSpeed;
            if(moveDirection == E_Horizontal.Left) {
                if (useLine_Repeat == false) {
                    if (transform.localPosition.x < endPostion_X) {
                        transform.localPosition = new Vector3(startPostion_X, transform.localPosition.y);
                    }
                }
                else {
                    if(uselocalPos == false) { 
                        // For leftward motion, the sprite's right edge (centre plus half-width)
                        // must pass left of endLine before it wraps. It is then placed with its
                        // left edge on startLine, so it re-enters fully off the far side. This
                        // needs sprr to be assigned.
                        if (transform.position.x + sprr.bounds.extents.x < endLine.position.x) {
                            transform.position = new Vector3(startLine.position.x + sprr.bounds.extents.x, transform.position.y, transform.position.z);
                        }
                    }
                }
            }
            else {
                if (useLine_Repeat == false) {  
                    if (transform.localPosition.x > endPostion_X) {
                        transform.localPosition = new Vector3(startPostion_X, transform.localPosition.y);
                    }
                }
                else {
                    if (uselocalPos == false) {
                        if (transform.position.x - sprr.bounds.extents.x > endLine.position.x) {
                            transform.position = new Vector3(startLine.position.x - sprr.bounds.extents.x, transform.position.y, transform.position.z);
                        }
                    }
                }
            }
        }
        else if(isRotation) {
            // Rotation mode clamps to the end on overshoot so no distance is lost past the bound.
            // It then reverses direction and swaps the endpoints, so the old start becomes the
            // next target. The same swap runs on both branches, which keeps endPostion_X always
            // ahead of the motion.
            transform.localPosition += Vector3.right * (int)moveDirection * Time.deltaTime * moveSpeed;
            if(moveDirection == E_Horizontal.Left) {
                if (transform.localPosition.x < endPostion_X) {
                    transform.localPosition = new Vector3(endPostion_X, transform.localPosition.y);
                    moveDirection = E_Horizontal.Right;
                    var tmp = endPostion_X;
                    endPostion_X = startPostion_X;
                    startPostion_X = tmp;
                    if(isFlip) {
                        gameObject.GetComponent<SpriteRenderer>().flipX = !gameObject.GetComponent<SpriteRenderer>().flipX;
                    }
                }
            }
            else {                
                if (transform.localPosition.x > endPostion_X) {
                    transform.localPosition = new Vector3(endPostion_X, transform.localPosition.y);
                    moveDirection = E_Horizontal.Left;
                    var tmp = endPostion_X;
                    endPostion_X = startPostion_X;
                    startPostion_X = tmp;
                    if (isFlip) {
                        gameObject.GetComponent<SpriteRenderer>().flipX = !gameObject.GetComponent<SpriteRenderer>().flipX;
                    }
                }
            }
        }
    }



    /// <summary>
    /// Fills sprr from this object's SpriteRenderer; the line-based wrap reads its bounds.
    /// </summary>
    public void GetSpriteRenderer() {
        sprr = GetComponent<SpriteRenderer>();
    }
}

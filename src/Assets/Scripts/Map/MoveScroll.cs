/*
 * Scrolls a row of transforms without end. Any element that passes endXLocalPosition jumps to sit
 * localOffsetX beyond the trailing element and becomes the new trailing one. LateUpdate then
 * places it again against the old trailing element, once all movement for the frame is done.
 */
using UnityEngine;

public class MoveScroll : MonoBehaviour
{
    public Transform[] trans;
    public bool moveLeft = true;
    public float speed = 5;
    public float endXLocalPosition;
    public float localOffsetX;
    /// <summary>
    /// lastIndex is the trailing element. Start assumes the array order puts the last entry at the
    /// trailing end when moving left, and the first entry when moving right.
    /// </summary>
    int lastIndex;
    bool check = false;
    int oldIndex;
    void Start()
    {
        if (moveLeft == true)
        {
            lastIndex = trans.Length - 1;
        }
        else
        {
            lastIndex = 0;
        }

    }

    // Update is called once per frame
    public void Update()
    {
        for (int ii = 0; ii < trans.Length; ii++)
        {
            if (moveLeft == true)
            {


                trans[ii].localPosition += Vector3.left * speed * Time.deltaTime;
                if (trans[ii].localPosition.x < endXLocalPosition)
                {
                    // For example, moving left with offset 4 and the trailing element at x = 6,
                    // the wrapped element lands at x = 10. Elements later in this loop still move
                    // this frame, which is why LateUpdate sets the gap again.
                    trans[ii].localPosition = trans[lastIndex].localPosition + Vector3.right * localOffsetX;
                    oldIndex = lastIndex;
                    lastIndex = ii;
                    check = true;


                }
            }
            else
            {
                trans[ii].localPosition += Vector3.right * speed * Time.deltaTime;
                if (trans[ii].localPosition.x > endXLocalPosition)
                {
                    trans[ii].localPosition = trans[lastIndex].localPosition + Vector3.left * localOffsetX;
                    oldIndex = lastIndex;
                    lastIndex = ii;
                    check = true;


                }
            }


        }


    }

    private void LateUpdate()
    {
        if (check == true)
        {
            if (moveLeft == true)
            {
                trans[lastIndex].localPosition = trans[oldIndex].localPosition + Vector3.right * localOffsetX;
            }
            else
            {
                trans[lastIndex].localPosition = trans[oldIndex].localPosition + Vector3.left * localOffsetX;
            }
            check = false;
        }

    }
}

/*
 * Scrolls two transforms to the right in a leapfrog loop, either smoothly each frame or in fixed
 * jumps every fakeDelay seconds. currentIndex marks which one is checked. Once that one passes
 * offset, it is placed offset behind the other and the index switches, so the pair covers a
 * continuous strip.
 */
using UnityEngine;

public class MakingRotation : MonoBehaviour {
    public Transform first;
    public Transform second;
    public int currentIndex; // 숫자 0~1
    public float offset; // 두 카메라 간의 거리
    public float moveSpeed;

    float timer;
    public bool isFakeFrame;
    public float fakeDelay;
    public float moveFakeOffset;

    public void Update() {
        if (isFakeFrame == false) {
            first.transform.localPosition += Vector3.right * Time.deltaTime * moveSpeed;
            second.transform.localPosition += Vector3.right * Time.deltaTime * moveSpeed;

            // With offset 10, if first reaches x=10.1 while second sits at 0.1, first moves to
            // -9.9. Second becomes the one checked next, so the two keep alternating. The reset
            // also zeroes Y and Z.
            if(currentIndex == 0) {
                if(first.transform.localPosition.x > offset) {
                    currentIndex = 1;
                    first.transform.localPosition = new Vector3(second.transform.localPosition.x - offset, 0, 0);
                }
            }
            else  {
                if (second.transform.localPosition.x > offset) {
                    currentIndex = 0;
                    second.transform.localPosition = new Vector3(first.transform.localPosition.x - offset, 0, 0);
                }
            }
        }
        else {
            // Fake-frame mode moves by moveFakeOffset once per fakeDelay instead of continuously,
            // then runs the same leapfrog check.
            timer += Time.deltaTime;

            if(timer > fakeDelay) {
                first.transform.localPosition += Vector3.right * moveFakeOffset;
                second.transform.localPosition += Vector3.right * moveFakeOffset;

                
                if (currentIndex == 0) {
                    if (first.transform.localPosition.x > offset) {
                        currentIndex = 1;
                        first.transform.localPosition = new Vector3(second.transform.localPosition.x - offset, 0, 0);
                    }
                }
                else {
                    if (second.transform.localPosition.x > offset) {
                        currentIndex = 0;
                        second.transform.localPosition = new Vector3(first.transform.localPosition.x - offset, 0, 0);
                    }
                }

                timer = 0;
            }
        }
    }
}

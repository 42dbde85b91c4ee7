/*
 * Pulses the object's uniform scale between minScale and maxScale at scaleSpeed units per second,
 * reversing direction at each bound.
 */
using UnityEngine;

public class LampLightMask : MonoBehaviour
{
    int scale = 1;
    public float minScale;
    public float maxScale;

    public float scaleSpeed;

	// Update is called once per frame
	void Update ()
    {
        transform.localScale += Vector3.one * scale * scaleSpeed * Time.deltaTime;

        // Only x is tested, and hitting a bound snaps all three axes to it.
        if (transform.localScale.x > maxScale)
        {
            transform.localScale = Vector3.one * maxScale;
            scale = -1;
        }
        else if (transform.localScale.x < minScale)
        {
            transform.localScale = Vector3.one * minScale;
            scale = 1;
        }
    }
}

/*
 * Grows the object from unit scale after OnRoar until its x scale passes 12, then hides it.
 */
using UnityEngine;

public class RoarEffect : MonoBehaviour
{
    public bool isOn;
    public float scaleSpeed;

    public void OnRoar(Vector3 _pos)
    {
        isOn = true;
        transform.position = _pos;
        transform.localScale =Vector3.one;
    }

    public void Update()
    {
        if(isOn)
        {
            transform.localScale += (Vector3.one*Time.deltaTime*scaleSpeed);
            // With scaleSpeed 11, this takes about one second from scale 1.
            if(transform.localScale.x >12)
            {
                isOn = false;
                gameObject.SetActive(false);
            }
        }
        
    }
}

/*
 * While isAutoForce is set, gives addforceBody a rightward impulse of size power every
 * autoForceDelay seconds and restarts the timer.
 */
using UnityEngine;

public class ChainObject : MonoBehaviour {
    public bool isAutoForce;
    public Rigidbody2D addforceBody;
    float timer = 0;
    public float power;
    public float autoForceDelay;
    
    void Update () {
        if(isAutoForce) {
            timer += Time.deltaTime;
            if(timer > autoForceDelay) {
                timer = 0;
                addforceBody.AddForce(Vector2.right * power, ForceMode2D.Impulse);
            }        
        }
    }
}

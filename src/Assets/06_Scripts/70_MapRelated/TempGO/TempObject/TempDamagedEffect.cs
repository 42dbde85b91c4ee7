/*
 * When enabled, it may give trans_RandRot a random z angle, then plays the named animator state.
 */
using UnityEngine;

public class TempDamagedEffect : MonoBehaviour
{
    public Animator anim;
    public string str_ToPlay;

    public Transform trans_RandRot;
    public bool b_RandRotation;



    private void OnEnable()
    {

        if (b_RandRotation)
        {
            // The integer Range gives whole angles from -30 to 29 degrees.
            trans_RandRot.transform.rotation = Quaternion.Euler(0, 0, Random.Range(-30, 30));
        }
        anim.Play(str_ToPlay);
    }






}

/*
 * Every time this object is enabled, msvshooter fires one volley.
 */
using UnityEngine;


public class MassiveBulletTrigger : MonoBehaviour
{
    public MassiveBulletShooter msvshooter;
    private void OnEnable()
    {
        msvshooter.MassiveShoot();
    }
}

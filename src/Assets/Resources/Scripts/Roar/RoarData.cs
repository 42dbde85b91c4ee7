/*
 * Asset holding roar offset, duration, per-step delay and strength settings.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RoarData", menuName = "Roar")]
public class RoarData : ScriptableObject
{
    public Vector3 offsetPos;

    public float duration;
    public float eachDelay;
    public float strength;
}

/*
 * Singleton that hands other code this object's current world position.
 */
using UnityEngine;

public class ManaBarPosition : Singleton<ManaBarPosition>
{
    Vector3 fPosition = new Vector3(-16.0f, 9.0f, 0.0f);

    public Vector3 GetPosition()
    {
        return transform.position;
    }
}

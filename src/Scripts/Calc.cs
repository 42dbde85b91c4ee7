/*
 * Static helper that builds a Vector2 from two floats.
 */
using UnityEngine;

public static class Calc
{
    public static Vector2 CVector2(float x, float y)
    {
        return new Vector2(x, y);
    }
}

/*
 * Serializable pairing of a UI RectTransform with a position and a flag.
 */
using UnityEngine;

[System.Serializable]
public struct ItemPos
{
    public RectTransform obj;
    public Vector2 pos;
    public bool b_AfterSetted;
}

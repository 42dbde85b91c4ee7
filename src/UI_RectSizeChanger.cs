/*
 * Overwrites the rect's size with v_Size every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_RectSizeChanger : MonoBehaviour
{
    public RectTransform rect;
    public Vector2 v_Size;

    void Update()
    {
        rect.sizeDelta = v_Size;
    }
}

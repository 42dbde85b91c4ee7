/*
 * Pins the object to v_Pos on enable and every frame. It uses rect's local position if rect is
 * assigned, otherwise the world position with the rotation reset.
 */
using UnityEngine;

public class UI_SettingTemplatePosAnchor : MonoBehaviour
{
    public Vector2 v_Pos;
    public RectTransform rect;

    void OnEnable()
    {
        if (rect)
            rect.localPosition = v_Pos;
        else
            gameObject.transform.SetPositionAndRotation(v_Pos, Quaternion.identity);
    }
    void Update ()
    {
        if (rect)
            rect.localPosition = v_Pos;
        else
            gameObject.transform.SetPositionAndRotation(v_Pos, Quaternion.identity);
    }

}

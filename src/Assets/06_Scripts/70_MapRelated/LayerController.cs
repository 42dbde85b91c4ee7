/*
 * Extension methods that set or compare a GameObject's layer by name through
 * LayerMask.NameToLayer, which returns -1 for an unknown name.
 */
using UnityEngine;

public static class LayerController
{
    public static void ChangeLayer(this GameObject _obj, string _layerName)
    {
        _obj.layer = LayerMask.NameToLayer(_layerName);
    }

    public static bool IsSameLayer(this GameObject _obj, string _layerName)
    {
        return _obj.layer == LayerMask.NameToLayer(_layerName);
    }

    public static bool IsAttachedPlayerHit(this GameObject _obj)
    {
        return IsSameLayer(_obj, "Player_Hit");
    }
}

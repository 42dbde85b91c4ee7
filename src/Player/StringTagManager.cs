/*
 * Tag name constants for scene objects, plus helpers to set and compare a GameObject's tag.
 */
using UnityEngine;

public struct StringTagManager
{
    public const string tag_Ground = "Ground";
    public const string tag_Stair = "Stair";
    public const string tag_Water = "Water";
    public const string tag_Platformer_NonPass = "Platformer_NonPass";
    public const string tag_Platformer_Pass = "Platformer_Pass";

    public const string tag_Object = "Object";
    public const string tag_Object_Moveable = "Object_Moveable";
    public const string tag_Blocker = "Blocker";

    public static void ChangeTag(GameObject obj, string _tochange)
    {
        // The tag is written only when it differs from the current one.
        if (!obj.CompareTag(_tochange))
        {
            obj.tag = _tochange;
        }
    }
    /// <summary>
    /// An instance method, unlike ChangeTag, so it has to be called on a StringTagManager value.
    /// </summary>
    public bool IsSameTag(GameObject obj, string _tocheck)
    {
        return (obj.tag.Equals(_tocheck));
    }


}

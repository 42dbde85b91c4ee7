/*
 * Activates the objs entry at the given index; nothing here deactivates it again.
 */
using UnityEngine;

public class Obj_SetByAnim : MonoBehaviour
{
    public GameObject[] objs;

    public void ObjSetByAnim(int _ObjNo)
    {
        objs[_ObjNo].SetActive(true);
    }
}

/*
 * SendActive and SendDisable forward to Reciever, whose SetActiveObj and DisableObj switch every
 * object in its own objs on or off. Reciever may be this same component.
 */
using UnityEngine;

public class Obj_Disabler : MonoBehaviour
{
    [Tooltip("Sender와 Reciever를 한곳에 놨음")]
    public Obj_Disabler Reciever;
    public GameObject[] objs;
    public void SendActive()
    {
        Reciever.SetActiveObj();
    }

    public void SendDisable()
    {
        Reciever.DisableObj();
    }
    public void SetActiveObj()
    {
        for(int i=0;i<objs.Length;i++)
        {
            objs[i].SetActive(true);
        }
    }

    public void DisableObj()
    {
        for(int i=0;i<objs.Length;i++)
        {
            objs[i].SetActive(false);
        }
    }
}

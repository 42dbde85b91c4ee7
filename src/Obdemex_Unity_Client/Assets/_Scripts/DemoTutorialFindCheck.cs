/*
 * OnTuto turns on every obj_Tuto object and sets b_isTutoOn; nothing here turns them off.
 */
using UnityEngine;

public class DemoTutorialFindCheck : MonoBehaviour
{
    public GameObject[] obj_Tuto;
    public bool b_isTutoOn;

    public void OnTuto()
    {
        for (int i = 0; i < obj_Tuto.Length; i++)
        {
            obj_Tuto[i].SetActive(true);
        }
        b_isTutoOn = true;
    }
}

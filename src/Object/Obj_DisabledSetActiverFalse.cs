/*
 * When this object is disabled, calls Activer_False on the linked Obj_SetActiver and then
 * activates every non-null entry in ObjToenable.
 */
using UnityEngine;

public class Obj_DisabledSetActiverFalse : MonoBehaviour
{
    [Header("BossEventAnimator-Disabler(0)-DisableObj에 넣어주세요")]
    public Obj_SetActiver setactiver;

    public GameObject[] ObjToenable;
    private void OnDisable()
    {
        setactiver.Activer_False();
        for (int i = 0; i < ObjToenable.Length; i++)
        {
            // Empty slots in the array are skipped.
            if (ObjToenable[i])
            {
                ObjToenable[i].SetActive(true);
            }
        }
    }
}

/*
 * When enabled while FadeCanvas reports b_StartOperation and b_isAfterMonsterConnected is set,
 * this applies a change to linked objects. With b_ToOriginal, it resets the Obj_UpDown speeds and
 * times and calls Activer_False; without it, it applies new speeds and times and calls
 * Activer_True.
 */
using UnityEngine;

public class MonsterRage : MonoBehaviour
{
    public bool b_isAfterMonsterConnected;
    public bool b_ToOriginal;

    public bool b_UseChangeUpDownSpeed;
    public Obj_UpDown[] ObjUpDown;
    public Vector3[] v_SpeedToChange;
    public float[] f_MoveTime;

    public bool b_UseSetActive;
    public Obj_SetActiver[] ObjSetActiver;

    /// <summary>
    /// Runs on every enable, so re-enabling the object applies the change again.
    /// </summary>
    private void OnEnable()
    {
        //次のモンスターが出る前にやっておく
        if(Singleton<FadeCanvas>.Instance.b_StartOperation && b_isAfterMonsterConnected)
        {
            #region obj Up Down
            if(b_UseChangeUpDownSpeed)
            {
                if(b_ToOriginal)
                {
                    for(int i = 0; i < ObjUpDown.Length; i++)
                    {
                        ObjUpDown[i].ResetSpeed();
                        ObjUpDown[i].ResetTime();
                    }
                }
                else
                {
                    // v_SpeedToChange and f_MoveTime are read at the same index as ObjUpDown, so
                    // each needs at least as many entries.
                    for(int i = 0 ; i < ObjUpDown.Length ; i++)
                    {
                        ObjUpDown[i].ChangeSpeed(v_SpeedToChange[i]);
                        ObjUpDown[i].ChangeTime(f_MoveTime[i]);
                    }
                }
            }
            #endregion

            #region Setactive
            if(b_UseSetActive)
            {
                if(b_ToOriginal)
                {
                    for(int i = 0;i < ObjSetActiver.Length; i++)
                    {
                        ObjSetActiver[i].Activer_False();
                    }
                }
                else
                {
                    for (int i = 0; i < ObjSetActiver.Length; i++)
                    {
                        ObjSetActiver[i].Activer_True();
                    }
                }
            }
            #endregion
        }
    }
}

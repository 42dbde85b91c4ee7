/*
 * Toggles the SuddenDeathScript with the top-row 0 key: it starts when stopped, and when moving it
 * is reset through InitSuddenDeath rather than destroyed.
 */
using UnityEngine;

public class SuddenDeathStart : MonoBehaviour
{
    public SuddenDeathScript suddendeathobj;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            if (suddendeathobj.b_isMoving)
            {
                EndSuddenDeath();
            }
            else
            {
                StartSuddenDeath();
            }
        }
    }

    public void StartSuddenDeath()
    {
        suddendeathobj.StartSuddenDeath();
    }
    public void EndSuddenDeath()
    {
        suddendeathobj.InitSuddenDeath();
    }
}

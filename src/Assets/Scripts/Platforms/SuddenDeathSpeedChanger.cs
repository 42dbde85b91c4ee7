/*
 * While a collider stays in this trigger and the PlayerFinder reports the player on, the
 * SuddenDeathScript gets v_SpeedToAdd as its extra speed. On exit, if the finder still reports the
 * player, the extra speed is cleared; otherwise it is kept.
 */
using UnityEngine;

public class SuddenDeathSpeedChanger : MonoBehaviour
{
    public SuddenDeathScript suddendeath;
    public PlayerFinder finder;
    public Vector2 v_SpeedToAdd;

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (finder.b_isPlayerOn)
        {
            suddendeath.n_isSpeedAddedbyCol = 1;
            suddendeath.v_AddedSpeed = v_SpeedToAdd;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (finder.b_isPlayerOn)
        {
            suddendeath.n_isSpeedAddedbyCol = 0;
            suddendeath.v_AddedSpeed = Vector2.zero;
        }
    }
}

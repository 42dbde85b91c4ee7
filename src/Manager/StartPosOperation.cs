/*
 * Puts the player into Lilly_Soul form, freezes input and starts BGM 0 through the linked
 * CinematicEvent.
 */
using UnityEngine;

public class StartPosOperation : MonoBehaviour
{


    public CinematicEvent cinem;
    
    public void StartPosOperate()
    {
        cinem.ChangePlayerTypeForce_Lilly_Soul();
        cinem.BlockPlayer();
        cinem.ChangeBGM(0);
    }
}

/*
 * Routes light-mask and blackout requests through the singleton, forwarding them to the player's
 * effector and to an assigned SecretBlackOut component so callers need no direct references.
 */
using Gcaseres.SpriteAlphaMask.Core.Components;
using UnityEngine;

public class MaskingManager : Singleton<MaskingManager>
{
    public SpriteAlphaMaskSystem system;

    public SecretBlackOut secretBlack;
    
    public void TakeLightMaskByMonster_InChild0(GameObject _obj)
    {

    }

    public void OnPlayerLightMask()
    {
        PlayerBase.Instance._Effector.OnPlayerLightMask();
    }

    public void OnBlackOut()
    {
        

            secretBlack.OnBlackOut();
        
    }

    public void OffBlackOut()
    {
        
            secretBlack.OffBlackOut();


        

    }
}

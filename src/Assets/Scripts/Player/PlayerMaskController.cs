/*
 * Uses a flag so that repeated OnPlayerWallMask calls neither re-enable the wall mask nor apply a
 * new size. OffPlayerWallMask always clears the flag and turns the mask off.
 */
using UnityEngine;

public class PlayerMaskController : MonoBehaviour
{
    public bool isPlayerMaskON;

    public void OnPlayerWallMask(float _maskSize)
    {
        if (!isPlayerMaskON)
        {
            isPlayerMaskON = true;
            Singleton<PlayerBase>.Instance.OnOffWallMask(true, false, _maskSize);
        }
    }

    public void OffPlayerWallMask()
    {
        isPlayerMaskON = false;
        Singleton<PlayerBase>.Instance.OnOffWallMask(false, false, 0f);
    }
}

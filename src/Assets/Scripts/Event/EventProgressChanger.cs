/*
 * Every frame in which the sibling PlayerFinder reports the player present, writes
 * n_ProgressToChange into the shared static progress; the finder is fetched on first use and then
 * cached.
 */
using UnityEngine;

public class EventProgressChanger : MonoBehaviour
{
    PlayerFinder playerfinder
    {
        get
        {
            if (mPlayerFinder == null)
            {
                mPlayerFinder = GetComponent<PlayerFinder>();
            }


            return mPlayerFinder;
        }
    }

    public int n_ProgressToChange;

    private PlayerFinder mPlayerFinder;

    void Update()
    {
        if(playerfinder.b_isPlayerOn)
        {
            Singleton<StaticDataManager>.Instance.SetProgress(n_ProgressToChange);
            
        }
    }
}

/*
 * Applies progress values to NPCs at the start and the end of a scene-exit cinematic. It reads
 * three parallel arrays with the same index: NPC ID, start value and end value. Start values are
 * set without saving, and the player is also frozen. End values are saved, and the SceneMover is
 * told that the cinematic is over.
 */
using UnityEngine;

public class Cinematic_SceneOut : MonoBehaviour
{
    public int[] n_NPCID;
    public int[] n_ProgressStart;
    public int[] n_ProgressEnd;


    public SceneMover scenemover;
    /// <summary>
    /// Falls back to the SceneMover on this GameObject when the field is unassigned.
    /// </summary>
    public SceneMover _scenemover
    {
        get
        {
            if(scenemover == null)
            {
                scenemover = GetComponent<SceneMover>();
            }
            return scenemover;
        }
    }
    
    public void setNPCProgress_Start()
    {
        for (int i = 0; i < n_NPCID.Length; i++)
        {
            // A value of 0 or less means the NPC keeps its current progress. Both progress arrays
            // must be at least as long as n_NPCID.
            if (n_ProgressStart[i] > 0)
            {
                Singleton<Manager_NPCProgress>.Instance.ChangeNPCProgress_NonSave(n_NPCID[i], n_ProgressStart[i]);
            }
        }
        _scenemover.RequestCinematicEnd(true);
        BlockPlayer();

        Singleton<PlayerBase>.Instance._Mover.StopMoving();
    }

    public void setNPCProgress_End()
    {
        for (int i = 0; i < n_NPCID.Length; i++)
        {
            if (n_ProgressEnd[i] > 0)
            {
                Singleton<Manager_NPCProgress>.Instance.ChangeNPCProgress_Save(n_NPCID[i], n_ProgressEnd[i]);
            }
        }
        _scenemover.RequestCinematicEnd(false);
    }

    public void BlockPlayer()
    {
        Singleton<PlayerBase>.Instance.BlockInPut();
        Singleton<PlayerBase>.Instance.PlayingOff();
    }
    public void UnblockPlayer()
    {
        Singleton<PlayerBase>.Instance.UnBlockInput();
        Singleton<PlayerBase>.Instance.PlayingOn();
    }


}

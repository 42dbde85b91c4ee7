/*
 * Trigger that fires once, when PlayerFinder reports the player inside it. It then sets either the
 * global game progress or one NPC's progress, which is saved, and marks itself used so that it
 * never fires again.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(PlayerFinder))]
public class ProgressChanger : MonoBehaviour
{
    public enum e_Type
    {
        GameProgress,
        NPCProgress
    }
    PlayerFinder mFinder;
    public PlayerFinder finder
    {
        get
        {
            if(mFinder == null)
            {
                mFinder = GetComponent<PlayerFinder>();
            }
            return mFinder;
        }
    }
    public e_Type ProgressType;
    public bool b_Used;
    [Tooltip("NPC 전용")]
    public int n_NPCID;

    public int n_ToChange;

    public bool b_NpcisInThisScene;

    
	// Update is called once per frame
	void Update ()
    {
        // b_Used latches after the first pass, so staying in the trigger does not apply the change
        // again.
        if(b_Used == false && finder.b_isPlayerOn)
        {
            if(ProgressType == e_Type.GameProgress)
            {
                Singleton<StaticDataManager>.Instance.SetProgress(n_ToChange);
                b_Used = true;
            }
            else if (ProgressType == e_Type.NPCProgress)
            {
                Singleton<Manager_NPCProgress>.Instance.ChangeNPCProgress_Save(n_NPCID, n_ToChange);
                // ChangeNPCProgress_Save already rebuilds the NPC page. This call rebuilds it
                // again when the flag is set.
                if (b_NpcisInThisScene == true)
                {
                    Singleton<NPCManager>.Instance.InitNPCPage();
                }
                b_Used = true;
            }
        }
	}
}

/*
 * Switches the player's type once, hidden behind a fade. While the player's hit collider stays in
 * the trigger, the first contact blocks input, sets the fade speed and fades out with ChangePlayer
 * as the callback. ChangePlayer swaps the type if it differs, optionally raises stats, optionally
 * autosaves, hides Obj, and then fades back in at speed 2.0 with input unblocked after a
 * half-second delay.
 */
using UnityEngine;

public class Event_PlayerForceChanger : MonoBehaviour
{

    public PlayerMover.PlayerType playerType;
    public bool b_Used;
    public GameObject Obj;
    public NPC_StatusIncreaser increaser;
    public bool b_UseAutoSave;
    public int n_SaveStartPos = 2;
    public float f_FadeSpeedToChange;

    private void Awake()
    {
        // The object is moved onto the PlayerFinder layer when it wakes, whatever layer it was
        // placed on.
        LayerController.ChangeLayer(this.gameObject, "PlayerFinder");
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(LayerController.IsAttachedPlayerHit(collision.gameObject))
        {
            if(!b_Used)
            {
                FadeInOut();
                // OnTriggerStay2D repeats on every physics step while the player stays, so b_Used
                // limits the fade to the first contact.
                b_Used = true;
            }
            
        }
    }


    void FadeInOut()
    {
        Singleton<PlayerBase>.Instance.BlockInPut();
        Singleton<PlayerBase>.Instance._Mover.StopAll();

        Singleton<FadeCanvas>.Instance.InitFadeCanvas();

        Singleton<FadeCanvas>.Instance.ChangeFadeSpeed(f_FadeSpeedToChange);

        Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(ChangePlayer);
    }

    public void UnBlockPlayer()
    {
        Singleton<PlayerBase>.Instance.UnBlockInput();
    }

    void ChangePlayer()
    {
        // ChangePlayerTypeTo is skipped when the player already has the requested type; the rest
        // of the sequence still runs.
        if (Singleton<PlayerBase>.Instance._Mover.playertype != playerType)
        {
            Singleton<PlayerBase>.Instance._Mover.ChangePlayerTypeTo(playerType);
        }

        if(increaser)
        {
            increaser.IncreaseStatus(0);
        }

        if (b_UseAutoSave)
        {
            Singleton<PopUpUICanvas>.Instance.OnSave_Auto();
            SaveData();
        }

        //투명벽/NPC하는 것
        if (Obj != null)
        {
            RemoveThis();
        }

        // The custom speed set before the fade-out is replaced with 2.0 for the fade-in.
        Singleton<FadeCanvas>.Instance.ChangeFadeSpeed(2.0f);

        Singleton<FadeCanvas>.Instance.PlayerFadeInDelay_UseFunc(UnBlockPlayer, .5f);
    }

    public void SaveData()
    {
        // Before writing the current slot, HP is refilled to maximum, the first important item is
        // refilled to its maximum, and the start position is set to n_SaveStartPos, which defaults
        // to 2.
        Singleton<PlayerBase>.Instance._Status.SetCurrentHP(Singleton<StaticDataManager>.Instance.playerstatusdata.n_MaxHP);
        Singleton<PlayerBase>.Instance._Status.SetCurrentPotion(Singleton<StaticDataManager>.Instance.playerstatusdata.Item_Importantdata[0].n_MaxItem);
        Singleton<StaticDataManager>.Instance.n_StartPos = n_SaveStartPos;
        Singleton<StaticDataManager>.Instance.SaveData(Singleton<StaticDataManager>.Instance.n_CurrentSlot);
    }

    public void RemoveThis()
    {
        Obj.SetActive(false);
    }

}

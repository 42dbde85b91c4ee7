/*
 * Controls the popup state for an NPC. PopUp marks the player and this component as showing a
 * popup when Objs has entries. It then either hands control to the tutorial canvas with
 * PopDownTuto as the closing callback, or plays the ability-ball effect. PopDown, SavePopDown and
 * PopDownTuto clear the flags; if the player is in a dialog with this NPC they unblock talking and
 * advance to the next line, and if no NPC is current they end the dialog flag. SavePopUP and
 * SavePopDown handle save popups and touch only the local flag.
 */
using UnityEngine;
using TMPro;

public class NPC_UIPopup : MonoBehaviour
{
    private NPC_Base mnpc;
    public float f_PopDownTime;
    private float f_popdowntimer;

    public bool b_isPopUp;

    public Obj_SetActiver[] Objs;

    public bool isTutoPOP;
    public bool b_IsNonEndDialog;
    public TutorialCanvasScript tuto;

    public GameObject[] IncreaserDisable;

    public string str_ThisKey;

    public bool isIncreasePassive;
    public BoomAndTracking boomAndTracking;
    public ParticleSystem saveParticle;

    public NPC_Base _npc
    {
        get
        {
            if (mnpc == null)
            {
                mnpc = GetComponent<NPC_Base>();
            }
            return mnpc;
        }
    }
        
    public void PopUp()
    {
        // With an empty Objs neither flag is set, so a later PopDown does nothing.
        if (Objs.Length > 0)
        {
            Singleton<PlayerBase>.Instance.b_isPopUp = true;
            b_isPopUp = true;
        }
        if(isTutoPOP)
            tuto.OnCanvasToNPC(PopDownTuto);
        else
        {
            if (isIncreasePassive)
            {
                // boomAndTracking must be assigned whenever isIncreasePassive is set.
                CameraEffectManager.OnAbilityBallBroke(boomAndTracking.transform.position);
                boomAndTracking.OnParticle();
            }
        }


    }

    public void SavePopUP()
    {
        // Cave 세이브 시 파티클 출현
        if (saveParticle != null)
        {
            saveParticle.Play();
        }
        // Sets only the local flag; PlayerBase.b_isPopUp is left unchanged.
        b_isPopUp = true;
    }

    public void SavePopDown()
    {
        // The flag guard makes repeat calls do nothing until the next popup.
        if (b_isPopUp)
        {
            b_isPopUp = false;
            if (Singleton<PlayerBase>.Instance.b_isNPCDialog)
            {
                // Unity's object-to-bool check treats a missing or destroyed NPC as false.
                if (Singleton<PlayerBase>.Instance.NPCChecker.CurrentNPC)
                {
                    // If another NPC is current, the dialog flag is left as it is.
                    if (Singleton<PlayerBase>.Instance.NPCChecker.CurrentNPC == _npc)
                    {
                        Singleton<PlayerBase>.Instance._Mover.UnBlockNPCTalk();
                        Singleton<PlayerBase>.Instance.NPCChecker.CurrentNPC.NextDialog();
                    }
                }
                else
                {
                    Singleton<PlayerBase>.Instance.b_isNPCDialog = false;
                }
            }            
        }
    }

    public void PopDown()
    {
        if (b_isPopUp)
        {
            Singleton<PlayerBase>.Instance.b_isPopUp = false;
            for (int i = 0; i < Objs.Length; i ++)
            {
                // Null entries in Objs are skipped, but IncreaserDisable entries are not checked
                // for null.
                if (Objs[i] != null)
                {
                    Objs[i].Activer_False();
                }
            }
            for (int i = 0; i < IncreaserDisable.Length; i++)
            {
                IncreaserDisable[i].SetActive(false);
            }

            b_isPopUp = false;

            if (Singleton<PlayerBase>.Instance.b_isNPCDialog)
            {
                if (Singleton<PlayerBase>.Instance.NPCChecker.CurrentNPC)
                {
                    if (Singleton<PlayerBase>.Instance.NPCChecker.CurrentNPC == _npc)
                    {
                        Singleton<PlayerBase>.Instance._Mover.UnBlockNPCTalk();
                        Singleton<PlayerBase>.Instance.NPCChecker.CurrentNPC.NextDialog();
                    }
                }
                else
                {
                    Singleton<PlayerBase>.Instance.b_isNPCDialog = false;
                }
            }
        }
    }

    public void PopDownTuto()
    {
        // Unlike PopDown, there is no flag guard here, so both flags are always cleared.
        b_isPopUp = false;
        Singleton<PlayerBase>.Instance.b_isPopUp = false;
        
        // Stops the player in place and refreshes facing before the dialog continues.
        if(b_IsNonEndDialog)
        {
            Singleton<PlayerBase>.Instance._Mover.StopMoving();
            Singleton<PlayerBase>.Instance._Mover.FlipCheck();
            Singleton<PlayerBase>.Instance._Mover._Velocity = Vector2.zero;
        }

        if (Singleton<PlayerBase>.Instance.b_isNPCDialog)
        {
            if (Singleton<PlayerBase>.Instance.NPCChecker.CurrentNPC)
            {
                if (Singleton<PlayerBase>.Instance.NPCChecker.CurrentNPC == _npc)
                {
                    Singleton<PlayerBase>.Instance._Mover.UnBlockNPCTalk();
                    Singleton<PlayerBase>.Instance.NPCChecker.CurrentNPC.NextDialog();
                }
            }
            else
            {
                Singleton<PlayerBase>.Instance.b_isNPCDialog = false;
            }
        }          
    }
}

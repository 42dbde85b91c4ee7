/*
 * Watches a PlayerFinder zone and moves the shared StatusUI widgets to their lower positions while
 * the player is inside. Linked triggers share that state: the UI returns to its default place only
 * when this zone and every zone in otherTriggers are empty. b_Changed makes each move call happen
 * once per transition instead of every frame.
 */
using UnityEngine;

public class Trigger_StatusUI : MonoBehaviour
{

    public Trigger_StatusUI[] otherTriggers;
    public StatusUI statusUI;
    public PlayerFinder Finder;
    public bool b_isOn;
    public bool b_Changed;
    public bool b_OtherisOn;
    int tmpcheckother;

    void Start()
    {
        InitAll();
    }
    void Update()
    {
        if(Finder.b_isPlayerOn == true)
        {
            b_isOn = true;
        }
        else
        {
            b_isOn = false;
        }

        // Counts how many linked triggers currently see the player; the count is reset to zero
        // after use each frame.
        if(otherTriggers != null && otherTriggers.Length > 0)
        {
            for(int i = 0; i < otherTriggers.Length; ++i)
            {
                if(otherTriggers[i].b_isOn == true)
                {
                    tmpcheckother ++;
                }
            }
        }

        if(tmpcheckother > 0)
        {
            b_OtherisOn = true;
        }
        else
        {
            b_OtherisOn = false;
        }
        tmpcheckother = 0;

        // The first frame the player is inside moves the UI down once.
        if(b_isOn == true && b_Changed == false)
        {
            statusUI.ChangeAlpha_PlayerCovered();
            b_Changed = true;
        }

        // Restoring waits for every linked zone to be empty, so moving between overlapping zones
        // does not bounce the UI up and down.
        if(b_isOn == false && b_Changed == true && b_OtherisOn == false)
        {
            statusUI.DefaultAlpha_PlayerCovered();
            b_Changed = false;
        }
    }

    private void InitAll()
    {
        // Replaces any inspector-assigned reference with the singleton and puts the UI back at its
        // default positions.
        statusUI = Singleton<StatusUI>.Instance;
        statusUI.DefaultAlpha_PlayerCovered();
        b_isOn = false;
        b_Changed = false;
        b_OtherisOn = false;
        tmpcheckother = 0;
    }
}

/*
 * Base for cutscene events and handles their skip input. Each frame, Update decides whether
 * skipping is allowed. SkipOperation then either shows a notice first and waits for a cancel
 * press, or skips at once on cancel. A skip fades out through LoadNextScene and, when a SceneMover
 * is present, calls its SkipEvent after 1.5 s. b_BlockSkip and timed Invoke calls control how
 * often input is accepted.
 */
using UnityEngine;
using FMODUnity;

public class Event_Base : MonoBehaviour
{
    public bool b_IsOnlyEvent;
    public bool b_BlockSkip;
    public bool b_SkipRequested;
    public GameObject SkipNotice;
    public Obj_SetActiver skipactiver;

	void Start ()
    {
        skipactiver.b_Active = false;
        b_SkipRequested = false;
    }

    protected void Update()
    {
        // Skipping is possible only when the event is flagged as skip-only, no skip has been
        // requested yet and the fade canvas is idle.
        if(b_IsOnlyEvent)
        {
            if(b_SkipRequested == false)
            {
                if (Singleton<FadeCanvas>.Instance.CheckIsNonAction() == true)
                {
                    // Opening scenes can always be skipped. Other scenes need the player not
                    // playing, the main menu closed and a CinematicEvent on this object that is
                    // currently playing.
                    if (Singleton<StaticDataManager>.Instance.str_CurrentSceneName.Contains("Opening") == true)
                    {
                        SkipOperation();
                    }
                    else if (Singleton<PlayerBase>.Instance.b_isPlaying == false && Singleton<UIMainMenu>.Instance.isOn == false)
                    {
                        if (GetComponent<CinematicEvent>() != null && GetComponent<CinematicEvent>().b_isPlaying == true)
                        {
                            SkipOperation();
                        }
                    }
                }
            }
        }
    }

    void SkipOperation()
    {
        if(b_BlockSkip == false)
        {
            if (SkipNotice)
            {
                // First key press: show the skip notice. A cancel press while the notice is
                // visible confirms the skip.
                if(Input.anyKeyDown == true && skipactiver.obj[0].active == false)
                {
                        CanSkipOn();
                }

                if (skipactiver.obj[0].active == true && KeyMappingManager.InputCancel_Down() == true)
                {
                    skipactiver.b_Active = false;
                    BlockSkip();
                    b_SkipRequested = true;
                    if (FindObjectOfType<LoadNextScene>())
                    {
                        FindObjectOfType<LoadNextScene>().FadeOutToNextScene_Skip();
                    }
                    if (GetComponent<SceneMover>())
                    {
                        // The 1.5 s delay lets the skip fade-out run before SceneMover.SkipEvent
                        // is called.
                        Invoke("SceneMoveNextScene", 1.5f);
                    }
                }
            }
            else if(KeyMappingManager.InputCancel_Down() == true)
            {
                skipactiver.b_Active = false;
                BlockSkip();
                if (FindObjectOfType<LoadNextScene>())
                {
                    FindObjectOfType<LoadNextScene>().FadeOutToNextScene_Skip();
                }
                if (GetComponent<SceneMover>())
                {
                    Invoke("SceneMoveNextScene", 1.5f);
                }
                
            }
        }
    }

    void CanSkipOn()
    {
        skipactiver.b_Active = true;
        BlockSkip();
        // Each new key press restarts the 2 s window in which the notice stays shown. The 0.1 s
        // block keeps the same press from being handled again right away.
        CancelInvoke("CanSkipOff");
        Invoke("CanSkipOff", 2f);
        Invoke("UnBlockSkip", 0.1f);
    }

    void CanSkipOff()
    {
        skipactiver.b_Active = false;
    }
    void BlockSkip()
    {
        b_BlockSkip = true;
    }
    void UnBlockSkip()
    {
        b_BlockSkip = false;
    }

    public void SkipScene()
    {

    }

    void GoToNextScene()
    {
        FindObjectOfType<LoadNextScene>().GoNextScene();
    }

    void SceneMoveNextScene()
    {
        GetComponent<SceneMover>().SkipEvent();
    }
}

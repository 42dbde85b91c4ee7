/*
 * Warp gate that, while the player stands in the finder's area, shows the key hint and opens on an
 * up-key press if the selected destination map has been visited. Start resolves n_mapInfos indices
 * into WorldMapUI map entries. Opening blocks player input and movement and plays the door sound.
 * CancelWarp reverses all of that and closes the gate. OpenCanvas passes CancelWarp to the world
 * map UI as its callback.
 */
using FMODUnity;
using UnityEngine;

public class WarpGate : MonoBehaviour
{
    public Animator _Anim;

    public string str_betaTmpMoveTo;

    public int n_betaTmpMoveTo;

    /// <summary>
    /// Indices into WorldMapUI.mapInfos. n_MapStartPos should have one entry per map, and Start
    /// logs an error when the lengths differ.
    /// </summary>
    public int[] n_mapInfos;
    public int[] n_MapStartPos;
    public MapInfomation[] mapInfos;
    public PlayerFinder finder;

    /// <summary>
    /// Index into mapInfos of the destination that the visit check tests; Start resets it to 0.
    /// </summary>
    public int n_MoveMap = 0;

    public KeyExplainBox keyexplainbox;

    public bool b_isUpperKeyDown;
    public bool b_isWarpStarted;

    public bool b_CanMove;

    public SFX_Manager.SFXData sfx_DoorOpen;

    // Start is called before the first frame update
    void Start()
    {
        mapInfos = new MapInfomation[n_mapInfos.Length];

        for (int i = 0; i < n_mapInfos.Length; i++)
        {
            mapInfos[i] = Singleton<WorldMapUI>.Instance.mapInfos[n_mapInfos[i]];
        }

        if (n_MapStartPos.Length != mapInfos.Length)
            Debug.LogError("WarpGate StartPos 길이 확인");

        n_MoveMap = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (finder.b_isPlayerOn)
        {
            keyexplainbox.SetAllActive(true);

            // Up is ignored while the Close animation plays, so the gate cannot reopen mid-close.
            if (Singleton<PlayerBase>.Instance.b_Keypressed_UpArrow && !_Anim.GetCurrentAnimatorStateInfo(0).IsName("Close"))
            {
                b_isUpperKeyDown = true;
            }
            else
                b_isUpperKeyDown = false;

        }
        else
        {
            // Once the player leaves, an Open animation past 90% of its length switches to Close.
            if (_Anim.GetCurrentAnimatorStateInfo(0).IsName("Open"))
            { 
                if(_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f)
                {
                    PlayCloseGate();
                }
            }
                
            keyexplainbox.SetAllActive(false);
        }

        if (b_isUpperKeyDown && 
            !b_isWarpStarted)
        {
            // No warp starts while another fade is running. The press is rechecked on the next
            // frame for as long as up stays held.
            if (!Singleton<FadeCanvas>.Instance.CheckIsNonAction())
            {
                // other fadecanvas Working
            }
            else
            {
                b_CanMove = false;

                // Linear scan of visited map numbers against the destination's mapNumber;
                // duplicate entries only set the flag again.
                for (int i = 0; i < Singleton<UserData_WorldMap>.Instance.playerVisitMap.Count; i++)
                {
                    if (Singleton<UserData_WorldMap>.Instance.playerVisitMap[i] == mapInfos[n_MoveMap].mapNumber)
                    {
                        b_CanMove = true;
                    }
                }

                // Index 4 skips the visit check entirely.
                if (n_MoveMap == 4)
                {
                    // if startposition must on map5
                    // move to map5
                    b_CanMove = true;
                }

                if (b_CanMove)
                {
                    PlayOpenGate();
                    // Blocks further starts until CancelWarp clears it.
                    b_isWarpStarted = true;
                }
            }
        }
    }

    public void PlayOpenGate()
    {
        _Anim.Play("Open");

        Singleton<PlayerBase>.Instance.BlockInPut();
        Singleton<PlayerBase>.Instance._Mover.StopMoving();

        PlayAudio_DoorOpen();
    }

    public void OpenCanvas()
    {
        Singleton<WorldMapUI>.Instance.OnWarpWorldMap(CancelWarp); 
    }

    void WarpOperation()
    {
        Singleton<TeleportMover>.Instance.MoveTeleport(n_betaTmpMoveTo, str_betaTmpMoveTo);
        Singleton<StaticDataManager>.Instance.b_UseWarpGate = true;
    }

    public void CancelWarp()
    {
        b_CanMove = false;
        // Clearing the player's up flag stops the next Update from reading a stale press and
        // reopening the gate right away.
        Singleton<PlayerBase>.Instance.b_Keypressed_UpArrow = false;
        

        b_isWarpStarted = false;
        b_isUpperKeyDown = false;
        Singleton<PlayerBase>.Instance.UnBlockInput();
        Singleton<PlayerBase>.Instance._Mover.EndStopMove();

        PlayCloseGate();
    }

    public void PlayCloseGate()
    {
        // Does nothing when no animator is assigned.
        if (_Anim)
            _Anim.Play("Close");
    }

    public void PlayIdle()
    {
        if (_Anim)
            _Anim.Play("Idle");
    }

    public void PlayWarpedGate()
    {
        if (_Anim)
            _Anim.Play("Warped");
    }


    public void PlayAudio_DoorOpen()
    {
        // Plays only when the SFX data has a name set; PlayAudio also skips a null or empty
        // location.
        if (sfx_DoorOpen.str_SFXName != null)
            PlayAudio(sfx_DoorOpen.str_FmodSFX_Loc);
    }

    public void PlayAudio_DoorClose()
    {
        PlayAudio("event:/SFX/GAME OBJECTS/sfx_dungeon_door_close");
    }

    public void PlayAudio(string str_SFXtoPlayLoc)
    {
        // Plays once at the gate's current position, with no handle kept.
        if (str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != string.Empty)
            RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, gameObject.transform.position);
    }
}

/*
 * Opens a door when the player stands in its PlayerFinder area while PlayerBase's
 * b_Keypressed_UpArrow flag is set. The key hint shows whenever the player is inside, and the
 * "Open" animation plays only outside NPC dialogue and while FadeCanvas has no fade running. The
 * SceneMover objects are switched off whenever the flag is clear and the animator's base layer is
 * not in the Open state; AnimFunc_Active switches them on.
 */
using UnityEngine;

public class BuildingDoorScript : MonoBehaviour
{
    private Animator mAnim;
    public Animator _Anim
    {
        get
        {
            if (mAnim == null)
                mAnim = GetComponent<Animator>();
            return GetComponent<Animator>();
        }
    }

    public GameObject[] SceneMover;

    public GameObject KeyExplainBox;
    private KeyExplainBox _keyexplain;
    private PlayerFinder mFinder;

    public PlayerFinder finder
    {
        get
        {
            if (mFinder == null)
                mFinder = GetComponent<PlayerFinder>();
            return mFinder;
        }
    }

    public bool b_isUpperKeyDown;
    private bool b_DoorOpen;

    // Use this for initialization
    void OnEnable()
    {
        b_isUpperKeyDown = false;
        // KeyExplainBox must carry a KeyExplainBox component; the hint starts hidden on each
        // enable.
        _keyexplain = KeyExplainBox.GetComponent<KeyExplainBox>();
        _keyexplain.SetAllActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (finder.b_isPlayerOn)
        {
            _keyexplain.SetAllActive(true);
            if (PlayerBase.Instance.b_Keypressed_UpArrow)
            {
                b_isUpperKeyDown = true;
            }
            else
            {
                b_isUpperKeyDown = false;
            }
        }
        else
        {
            _keyexplain.SetAllActive(false);
            b_isUpperKeyDown = false;
        }


        if (b_isUpperKeyDown)
        {
            if (!PlayerBase.Instance.b_isNPCDialog)
            {
                if (Singleton<FadeCanvas>.Instance.CheckIsNonAction())
                {
                    _Anim.Play("Open");
                }
            }
        }
        else
        {
            // Releasing the key while Open is still playing leaves the scene movers as they are
            // until that state ends.
            if (!_Anim.GetCurrentAnimatorStateInfo(0).IsName("Open"))
            {
                SetActiveMover(false);
            }
        }
    }

    public void SetActiveMover(bool _active)
    {
        for (int i = 0; i < SceneMover.Length; i++)
        {
            SceneMover[i].SetActive(_active);
        }
    }

    public void AnimFunc_Active()
    {
        SetActiveMover(true);
    }


}

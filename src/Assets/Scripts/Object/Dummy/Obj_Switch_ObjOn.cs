/*
 * Drives a pressure switch that moves one set of objects and shows or hides another. Each Update
 * first reads the ray scripts in groundraycast to decide whether a movable object rests on the
 * switch. SwitchOperation then turns that flag, and the player flag written by the trigger
 * callbacks, into b_isSwitchOn. Moves happen only on a change: MoveObj tweens items to v_MoveToPos
 * when the switch goes from off to on, and MoveObj_Origin sends them back when it goes from on to
 * off. The per-item arrays must line up index by index with ObjMoveItems.
 */
using UnityEngine;

public class Obj_Switch_ObjOn : MonoBehaviour
{
    [Tooltip("Obj 체크는 Collider 대신 RayCast 사용")]
    public GroundRayCastScript[] groundraycast;


    [Tooltip("스위치 On일때 Obj On : true / false")]
    public bool b_ObjOnWhenSwitchOn;

    public bool b_isSwitchOn;


    [Header("Object를 올려놔야 되는 스위치")]
    public bool b_UseObjOn;
    public bool b_isObjOn;

    [Header("Player가 올라가야 되는 스위치")]
    public bool b_UsePlayerOn;
    public bool b_isPlayerOn;

    public GameObject[] SwitchItems;
    public GameObject[] ObjMoveItems;
    public Vector3[] v_OriginalPos;
    public Vector3[] v_MoveToPos;
    public float[] f_MoveTime;

    public string[] SFX_MoveToPos;
    public string[] SFX_MoveToOrigin;


    // Use this for initialization
    void Start()
    {
        // Snaps every moved item to its resting position, matching the switch's default off state,
        // so the first off-to-on change starts from a known place. v_OriginalPos must be at least
        // as long as ObjMoveItems.
        for (int i = 0; i < ObjMoveItems.Length; ++i)
        {
            ObjMoveItems[i].transform.position = v_OriginalPos[i];
        }

    }

    // Update is called once per frame
    void Update()
    {
        // The ray check runs before SwitchOperation so the switch reacts in the same frame.
        // Whenever groundraycast has entries, it overwrites b_isObjOn and replaces what the
        // trigger callbacks set.
        RayObjCheck();
        SwitchOperation();
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        // An object counts if its collider is on either layer and an Object_Moveable sits on the
        // collider, one of its children or one of its parents.
        if (b_UseObjOn.Equals(true))
        {
            // 스위치 조건의 오브젝트 tagging
            if (LayerController.IsSameLayer(collision.gameObject, "ObjMon_Hit") ||
                LayerController.IsSameLayer(collision.gameObject, "Object"))
            {
                // 스위치 작동이 오브젝트에만 가능한 경우
                if (collision.GetComponentInChildren<Object_Moveable>())
                    b_isObjOn = true;
                else if (collision.GetComponent<Object_Moveable>())
                    b_isObjOn = true;
                else if (collision.GetComponentInParent<Object_Moveable>())
                    b_isObjOn = true;
            }
            else
            {

            }
        }

        if (b_UsePlayerOn)
        {
            // 스위치 조건의 오브젝트 plyaer인 경우
            if (LayerController.IsAttachedPlayerHit(collision.gameObject))
            {
                // Player presence is only recorded for switches with b_UsePlayerOn.
                // OnTriggerExit2D below clears both flags without checking the mode flags.
                b_isPlayerOn = true;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // 스위치 조건의 오브젝트 tagging
        if (LayerController.IsSameLayer(collision.gameObject, "ObjMon_Hit") ||
                LayerController.IsSameLayer(collision.gameObject, "Object"))
        {
            // 스위치 작동이 오브젝트에만 가능한 경우
            if (collision.GetComponentInChildren<Object_Moveable>())
                b_isObjOn = false;
            else if (collision.GetComponent<Object_Moveable>())
                b_isObjOn = false;
            else if (collision.GetComponentInParent<Object_Moveable>())
                b_isObjOn = false;
        }

        // 스위치 작동 조건의 오브젝트 tagging
        if (LayerController.IsAttachedPlayerHit(collision.gameObject))
        {
            b_isPlayerOn = false;
        }
    }

    void SwitchOperation()
    {
        // 오브젝트에 의해 스위치 작동
        if (b_UseObjOn.Equals(true))
        {
            if (b_isObjOn.Equals(true))
            {
                // Only the off-to-on change starts a tween, so a switch that stays on does not
                // restart it every frame.
                if (b_isSwitchOn.Equals(false))
                    MoveObj();

                // Latches the switch on. The lines below read the target of groundraycast[0], so
                // object switches need at least one ray script, and OnSwitch is called on that
                // target's Object_Moveable every frame the object stays.
                b_isSwitchOn = true;

                // player / obj 스위치 onground에서 split 작업
                if (groundraycast[0].target.GetComponent<Object_Moveable>())
                    groundraycast[0].target.GetComponent<Object_Moveable>().OnSwitch();
            }
            else
            {
                // player에 의해 스위치 작동
                if (b_UsePlayerOn)
                {
                    // With no object on a switch that also accepts the player, the player must be
                    // on it with neither jump-reserve flag set. Otherwise the switch drops to off
                    // and the items return.
                    if (b_isPlayerOn.Equals(true) &&
                        !Singleton<PlayerBase>.Instance._Mover.b_JumpReserved &&
                        !Singleton<PlayerBase>.Instance._Mover.b_IsReservedJump)
                    {

                        if (b_isSwitchOn.Equals(false))
                            MoveObj();
                        b_isSwitchOn = true;
                    }
                    else
                    {
                        if (b_isSwitchOn.Equals(true))
                            MoveObj_Origin();
                        b_isSwitchOn = false;
                    }
                }
                // 몬스터에 의해 스위치 작동
                else
                {
                    // An object-only switch with nothing on it turns off, and the items return
                    // only on the on-to-off change.
                    if (b_isSwitchOn.Equals(true))
                        MoveObj_Origin();
                    b_isSwitchOn = false;
                }
            }
        }
        // player에 의해 스위치 작동
        else
        {
            // Player-only mode. If neither b_UseObjOn nor b_UsePlayerOn is set, b_isSwitchOn is
            // never changed here and keeps its inspector value.
            if (b_UsePlayerOn)
            {
                if (b_isPlayerOn.Equals(true) &&
                        !Singleton<PlayerBase>.Instance._Mover.b_JumpReserved &&
                        !Singleton<PlayerBase>.Instance._Mover.b_IsReservedJump)
                {

                    if (b_isSwitchOn.Equals(false))
                        MoveObj();
                    b_isSwitchOn = true;
                }
                else
                {
                    if (b_isSwitchOn.Equals(true))
                        MoveObj_Origin();
                    b_isSwitchOn = false;
                }
            }
        }

        // 스위치가 켜져 있는 경우
        if (b_isSwitchOn == true)
        {
            // An item is active exactly when b_isSwitchOn equals b_ObjOnWhenSwitchOn. For example,
            // with b_ObjOnWhenSwitchOn false, items show while the switch is off and hide while it
            // is on. This runs every frame, so the state is reapplied continuously.
            for (int i = 0; i < SwitchItems.Length; ++i)
            {
                if (b_ObjOnWhenSwitchOn)
                {
                    SwitchItems[i].SetActive(true);
                }
                else
                {
                    SwitchItems[i].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < SwitchItems.Length; ++i)
            {
                if (b_ObjOnWhenSwitchOn)
                {
                    SwitchItems[i].SetActive(false);
                }
                else
                {
                    SwitchItems[i].SetActive(true);
                }
            }
        }


    }

    void ObjOn()
    {
        b_isObjOn = true;
    }

    void ObjOff()
    {
        b_isObjOn = false;
    }

    void MoveObj()
    {
        for (int i = 0; i < ObjMoveItems.Length; ++i)
        {
            // An item already at its target (Unity's Vector3 comparison is approximate) gets no
            // tween and no sound. The sound plays at the item's position before it moves. Each
            // index also reads v_MoveToPos, f_MoveTime and SFX_MoveToPos.
            if (ObjMoveItems[i].transform.position != v_MoveToPos[i])
            {
                iTween.MoveTo(ObjMoveItems[i], v_MoveToPos[i], f_MoveTime[i]);
                PlayAudio(ObjMoveItems[i].transform.position, SFX_MoveToPos[i]);
            }
        }

    }

    void MoveObj_Origin()
    {
        for (int i = 0; i < ObjMoveItems.Length; ++i)
        {
            if (ObjMoveItems[i].transform.position != v_OriginalPos[i])
            {
                // Mirrors MoveObj using v_OriginalPos and SFX_MoveToOrigin, with the same
                // f_MoveTime per item.
                iTween.MoveTo(ObjMoveItems[i], v_OriginalPos[i], f_MoveTime[i]);
                PlayAudio(ObjMoveItems[i].transform.position, SFX_MoveToOrigin[i]);
            }
        }
    }
    public void PlayAudio(Vector2 _pos, string str_SFXtoPlayLoc)
    {
        // No sound plays until FadeCanvas reports b_StartOperation, or when the event path is null
        // or empty. The Vector2 parameter drops z, so the one-shot plays at z 0.
        if (Singleton<FadeCanvas>.Instance.b_StartOperation.Equals(true)
            && str_SFXtoPlayLoc != null
            && str_SFXtoPlayLoc != string.Empty)
        {
            FMODUnity.RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, _pos);
        }
    }

    void RayObjCheck()
    {
        // Object presence needs ray [0] to report isObj and, when a second ray exists, ray [1] as
        // well. Entries past index 1 are ignored. For example, two rays reporting true and false
        // give ObjOff. With an empty array nothing is written here, so the trigger callbacks
        // decide.
        if (groundraycast.Length > 0)
        {
            // 스위치가 전부 오브젝트에 의해 작동될 경우
            if (groundraycast[0].isObj && (groundraycast.Length < 2 || groundraycast[1].isObj))
            {
                ObjOn();
            }

            // 스위치가 하나라도 오브젝트에 의해 작동 안되는 경우
            else
            {
                ObjOff();
            }
        }
    }

}

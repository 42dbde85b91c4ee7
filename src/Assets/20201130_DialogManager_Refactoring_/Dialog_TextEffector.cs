/*
 * Animates one dialog text segment with iTween and plays its typing sound through FMOD. On enable
 * it records its pose as the reset target and uses Invoke to schedule the method matching
 * e_TextEffect after f_StartTime. The effect methods start named tweens from the shared speed,
 * time, delay and loop settings. ResetPosition stops them and tweens back to the recorded pose,
 * and disabling cancels pending invokes and removes the iTween component.
 */
using UnityEngine;
using TMPro;
using FMODUnity;

public class Dialog_TextEffector : MonoBehaviour
{
    public TextMeshPro TxtMeshPro;
    public RectTransform rect;
    public Dialog_TextWriter _writer;

    [Header("공통")]
    public bool b_isPlaying;
    public E_TextEffect e_TextEffect;
    public float f_StartTime;
    public float f_EndTime;
    public float f_DelayTime;
    public string str_DefaultDialogSFXLoc;
    /// <summary>
    /// FMOD event path used by PlayAudio, chosen by SetAudio between the NPC's sound and the
    /// default.
    /// </summary>
    public string str_CurrentDialogSFXLoc;

    [Header("초기화용")]
    public Vector3 v_OriginalPos;
    public Vector3 q_OriginalRot;
    public Vector3 v_OriginalScale;


    [Header("None, Loop, PingPong 셋 중 하나")]
    public string str_looptype;


    [Header("개별 설정(네이밍 보고 알아서 판단)")]
    public float f_MoveUpDownSpeed;
    public float f_ShakeSpeed;
    public Vector3 v_ShakeScaleAmount;
    public Vector3 v_ShakeRotateAngle;
    public Color color_ToChangeColor;
    public Vector2 v_pivot;
    public float f_FontSize;

    /// <summary>
    /// ChangeEffect casts an int straight to this enum, so member order fixes the numbers (Idle 0
    /// through Reset 9).
    /// </summary>
    public enum E_TextEffect
    {
        Idle,
        ShakeAll,
        ShakeX,
        ShakeY,
        MoveUpDown,
        ScaleBy,
        ShakeScale,
        ShakeRotate,
        ColorTo,
        Reset
    }
    private void Start()
    {
        PivotSetting(v_pivot);
    }

    private void OnDisable()
    {
        CancelInvokeAll();
        if (GetComponent<iTween>() != null)
        {
            Destroy(GetComponent<iTween>());
        }
    }

    /// <summary>
    /// Invoke finds methods by name string, so these strings must match the method names below
    /// exactly.
    /// </summary>
    private void OnEnable()
    {
        v_OriginalPos = transform.position;
        q_OriginalRot = Vector3.zero;
        v_OriginalScale = transform.localScale;

        switch (e_TextEffect)
        {
            case E_TextEffect.Idle:
                break;
            case E_TextEffect.ShakeAll:
                Invoke("ShakeAll", f_StartTime);
                break;
            case E_TextEffect.MoveUpDown:
                Invoke("MoveUpDown", f_StartTime);
                break;
            case E_TextEffect.ShakeX:
                Invoke("ShakeX", f_StartTime);
                break;
            case E_TextEffect.ShakeY:
                Invoke("ShakeY", f_StartTime);
                break;
            case E_TextEffect.ScaleBy:
                Invoke("ScaleBy", f_StartTime);
                break;
            case E_TextEffect.ShakeScale:
                Invoke("ShakeScale", f_StartTime);
                break;
            case E_TextEffect.ShakeRotate:
                Invoke("ShakeRotate", f_StartTime);
                break;
            case E_TextEffect.ColorTo:
                Invoke("ColorTo", f_StartTime);
                break;
            case E_TextEffect.Reset:
                Invoke("ResetPosition", f_StartTime);
                break;
        }
    }

    public void CancelInvokeAll()
    {
        // Cancels each method name OnEnable can schedule, so a disable before f_StartTime elapses
        // starts nothing.
        CancelInvoke("ShakeAll");
        CancelInvoke("MoveUpDown");
        CancelInvoke("ShakeX");
        CancelInvoke("ShakeY");
        CancelInvoke("ScaleBy");
        CancelInvoke("ShakeScale");
        CancelInvoke("ShakeRotate");
        CancelInvoke("ColorTo");
        CancelInvoke("ResetPosition");
    }

    public void PlayEffect()
    {
        // These static iTween calls take no target and pause or resume all tweens in the scene,
        // not only this segment's.
        iTween.Resume();
        b_isPlaying = true;
    }

    public void PauseEffect()
    {
        iTween.Pause();
        b_isPlaying = false;
    }

    public void StopEffect()
    {
        b_isPlaying = false;
    }

    public void ChangeEffect(int n_EffectNo)
    {
        // Only OnEnable dispatches on the effect, so a change here takes effect at the next
        // enable.
        e_TextEffect = (E_TextEffect)n_EffectNo;
    }

    public void PivotSetting(Vector2 _pivot)
    {
        rect.pivot = _pivot;
    }

    public void StopAllItween()
    {
        iTween.StopByName("moveupdown");
        iTween.StopByName("shakeX");
        iTween.StopByName("shakeY");
        iTween.StopByName("scaleby");
        iTween.StopByName("shakescale");
        iTween.StopByName("shakerotate");
    }

    public void ResetPosition()
    {
        b_isPlaying = true;
        // Named tweens are stopped first so the return tweens, which run with no delay, are not
        // fought by a running effect.
        StopAllItween();
        iTween.MoveTo(this.gameObject, iTween.Hash("position", v_OriginalPos, "easeType", "Linear", "loopType", "None", "delay", 0));
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", v_OriginalScale, "easeType", "Linear", "loopType", "None", "delay", 0));
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", q_OriginalRot, "easeType", "Linear", "loopType", "None", "delay", 0));
    }

    public void MoveUpDown()
    {
        b_isPlaying = true;
        // Local y is zeroed first so the relative move always starts from the same baseline and
        // moves by f_MoveUpDownSpeed.
        transform.localPosition = new Vector3(transform.localPosition.x, 0);
        iTween.MoveBy(this.gameObject, iTween.Hash("name", "moveupdown", "y", f_MoveUpDownSpeed, "easeType", "Linear", "loopType", str_looptype, "delay", f_DelayTime));
    }

    public void ShakeAll()
    {
        b_isPlaying = true;
        iTween.ShakePosition(this.gameObject, iTween.Hash("name", "shakeall", "x", f_ShakeSpeed, "y", f_ShakeSpeed, "easeType", "Linear", "Time", f_EndTime, "loopType", str_looptype, "delay", f_DelayTime));
    }

    public void ShakeX()
    {
        b_isPlaying = true;
        iTween.ShakePosition(this.gameObject, iTween.Hash("name", "shakeX", "x", f_ShakeSpeed, "easeType", "Linear", "Time", f_EndTime, "loopType", str_looptype, "delay", f_DelayTime));
    }

    public void ShakeY()
    {
        b_isPlaying = true;
        iTween.ShakePosition(this.gameObject, iTween.Hash("name", "shakeY", "y", f_ShakeSpeed, "easeType", "Linear", "Time", f_EndTime, "loopType", str_looptype, "delay", f_DelayTime));
    }

    public void ScaleBy()
    {
        b_isPlaying = true;
        iTween.ScaleBy(this.gameObject, iTween.Hash("name", "scaleby", "amount", v_ShakeScaleAmount, "easeType", "Linear", "Time", f_EndTime, "looptype", str_looptype, "delay", f_DelayTime));
    }

    public void ShakeScale()
    {
        b_isPlaying = true;
        iTween.ShakeScale(this.gameObject, iTween.Hash("name", "shakescale", "amount", v_ShakeScaleAmount, "easeType", "Linear", "Time", f_EndTime, "loopType", str_looptype, "delay", f_DelayTime));
    }

    public void ShakeRotate()
    {
        b_isPlaying = true;
        iTween.ShakeRotation(this.gameObject, iTween.Hash("name", "shakerotate", "amount", v_ShakeRotateAngle, "easeType", "Linear", "Time", f_EndTime, "loopType", str_looptype, "delay", f_DelayTime));
    }

    public void ColorTo()
    {
        b_isPlaying = true;
        if (TxtMeshPro != null)
        {
            TxtMeshPro.color = color_ToChangeColor;
        }
    }


    public void FontSize()
    {
        TxtMeshPro.fontSize = f_FontSize;
    }

    public void PlayTextSound(int Interval, int count, bool b_byNPC)
    {
        // An Interval of 1 or less plays on every call. Otherwise it plays at count 0 and each
        // multiple of Interval; e.g. Interval 3 sounds at counts 0, 3, 6.
        if (Interval > 1)
        {
            float tmpIntervalVal = count % Interval;
            if (count == 0)
            {
                SetAudio(b_byNPC);
                PlayAudio();
            }
            else if (tmpIntervalVal == 0)
            {
                SetAudio(b_byNPC);
                PlayAudio();
            }
        }
        else
        {
            SetAudio(b_byNPC);
            PlayAudio();
        }
    }

    public void SetAudio(bool _bynpc)
    {
        if (_bynpc)
        {
            // The NPC sound is reached through the writer's scaler and its CalledNPC, so that
            // chain must be set when _bynpc is true.
            str_CurrentDialogSFXLoc = _writer._Scaler.CalledNPC._Effector.sfx_forDialog.str_FmodSFX_Loc;
        }
        else
        {
            str_CurrentDialogSFXLoc = str_DefaultDialogSFXLoc;
        }
    }

    public void PlayAudio()
    {
        // A null or empty path plays nothing; otherwise a one-shot plays at the segment's
        // position.
        if (str_CurrentDialogSFXLoc != null && str_CurrentDialogSFXLoc != string.Empty)
        {
            RuntimeManager.PlayOneShot(str_CurrentDialogSFXLoc, gameObject.transform.position);
        }
    }
}

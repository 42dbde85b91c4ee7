/*
 * Gives an NPC's dialog scripting hooks for animation, sound and highlight. PlayAnim plays an
 * animdata entry by index and, for flagged entries, tells the NPC_Base on the same object to block
 * animation skipping. The default-animation setters change the stored index, either here or in
 * every progress entry of the NPC. The audio methods play FMOD one-shot events at the NPC's
 * current position.
 */
using UnityEngine;

public class NPC_Effector : MonoBehaviour
{
    public SpriteRenderer _SpriteRenderer;
    NPC_Base mNPC;
    /// <summary>
    /// Looked up on first access and cached, so it also works when called before Start.
    /// </summary>
    public NPC_Base _NPC
    {
        get
        {
            if(mNPC == null)
            {
                mNPC = GetComponent<NPC_Base>();
            }
            return mNPC;
        }
    }

    Animator mAnim;
    public Animator _Anim
    {
        get
        {
            if(mAnim == null)
            {
                mAnim = GetComponent<Animator>();
            }
            return mAnim;
        }
    }

    [System.Serializable]
    public struct AnimData
    {
        public string str_AnimName;
        public bool b_SkipBlock;
    }

    public AnimData[] animdata;
    public int n_DefaultAnim;
    public int n_UsedAnim;

    public SFX_Manager.SFXData[] sfx_forAnim;

    public bool b_UseNPCDialogSFX;
    public SFX_Manager.SFXData sfx_forDialog;

    public void PlayAnim(int n_AnimNo)
    {
        _Anim.Play(animdata[n_AnimNo].str_AnimName);
        if(animdata[n_AnimNo].b_SkipBlock == true)
        {
            _NPC.BlockAnimSkip();
        }
    }

    public void ChangeDefaultAnim(int n_ChangeTo)
    {
        n_DefaultAnim = n_ChangeTo;
    }

    /// <summary>
    /// Unlike ChangeDefaultAnim, this leaves n_DefaultAnim here unchanged and overwrites the
    /// default animation in every progress entry of the NPC.
    /// </summary>
    public void ChangeCurrentProgressDefaultAnim(int n_ChangeTo)
    {
        for (int i = 0; i < _NPC.progressdata.Length; i++)
        {
            _NPC.progressdata[i].n_DefaultAnim = n_ChangeTo;
        }
    }

    // 다른 애니메이션 컨트롤용
    public Animator[] OthersController;
    public string[] str_SetOtherAnimEndDialog;

    // 이펙트 온
    public SpriteGlow.SpriteGlowEffect highlightGlow;
    public void OnGlowHighlight()
    {
        highlightGlow.OnHighlight();
    }

    public void PlayAudio_byInt(int n_audioclip)
    {
        // An index equal to or beyond the array length is ignored; for example, index 3 with three
        // entries plays nothing.
        if(sfx_forAnim.Length > n_audioclip)
        {
            if(sfx_forAnim.Length > 0)
            {
                if(sfx_forAnim[n_audioclip].str_FmodSFX_Loc != null)
                {
                    PlayAudio_byString(sfx_forAnim[n_audioclip].str_FmodSFX_Loc);
                }
            }
        }
    }

    public void PlayAudio_byString(string str_SFXtoPlayLoc)
    {
        // Null or empty event paths are skipped, so SFX entries left unset stay silent.
        if(str_SFXtoPlayLoc!= null && str_SFXtoPlayLoc != string.Empty)
        {
            FMODUnity.RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, gameObject.transform.position);
        }
    }
}

/*
 * Lays out a vertical list of choice lines inside a nine-piece sprite frame and moves a second
 * nine-piece highlight over the current choice. SetSelectBox runs SetEffector to place each line
 * and measure the widest width, the total height and the last non-empty index, then SetBox sizes
 * the frame from those values. Each Update reads input while CalledNPC is not typing, steps the
 * index with wraparound, moves the highlight and recolors the lines; confirming hands the index to
 * CalledNPC. OnEnable clears CalledNPC, so it must be assigned after enabling and before the next
 * Update reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialog_SelectBoxScaler : MonoBehaviour
{
    public NPC_Base CalledNPC;

    [Header("텍스트 상자")]
    public SpriteRenderer Sel_Front_Top;
    public SpriteRenderer Sel_Front_Mid;
    public SpriteRenderer Sel_Front_Bot;
    public SpriteRenderer Sel_End_Top;
    public SpriteRenderer Sel_End_Mid;
    public SpriteRenderer Sel_End_Bot;
    public SpriteRenderer Sel_Mid;
    public SpriteRenderer Sel_Top;
    public SpriteRenderer Sel_Bot;


    /// <summary>
    /// One entry per choice line in top-to-bottom order; index 0 is the anchor that every later
    /// line is placed under.
    /// </summary>
    public Dialog_TextEffector[] _Effector;

    public float f_XStartPosPivot;
    public float f_XEndPosPivot;
    public float f_YPosPivot;
   
    public float f_SelItemBoxScaleOffsetX;
    public float f_SelItemBoxScaleOffsetY;
    public float f_SelItemYDistance;

    /// <summary>
    /// Widest rendered line plus one unit of padding, written by SetEffector and read by SetBox.
    /// </summary>
    private float f_TmpLongestWidth;
    /// <summary>
    /// Sum of each non-empty line's rendered height plus f_SelItemYDistance, e.g. two lines of
    /// height 1 with spacing 0.2 give 2.4.
    /// </summary>
    private float f_TmpWholeHeight;

    [Header("선택 기능")]
    public SpriteRenderer Cur_Front_Top;
    public SpriteRenderer Cur_Front_Mid;
    public SpriteRenderer Cur_Front_Bot;
    public SpriteRenderer Cur_End_Top;
    public SpriteRenderer Cur_End_Mid;
    public SpriteRenderer Cur_End_Bot;
    public SpriteRenderer Cur_Mid;
    public SpriteRenderer Cur_Top;
    public SpriteRenderer Cur_Bot;

    /// <summary>
    /// This is the index of the last line with rendered width, not a count: three filled lines give
    /// 2.
    /// </summary>
    public int n_ItemLength;
    public int n_CurrentItem;

    public bool b_isUpKeyPressed;
    public bool b_isDownKeyPressed;
    public bool b_isSelectKeyPressed;
    public bool b_isCancelKeyPressed;

    public float f_CurSelScaleOffsetX;
    public float f_CurSelScaleOffsetY;

    public float f_CurSelPosOffsetX;
    public float f_CurSelPosOffsetY;

    public Color SelectedColor;
    public Color NotSelectedColor;

    public SFX_Manager.SFXData sfx_Highlight;
    public SFX_Manager.SFXData sfx_Selected;

    Vector3 tmpFront;
    Vector3 tmpEnd;

    private void OnEnable()
    {
        InitAll();
    }

    private void OnDisable()
    {
        InitAll();
    }

    public void NullNPC()
    {
        CalledNPC = null;
    }

    // Update is called once per frame
    void Update()
    {
        GetInput();
    }

    /// <summary>
    /// Runs on both enable and disable, so a reopened box starts on the first item with no pending
    /// key flags.
    /// </summary>
    private void InitAll()
    {  
        n_CurrentItem = 0;
        n_ItemLength = 0;

        f_TmpLongestWidth = 0;
        f_TmpWholeHeight = 0;

        b_isUpKeyPressed = false;
        b_isDownKeyPressed = false;
        b_isSelectKeyPressed = false;
        b_isCancelKeyPressed = false;

        NullNPC();
    }

    public void SetBox()
    {
        // The left edge comes from the first line and the right edge from Sel_Front_Mid's x plus
        // the measured width; when the last line's v_OriginalPos.x is not positive, tmpEnd stays
        // at the zero set at the end of the previous call.
        tmpFront = new Vector3(_Effector[0].transform.localPosition.x, _Effector[0].transform.localPosition.y);

        if (_Effector[_Effector.Length - 1].v_OriginalPos.x > 0)
        {
            tmpEnd = new Vector3(Sel_Front_Mid.transform.localPosition.x + f_TmpLongestWidth, Sel_Front_Mid.transform.localPosition.y);
        }

        // The frame's center x is half the line span plus padding, and its center y drops by half
        // the stacked height, e.g. n_ItemLength 2 with line height 1 from y 0 gives 0 - 1*3/2 =
        // -1.5; n_ItemLength 1 uses a fixed 0.2 drop instead.
        if (n_ItemLength == 1)
        {
            Sel_Mid.transform.localPosition = new Vector3((tmpEnd.x - tmpFront.x + f_SelItemBoxScaleOffsetX) * 0.5f, tmpFront.y - 0.2f);
        }
        else if (n_ItemLength + 1 == 0)
        {
            Sel_Mid.transform.localPosition = new Vector3((tmpEnd.x - tmpFront.x + f_SelItemBoxScaleOffsetX) * 0.5f, tmpFront.y - _Effector[0].TxtMeshPro.GetTextInfo(_Effector[0]._writer.str_TextToWrite).textComponent.renderedHeight * (n_ItemLength + 2) / 2);
        }
        else
        {
            Sel_Mid.transform.localPosition = new Vector3((tmpEnd.x - tmpFront.x + f_SelItemBoxScaleOffsetX) * 0.5f, tmpFront.y - _Effector[0].TxtMeshPro.GetTextInfo(_Effector[0]._writer.str_TextToWrite).textComponent.renderedHeight * (n_ItemLength + 1) / 2);
        }

        tmpFront = Vector3.zero;
        tmpEnd = Vector3.zero;

        // Edge pieces stay one unit thick and stretch only along their length, while Sel_Mid takes
        // both the padded width and the padded height.
        Sel_Front_Mid.size = new Vector2(1, f_TmpWholeHeight + f_SelItemBoxScaleOffsetY);
        Sel_Mid.size = new Vector2(f_TmpLongestWidth + f_SelItemBoxScaleOffsetX, f_TmpWholeHeight + f_SelItemBoxScaleOffsetY);
        Sel_End_Mid.size = new Vector2(1, f_TmpWholeHeight + f_SelItemBoxScaleOffsetY);
        Sel_Top.size = new Vector2(f_TmpLongestWidth + f_SelItemBoxScaleOffsetX, 1);
        Sel_Bot.size = new Vector2(f_TmpLongestWidth + f_SelItemBoxScaleOffsetX, 1);

        // After SetEffector the width is at least 1, so the old highlight size is kept only when
        // SetBox runs on reset values.
        if (Mathf.Abs(f_TmpLongestWidth) > 0)
        {
            Cur_Mid.size = new Vector2(f_TmpLongestWidth, _Effector[0].TxtMeshPro.GetTextInfo(_Effector[0]._writer.str_TextToWrite).textComponent.renderedHeight);
        }

        Cur_Top.size = new Vector2(Cur_Mid.size.x, 0.5f);
        Cur_Bot.size = new Vector2(Cur_Mid.size.x, 0.5f);

        // Edges use Sel_Mid's position after it is set above, so this must follow that step;
        // corners then take x from the side pieces and y from the top and bottom pieces.
        Sel_Front_Mid.transform.position = new Vector3(Sel_Mid.transform.position.x - Sel_Mid.size.x * 0.5f, Sel_Mid.transform.position.y);
        Sel_End_Mid.transform.position = new Vector3(Sel_Mid.transform.position.x + Sel_Mid.size.x * 0.5f, Sel_Mid.transform.position.y);

        Sel_Bot.transform.position = new Vector3(Sel_Mid.transform.position.x, Sel_Front_Mid.transform.position.y - Sel_Mid.size.y * 0.5f);
        Sel_Top.transform.position = new Vector3(Sel_Mid.transform.position.x, Sel_Front_Mid.transform.position.y + Sel_Mid.size.y * 0.5f);

        Sel_Front_Top.transform.position = new Vector3(Sel_Front_Mid.transform.position.x, Sel_Top.transform.position.y);
        Sel_Front_Bot.transform.position = new Vector3(Sel_Front_Mid.transform.position.x, Sel_Bot.transform.position.y);
        Sel_End_Top.transform.position = new Vector3(Sel_End_Mid.transform.position.x, Sel_Top.transform.position.y);
        Sel_End_Bot.transform.position = new Vector3(Sel_End_Mid.transform.position.x, Sel_Bot.transform.position.y);

        // With the key flags cleared this leaves the index alone but still places the highlight
        // and resets CalledNPC.n_SelectedItem, so CalledNPC must be set.
        GetCurrentSelected();
    }

    public void SetEffector()
    {
        _Effector[0]._writer.CheckTxtFunction();

        for (int i = 0; i < _Effector.Length; i++)
        {
            // Each line is first written at a fixed width of 15 so its rendered size can be read
            // before the real width is known.
            _Effector[i].rect.sizeDelta = new Vector2(15, 1);
            _Effector[i]._writer.SetText_OnceAtAll();
        }

        for (int i = 1; i < _Effector.Length; i++)
        {
            _Effector[i]._writer.CheckTxtFunction();

            // A line with no rendered width takes the previous line's position, so an empty choice
            // leaves no gap.
            if (_Effector[i - 1].TxtMeshPro.GetTextInfo(_Effector[i - 1]._writer.str_TextToWrite).textComponent.renderedWidth > 0)
            {
                _Effector[i].transform.position =
                new Vector3(_Effector[i - 1].transform.position.x, _Effector[i - 1].transform.position.y - _Effector[i - 1].TxtMeshPro.GetTextInfo(_Effector[i - 1]._writer.str_TextToWrite).textComponent.renderedHeight - f_SelItemYDistance);
            }
            else
            {
                _Effector[i].transform.position =
                new Vector3(_Effector[i - 1].transform.position.x, _Effector[i - 1].transform.position.y);
            }

            _Effector[i]._writer.SetText_OnceAtAll();
        }

        f_TmpLongestWidth = 0;

        // Only lines with positive width count, e.g. widths 3.2, 4.5, 0 give a longest width of
        // 4.5 and n_ItemLength 1, then 5.5 after padding.
        for (int i = 0; i < _Effector.Length; i++)
        {
            _Effector[i]._writer.SetFontAsset_Base();

            if (_Effector[i].TxtMeshPro.GetTextInfo(_Effector[i]._writer.str_TextToWrite).textComponent.renderedWidth > 0)
            {
                if (f_TmpLongestWidth < _Effector[i].TxtMeshPro.GetTextInfo(_Effector[i]._writer.str_TextToWrite).textComponent.renderedWidth)
                {
                    f_TmpLongestWidth = _Effector[i].TxtMeshPro.GetTextInfo(_Effector[i]._writer.str_TextToWrite).textComponent.renderedWidth;
                }
                n_ItemLength = i;
            }
        }

        f_TmpLongestWidth += 1;

        for (int i = 0; i < _Effector.Length; i++)
        {
            _Effector[i].rect.sizeDelta = new Vector2(f_TmpLongestWidth, 1);
        }

        f_TmpWholeHeight = 0;

        for (int i = 0; i < _Effector.Length; i++)
        {
            if (_Effector[i].TxtMeshPro.GetTextInfo(_Effector[i]._writer.str_TextToWrite).textComponent.renderedHeight > 0)
            {
                f_TmpWholeHeight += (_Effector[i].TxtMeshPro.GetTextInfo(_Effector[i]._writer.str_TextToWrite).textComponent.renderedHeight + f_SelItemYDistance);
            }
        }
    }

    public void SetSelectBox()
    {
        // SetBox reads the width, height and item index that SetEffector writes, so the two must
        // run in this order.
        SetEffector();
        SetBox();

        for (int i = 0; i < _Effector.Length; i++)
        {
            _Effector[i]._writer._Effector.TxtMeshPro.color = NotSelectedColor;
        }

        _Effector[n_CurrentItem]._writer._Effector.TxtMeshPro.color = SelectedColor;
    }

    void GetInput()
    {
        // While CalledNPC is typing, the key flags keep their last values and nothing moves, but
        // the recoloring below still runs every frame.
        if (CalledNPC.b_isTyping == false)
        {
            // InputDown_Down sets b_isUpKeyPressed, which GetCurrentSelected turns into
            // n_CurrentItem++; each line sits below the previous one, so a higher index is lower
            // on screen.
            if (KeyMappingManager.InputDown_Down())
            {
                b_isUpKeyPressed = true;
                GetCurrentSelected();
            }
            else
            {
                b_isUpKeyPressed = false;
            }

            // InputUP_Down sets b_isDownKeyPressed, which decrements the index.
            if (KeyMappingManager.InputUP_Down())
            {
                b_isDownKeyPressed = true;
                GetCurrentSelected();
            }
            else
            {
                b_isDownKeyPressed = false;
            }

            if (KeyMappingManager.InputPositive_Down())
            {
                b_isSelectKeyPressed = true;
                GetCurrentSelected();
            }
            else
            {
                b_isSelectKeyPressed = false;
            }
        }

        for (int i = 0; i < _Effector.Length; i++)
        {
            _Effector[i]._writer._Effector.TxtMeshPro.color = NotSelectedColor;
        }

        _Effector[n_CurrentItem]._writer._Effector.TxtMeshPro.color = SelectedColor;
    }

    private void GetCurrentSelected()
    {
        // Stepping wraps at both ends: with n_ItemLength 2, the up flag takes 2 to 0 and the down
        // flag takes 0 to 2. The highlight sound plays on every step, wrapped or not.
        if (b_isUpKeyPressed)
        {
            if (n_CurrentItem < n_ItemLength)
            {
                PlayAudio(sfx_Highlight.str_FmodSFX_Loc);
                n_CurrentItem++;
            }
            else
            {
                PlayAudio(sfx_Highlight.str_FmodSFX_Loc);
                n_CurrentItem = 0;
            }
        }
        else if (b_isDownKeyPressed)
        {
            if (n_CurrentItem > 0)
            {
                PlayAudio(sfx_Highlight.str_FmodSFX_Loc);
                n_CurrentItem--;
            }
            else
            {
                PlayAudio(sfx_Highlight.str_FmodSFX_Loc);
                n_CurrentItem = n_ItemLength;
            }
        }

        // The highlight is centered on the frame's x and 0.5 above the current line's y, and its
        // edge and corner pieces follow the frame's layout.
        Cur_Mid.transform.position =
            new Vector2(Sel_Mid.transform.position.x, this._Effector[n_CurrentItem].transform.position.y + 0.5f);
        Cur_Front_Mid.transform.position = new Vector3(Cur_Mid.transform.position.x - Cur_Mid.size.x * 0.5f, Cur_Mid.transform.position.y);
        Cur_End_Mid.transform.position = new Vector3(Cur_Mid.transform.position.x + Cur_Mid.size.x * 0.5f, Cur_Mid.transform.position.y);

        Cur_Bot.transform.position = new Vector3(Cur_Mid.transform.position.x, Cur_Mid.transform.position.y - Cur_Mid.size.y * 0.5f);
        Cur_Top.transform.position = new Vector3(Cur_Mid.transform.position.x, Cur_Mid.transform.position.y + Cur_Mid.size.y * 0.5f);

        Cur_Front_Top.transform.position = new Vector3(Cur_Front_Mid.transform.position.x, Cur_Top.transform.position.y);
        Cur_Front_Bot.transform.position = new Vector3(Cur_Front_Mid.transform.position.x, Cur_Bot.transform.position.y);
        Cur_End_Top.transform.position = new Vector3(Cur_End_Mid.transform.position.x, Cur_Top.transform.position.y);
        Cur_End_Bot.transform.position = new Vector3(Cur_End_Mid.transform.position.x, Cur_Bot.transform.position.y);

        // Reset to -1 on every call, so the NPC sees a real index only in the call where select is
        // pressed; it is written before RemoveSelect_Selected runs.
        CalledNPC.n_SelectedItem = -1;

        if (b_isSelectKeyPressed)
        {
            PlayAudio(sfx_Selected.str_FmodSFX_Loc);
            CalledNPC.SetIsSelected(true);
            CalledNPC.n_SelectedItem = n_CurrentItem;
            CalledNPC.RemoveSelect_Selected();
        }
        else if (b_isCancelKeyPressed)
        {
            PlayAudio(sfx_Selected.str_FmodSFX_Loc);
            CalledNPC.SetIsSelected(false);
            CalledNPC.RemoveSelect_Canceled();
        }
    }

    public void PlayAudio(string str_SFXtoPlayLoc)
    {
        // Null, empty and the bare "bus:/" value are skipped; anything else plays once through
        // FMOD at this object's position.
        if (str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != "bus:/" && str_SFXtoPlayLoc != string.Empty)
        {
            FMODUnity.RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, this.gameObject.transform.position);
        }
    }
}

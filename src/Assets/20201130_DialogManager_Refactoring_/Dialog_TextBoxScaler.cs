/*
 * Lays out a speech-bubble dialog box around a row of text effector segments. SetTextBox runs four
 * steps in a fixed order. SetEffector anchors segment 0, places each later segment after its
 * predecessor's rendered width (or on a second line at n_LineChangedX), and stores the text extent
 * in f_TmpWholeLengthX/Y. SetBox stretches and places the nine bubble sprites from that extent,
 * and shifts everything left when the right edge passes 90% of the viewport. SetNameBox and
 * SetNameText then size and fill the name plate. Update spreads a Reset effect to all segments and
 * can keep the bubble over the player.
 */
using UnityEngine;

public class Dialog_TextBoxScaler : MonoBehaviour
{
    public NPC_Base CalledNPC;

    [Header("텍스트 상자")]
    public SpriteRenderer Chat_Front_Top;
    public SpriteRenderer Chat_Front_Mid;
    public SpriteRenderer Chat_Front_Bot;
    public SpriteRenderer Chat_End_Top;
    public SpriteRenderer Chat_End_Mid;
    public SpriteRenderer Chat_End_Bot;
    public SpriteRenderer Chat_Mid;
    public SpriteRenderer Chat_Top;
    public SpriteRenderer Chat_Bot;

    public SpriteRenderer Name_Front;
    public SpriteRenderer Name_Mid;
    public SpriteRenderer Name_End;
    public GameObject KeyExplain;

    /// <summary>
    /// Ordered text segments: index 0 anchors the whole box, and each later index is positioned
    /// relative to the one before it.
    /// </summary>
    public Dialog_TextEffector[] _Effector;
    public float f_XStartPosPivot;
    public float f_XEndPosPivot;
    public float f_YPosPivot;
    public float f_EffectorTextOffsetX;

    /// <summary>
    /// First index from 1 whose text is null or empty; it is only written while still 0, so it
    /// keeps its first value until InitEffectors clears it.
    /// </summary>
    public int n_usedText;
    public int n_CurrentTextBox;

    public int n_Line;
    /// <summary>
    /// Index of the segment that starts the second line when b_UseNewLine is set.
    /// </summary>
    public int n_LineChangedX;

    public bool b_UseNewLine;
    /// <summary>
    /// Latched true by a line-break layout; while it stays true and b_UseNewLine is false,
    /// SetEffector stops before repositioning segments 1 onward.
    /// </summary>
    public bool b_IsNewLine;

    /// <summary>
    /// Rendered text extent from the end of SetEffector; SetBox sizes the bubble from these, so
    /// SetEffector must run first.
    /// </summary>
    public float f_TmpWholeLengthX;
    public float f_TmpWholeLengthY;


    [Header("이름 상자")]
    public Dialog_TextEffector _NameEffector;
    public float f_NameBoxPivotX;
    public float f_NameBoxPivotY;
    public float f_NameTextPivotX;
    public float f_NameTextPivotY;

    [Header("일괄 이펙트")]
    public bool b_isResetCalled;

    [Header("빈 다이얼로그")]
    public bool b_isEmptyDialog;
    /// <summary>
    /// Text that counts as empty alongside null and the empty string; matching segments are
    /// rewritten to the empty string.
    /// </summary>
    public string str_EmptyString;
    public bool b_isBlank;

    /// <summary>
    /// Unit scale used to show the corner sprites; zero scale is used to hide them.
    /// </summary>
    private Vector3 Normalized = new Vector3(1f, 1f, 1f);
    private void OnDisable()
    {
        // Clearing here makes the next opening start from a fresh layout rather than last dialog's
        // counters.
        InitEffectors();
    }

    public void NullNPC()
    {
        CalledNPC = null;
    }

    public void InitEffectors()
    {
        n_usedText = 0;
        n_CurrentTextBox = 0;
        n_LineChangedX = 0;
        b_UseNewLine = false;
        b_IsNewLine = false;
        n_Line = 0;
        f_TmpWholeLengthX = 0;
        f_TmpWholeLengthY = 0;
        b_isBlank = false;
        for(int i = 0; i < _Effector.Length; i++)
        {
            // Segments go to the world origin; SetEffector sets their real positions on the next
            // layout.
            _Effector[i].transform.position = Vector3.zero;
        }
    }

    private void Update()
    {
        for(int i =0; i <_Effector.Length; i++)
        {
            // Once the flag is set, every segment is forced to Reset and re-run ResetPosition on
            // every frame until SetBox clears it; segments earlier in the array than the
            // triggering one catch up on the next frame.
            if (!b_isResetCalled)
            {
                if (_Effector[i]._writer.b_isTypingEnd && _Effector[i].e_TextEffect == Dialog_TextEffector.E_TextEffect.Reset)
                {
                    b_isResetCalled = true;
                }
            }
            else
            {
                _Effector[i].e_TextEffect = Dialog_TextEffector.E_TextEffect.Reset;
                _Effector[i].ResetPosition();
            }
        }

        // Each frame the bubble follows the player plus the NPC's offset, with z forced to 0.
        if (CalledNPC != null&&CalledNPC.b_DialogPosOnPlayerHead)
        {
            gameObject.transform.position = new Vector3(PlayerBase.Instance.transform.position.x + CalledNPC.v_Offset.x, PlayerBase.Instance.transform.position.y + CalledNPC.v_Offset.y, 0);
        }
    }

    void SetBox()
    {
        b_isResetCalled = false;
        // Left cap sits f_XStartPosPivot left of segment 0, centered on the text height; e.g.
        // segment y 2, height 1, pivot 0.3 gives 2 - 0.5 + 0.3 = 1.8.
        Chat_Front_Mid.transform.position = new Vector3(_Effector[0].transform.position.x - f_XStartPosPivot, _Effector[0].transform.position.y - f_TmpWholeLengthY * 0.5f + f_YPosPivot);
        // Right cap sits the full text width plus both pivots to the right of the left cap.
        Chat_End_Mid.transform.position = new Vector3(Chat_Front_Mid.transform.position.x + f_TmpWholeLengthX + f_XEndPosPivot + f_EffectorTextOffsetX, _Effector[0].transform.position.y - f_TmpWholeLengthY * 0.5f + f_YPosPivot);
        var offset = 0f;
        // If the right cap passes 90% of the viewport, everything moves left by ten world units
        // per viewport unit over; viewport x 0.95 gives an offset of 0.5. The text segments get
        // the same shift so they stay inside the bubble.
        if (Camera.main.WorldToViewportPoint(Chat_End_Mid.transform.position).x>0.9f)
        {
            offset = (Camera.main.WorldToViewportPoint(Chat_End_Mid.transform.position).x-0.9f)*10f;
            Chat_Front_Mid.transform.position = new Vector3(Chat_Front_Mid.transform.position.x-offset, Chat_Front_Mid.transform.position.y);
            Chat_End_Mid.transform.position = new Vector3(Chat_Front_Mid.transform.position.x + f_TmpWholeLengthX + f_XEndPosPivot + f_EffectorTextOffsetX, _Effector[0].transform.position.y - f_TmpWholeLengthY * 0.5f + f_YPosPivot);
            for (int i = 0;i < _Effector.Length; i++)
            {
                _Effector[i].transform.position=new Vector2(_Effector[i].transform.position.x - offset, _Effector[i].transform.position.y);
            }
        }

        // The key hint is hidden when there is no player or the NPC is event-only.
        if (PlayerBase.Instance == null)
        {
            KeyExplain.SetActive(false);
        }
        else
        {
            if(CalledNPC != null && CalledNPC.b_isOnlyEvent)
            {
                KeyExplain.SetActive(false);
            }
            else
            {
                KeyExplain.SetActive(true);
            }
        }
        // The middle strip is centered between the two caps, then moved left by f_XEndPosPivot.
        Chat_Mid.transform.position = new Vector3(Chat_Front_Mid.transform.position.x + (Chat_End_Mid.transform.position.x - Chat_Front_Mid.transform.position.x) / 2f - f_XEndPosPivot, Chat_Front_Mid.transform.position.y);

        SetChatFront();
        SetChatEnd();

        // When segment 0 renders with some height, the pieces are shown with height 1.5 × text
        // height + 2 (height 1 gives 3.5). Otherwise every piece collapses to zero and the dialog
        // is marked empty.
        if (_Effector[0].TxtMeshPro.GetTextInfo(_Effector[0]._writer.str_TextToWrite).textComponent.renderedHeight > 0)
        {
            Chat_Front_Mid.size = new Vector3(0.333f, f_TmpWholeLengthY * 1.5f + 2, 1);
            Chat_Front_Top.transform.localScale = Normalized;
            Chat_Front_Bot.transform.localScale = Normalized;
            Chat_Mid.size = new Vector3(f_TmpWholeLengthX + f_EffectorTextOffsetX, f_TmpWholeLengthY * 1.5f + 2, 1);
            Chat_Top.size = new Vector3(f_TmpWholeLengthX + f_EffectorTextOffsetX, 1, 1);
            Chat_Bot.size = new Vector3(f_TmpWholeLengthX + f_EffectorTextOffsetX, 1, 1);
            Chat_End_Mid.size = new Vector3(0.333f, f_TmpWholeLengthY * 1.5f + 2, 1);
            Chat_End_Top.transform.localScale = Normalized;
            Chat_End_Bot.transform.localScale = Normalized;
            KeyExplain.transform.localScale = Normalized;
            b_isEmptyDialog = false;
        }
        else
        {
            Chat_Front_Mid.size = Vector3.zero;
            Chat_Front_Top.transform.localScale = Vector3.zero;
            Chat_Front_Bot.transform.localScale = Vector3.zero;
            Chat_Mid.size = Vector3.zero;
            Chat_Top.size = Vector3.zero;
            Chat_Bot.size = Vector3.zero;
            Chat_End_Mid.size = Vector3.zero;
            Chat_End_Top.transform.localScale = Vector3.zero;
            Chat_End_Bot.transform.localScale = Vector3.zero;
            KeyExplain.transform.localScale = Vector3.zero;
            b_isEmptyDialog = true;
        }

        // The top and bottom strips sit 0.01 outside the middle strip's edges. The corners line up
        // with them, and the key hint sits 0.2 right of and below the bottom-right corner.
        Chat_Top.transform.position = new Vector3(Chat_Mid.transform.position.x, Chat_Mid.transform.position.y + Chat_Mid.size.y * 0.5f + 0.01f);
        Chat_Bot.transform.position = new Vector3(Chat_Mid.transform.position.x, Chat_Mid.transform.position.y - Chat_Mid.size.y * 0.5f - 0.01f);
        Chat_Front_Top.transform.position = new Vector3(Chat_Front_Mid.transform.position.x, Chat_Top.transform.position.y);
        Chat_End_Top.transform.position = new Vector3(Chat_End_Mid.transform.position.x, Chat_Top.transform.position.y);
        Chat_Front_Bot.transform.position = new Vector3(Chat_Front_Mid.transform.position.x, Chat_Bot.transform.position.y);
        Chat_End_Bot.transform.position = new Vector3(Chat_End_Mid.transform.position.x, Chat_Bot.transform.position.y);
        KeyExplain.transform.position = new Vector3(Chat_End_Bot.transform.position.x + 0.2f, Chat_End_Bot.transform.position.y - 0.2f);
    }

    public void SetNameBox()
    {
        // The plate is centered half the name's rendered width to the right of the top-left
        // corner, plus the pivot, so its left edge stays near that corner.
        Name_Mid.transform.position = new Vector3(Chat_Front_Top.transform.position.x + _NameEffector.TxtMeshPro.GetTextInfo(_NameEffector._writer.str_TextToWrite).textComponent.renderedWidth * 0.5f + f_NameBoxPivotX, Chat_Front_Top.transform.position.y + f_NameBoxPivotY);
        if (b_isEmptyDialog)
        {
            Name_Mid.size = Vector3.zero;
        }
        else
        {
            if (_NameEffector.TxtMeshPro.GetTextInfo(_NameEffector._writer.str_TextToWrite).textComponent.renderedWidth > 0 && _NameEffector.TxtMeshPro.GetTextInfo(_NameEffector._writer.str_TextToWrite).textComponent.renderedHeight > 0)
            {
                // The plate is one unit wider than the name text and one unit tall.
                Name_Mid.size = new Vector2(_NameEffector.TxtMeshPro.GetTextInfo(_NameEffector._writer.str_TextToWrite).textComponent.renderedWidth + 1, 1);
            }
            else
            {
                Name_Mid.size = Vector3.zero;
            }
        }

        // The end caps sit at the plate's edges, inset by 0.01. Their vertical scale follows the
        // plate height, so a zero-size plate flattens them.
        Name_Front.transform.position = new Vector3(Name_Mid.transform.position.x - Name_Mid.size.x * 0.5f + 0.01f, Name_Mid.transform.position.y);
        Name_Front.transform.localScale = new Vector3(1f, Name_Mid.size.y);

        Name_End.transform.position = new Vector3(Name_Mid.transform.position.x + Name_Mid.size.x * 0.5f - 0.01f, Name_Mid.transform.position.y);
        Name_End.transform.localScale = new Vector3(1f, Name_Mid.size.y);
    }

    void SetChatFront()
    {

    }

    void SetChatEnd()
    {

    }

    public void SetNameText()
    {
        // Reads the Name_Mid size set by SetNameBox, so it must run after it; an empty dialog
        // clears the name text instead of placing it.
        if (b_isEmptyDialog)
        {
            _NameEffector._writer.str_TextToWrite = null;
        }
        else
        {
            _NameEffector.transform.position = new Vector3(Name_Mid.transform.position.x - Name_Mid.size.x / 2 + f_NameTextPivotX, Name_Mid.transform.position.y + f_NameTextPivotY);
        }
    }

    public void SetNameText_Text(int _npcname)
    {
       // Picks the language column of entry _npcname. A language not listed here leaves the
       // previous text in place, and the base font is applied either way.
       switch(OptionManager.Instance.langType)
        {
            case LangType.Kor:
                _NameEffector._writer.str_TextToWrite =Dialog_NameManager.Instance.l_Npc_Name[_npcname].kor;
                break;
            case LangType.Eng:
                _NameEffector._writer.str_TextToWrite =Dialog_NameManager.Instance.l_Npc_Name[_npcname].eng;
                break;
            case LangType.Chn:
                _NameEffector._writer.str_TextToWrite =Dialog_NameManager.Instance.l_Npc_Name[_npcname].chn;
                break;
            case LangType.Jpn:
                _NameEffector._writer.str_TextToWrite =Dialog_NameManager.Instance.l_Npc_Name[_npcname].jpn;
                break;
        }
        _NameEffector._writer.SetFontAsset_Base();
    }

    public void SetEffector()
    {
        f_TmpWholeLengthX = 0;
        f_TmpWholeLengthY = 0;
        // Segment 0 is anchored to the NPC's dialog point at index n_DialogPos, or to this object
        // if that point is null. With no NPC, it keeps its current position.
        if (CalledNPC != null && CalledNPC.Tr_DialogPos[CalledNPC.n_DialogPos] != null)
        {
             _Effector[0].transform.position = CalledNPC.Tr_DialogPos[CalledNPC.n_DialogPos].position;
        }
        else if (CalledNPC != null)
        {
            _Effector[0].transform.position = transform.position;
        }
       

        // Each leading empty segment is normalized to the empty string; the first non-empty one
        // stops the scan. The flag therefore ends true only when every segment is empty.
        for (int i = 0; i < _Effector.Length; i++) 
        {
            if (_Effector[i]._writer.str_TextToWrite == string.Empty || _Effector[i]._writer.str_TextToWrite == str_EmptyString || _Effector[i]._writer.str_TextToWrite == null)
            {
                _Effector[i]._writer.str_TextToWrite = string.Empty;
                b_isEmptyDialog = true;
            }
            else
            {
                b_isEmptyDialog = false;
                break;
            }
        }

        _Effector[0]._writer.CheckTxtFunction();
        // Position 1 switches the speaker to name entry 9 and anchors at the player's AideTalkPos.
        // Any other nonzero position uses the NPC's dialog point at that index.
        if (CalledNPC != null && CalledNPC.n_DialogPos!=0)
        {
            if(CalledNPC.n_DialogPos==1)
            {
                CalledNPC.NPCNameChange(9);
                switch (OptionManager.Instance.langType)
                {
                    case LangType.Kor:
                        _NameEffector._writer.str_TextToWrite = Dialog_NameManager.Instance.l_Npc_Name[9].kor;
                        break;
                    case LangType.Eng:
                        _NameEffector._writer.str_TextToWrite = Dialog_NameManager.Instance.l_Npc_Name[9].eng;
                        break;
                    case LangType.Chn:
                        _NameEffector._writer.str_TextToWrite = Dialog_NameManager.Instance.l_Npc_Name[9].chn;
                        break;
                    case LangType.Jpn:
                        _NameEffector._writer.str_TextToWrite = Dialog_NameManager.Instance.l_Npc_Name[9].jpn;
                        break;
                }
                _NameEffector._writer.SetFontAsset_Base();
                _Effector[0].transform.position=PlayerBase.Instance._Effector.AideTalkPos.position;
            }
            else
            {
                _Effector[0].transform.position = CalledNPC.Tr_DialogPos[CalledNPC.n_DialogPos].position;
            }
        }

        for (int i = 1; i < _Effector.Length; i++)
        {
            if (n_usedText==0)
            {
                if (_Effector[i]._writer.str_TextToWrite == null || _Effector[i]._writer.str_TextToWrite == string.Empty)
                {
                    n_usedText = i;
                }
            }
        }

        // Line-break layout: the segment at n_LineChangedX drops below segment 0 at its x.
        // f_TmpWholeLengthY was zeroed above, so the drop here is 1 unit.
        if (b_UseNewLine)
        {
            b_IsNewLine = true;
            for (int i = 1; i < _Effector.Length; i++)
            {
                if (i == n_LineChangedX)
                {
                    n_CurrentTextBox = i;
                    SetTextPos(_Effector[i].transform, new Vector2(_Effector[0].transform.position.x, _Effector[0].transform.position.y - (f_TmpWholeLengthY + 2) * 0.5f));
                    _Effector[i]._writer.CheckTxtFunction();
                }
                else
                {
                    n_CurrentTextBox = i;
                    // CheckTxtFunction runs on each segment in turn, so the predecessor measured
                    // next was already processed (segment 0 by the call above).
                    _Effector[i]._writer.CheckTxtFunction();
                    // A segment follows its predecessor by that predecessor's rendered width;
                    // widths of 0.2 or less advance by a fixed 0.2 so empty segments still take
                    // space.
                    if (_Effector[i - 1].TxtMeshPro.GetTextInfo(_Effector[i-1]._writer.str_TextToWrite).textComponent.renderedWidth > 0.2f)
                    {
                        SetTextPos(_Effector[i].transform, new Vector2(_Effector[i - 1].transform.position.x + _Effector[i - 1].TxtMeshPro.GetTextInfo(_Effector[i-1]._writer.str_TextToWrite).textComponent.renderedWidth, _Effector[i - 1].transform.position.y));
                    }
                    else
                    {
                        SetTextPos(_Effector[i].transform, new Vector2(_Effector[i - 1].transform.position.x + 0.2f, _Effector[i - 1].transform.position.y));
                    }
                }

                // A segment landing at negative world x falls back to 0.2 past its predecessor.
                if (_Effector[i].transform.position.x < 0)
                {
                    SetTextPos(_Effector[i].transform, new Vector2(_Effector[i - 1].transform.position.x + 0.2f, _Effector[i - 1].transform.position.y));
                }
            }
        }
        else
        {
            for (int i = 1; i < _Effector.Length; i++)
            {
                if (!b_IsNewLine)
                {
                    n_CurrentTextBox = i;
                    _Effector[i]._writer.CheckTxtFunction();
                    if (_Effector[i - 1].TxtMeshPro.GetTextInfo(_Effector[i - 1]._writer.str_TextToWrite).textComponent.renderedWidth > 0.2f)
                    {
                        SetTextPos(_Effector[i].transform, new Vector2(_Effector[i - 1].transform.position.x + _Effector[i - 1].TxtMeshPro.GetTextInfo(_Effector[i - 1]._writer.str_TextToWrite).textComponent.renderedWidth, _Effector[i - 1].transform.position.y));
                    }
                    else
                    {
                        SetTextPos(_Effector[i].transform, new Vector2(_Effector[i - 1].transform.position.x + 0.2f, _Effector[i - 1].transform.position.y));
                    }
                }
                else
                {
                    break;
                }
            }
        }

        float offset = 0;
        float offset2 = 0;
        // With a line break, the width is the wider line's summed width (lines of 3 and 4.5 give
        // 4.5), and the height comes from segment 0 alone.
        if (b_UseNewLine)
        {
            for (int i = 0; i < n_LineChangedX; i++)
            {
                if (_Effector[i].TxtMeshPro.GetTextInfo(_Effector[i]._writer.str_TextToWrite).textComponent.renderedWidth > 0)
                {
                    offset += _Effector[i].TxtMeshPro.GetTextInfo(_Effector[i]._writer.str_TextToWrite).textComponent.renderedWidth;
                }
            }

            for (int i = n_LineChangedX; i < _Effector.Length; i++)
            {
                if (_Effector[i].TxtMeshPro.GetTextInfo(_Effector[i]._writer.str_TextToWrite).textComponent.renderedWidth > 0)
                {
                    offset2 += _Effector[i].TxtMeshPro.GetTextInfo(_Effector[i]._writer.str_TextToWrite).textComponent.renderedWidth;
                }
            }

            if (offset >= offset2)
            {
                f_TmpWholeLengthX = offset;
            }
            else
            {
                f_TmpWholeLengthX = offset2;
            }
            f_TmpWholeLengthY = _Effector[0].TxtMeshPro.GetTextInfo(_Effector[0]._writer.str_TextToWrite).textComponent.renderedHeight;
        }
        else
        { 
            // Without a line break, the width is the sum of all positive widths. The height stays
            // 0, so SetBox draws a bubble 2 units tall.
            for (int i = 0; i < _Effector.Length; i++)
            {
                if (_Effector[i].TxtMeshPro.GetTextInfo(_Effector[i]._writer.str_TextToWrite).textComponent.renderedWidth > 0)
                {
                    f_TmpWholeLengthX += _Effector[i].TxtMeshPro.GetTextInfo(_Effector[i]._writer.str_TextToWrite).textComponent.renderedWidth;
                }
            }
        }
    }

    public void SetTextBox()
    {
        // Order matters: each step reads positions, sizes or flags written by the one before.
        SetEffector();
        SetBox();
        SetNameBox();
        SetNameText();
    }

    public void SetTextPos(Transform _Effector, Vector2 _vec)
    {
        // Vector2 converts with z = 0, so the segment's world z is reset.
        _Effector.position = _vec;
    }
}

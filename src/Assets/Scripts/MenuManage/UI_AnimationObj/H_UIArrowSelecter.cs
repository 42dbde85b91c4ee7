/*
 * Moves a highlight over a grid of UI objects, with rows in SelObj_Vertical and columns in each
 * row's SelObj_Horizontal, reading arrow keys or KeyMappingManager input only while FadeCanvas
 * reports b_StartOperation. Row and column steps go through the Recursive helpers, which skip
 * entries whose b_Actived flag is false and wrap at either end; a confirm press invokes the
 * selected object's Button. CheckSelected then sets Current, turns every UI_BtnImageChanger
 * negative and the current one positive, and calls SetExplain on whichever linked panels are
 * assigned. Awake runs InitDefault first, so activity flags set from elsewhere survive only when
 * b_CustomActive is on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIArrowSelecter : MonoBehaviour
{
    //사용할 UI
    public UI_Character ui_char;
    public UI_Plate ui_plate;
    public UI_Inventory ui_inven;
    public UI_PassiveSkill ui_passive;
    public UI_Option ui_option;
    public UI_Shop ui_shop;

    [Tooltip("텍스트도 색 바꾸기")]
    public bool b_BlockDefault = false;

    public int n_Default_X;
    public int n_Default_Y;
    public int n_Selected_X;
    public int n_Selected_Y;
    /// <summary>
    /// When nonzero, a forward column step taken at this column moves one row forward and back to
    /// column 0 instead.
    /// </summary>
    public int n_Max_X;             //최하단 까지 갔을 때 2로 넘어가게 할 수 있음
    /// <summary>
    /// When nonzero, a forward row step taken while on this row makes one column step forward and
    /// resets the row to 0, provided the next row exists and is active.
    /// </summary>
    public int n_Max_Y;             //최하단 까지 갔을 때 2로 넘어가게 할 수 있음
    [Tooltip("정방향/역방향 F/T)")]
    public bool b_ReverseAxis_Y = false;
    public SelObjs[] SelObj_Vertical;
    /// <summary>
    /// Per-row activity flags; their length is what the row helpers treat as the row count, and
    /// InitDefault rebuilds them as all true unless b_CustomActive is set.
    /// </summary>
    public bool[] b_Actived;  //Y by OutputsN
    /// <summary>
    /// When true, InitDefault leaves both levels of b_Actived as assigned elsewhere instead of
    /// marking every entry active.
    /// </summary>
    public bool b_CustomActive;
    //셀렉트 끝

    //현재 선택된 셀렉트
    public GameObject Current;
    public Image CurrentImg;
    public UI_BtnImageChanger ImgChanger;

    /// <summary>
    /// When true, both init methods skip CheckSelected, so no entry is highlighted and no panel is
    /// updated until OnEnable or the next input.
    /// </summary>
    public bool b_BlockInitSelected;

    public SFX_Manager.SFXData sfx_Highlight;
    public SFX_Manager.SFXData sfx_Selected;

    /// <summary>
    /// When true, stepping past either end of a row leaves the selection where it is instead of
    /// moving to a neighbouring row.
    /// </summary>
    public bool b_BlockRecursiveX_MoveY = false;

    public bool b_isRecursive_Add;
    public bool b_isRecursive_Min;

    /// <summary>
    /// When set, the matching arrow presses are ignored entirely, including their sound.
    /// </summary>
    public bool isKeyBlock_Vertical;
    public bool isKeyBlock_Horizontal;

    [System.Serializable]
    public struct SelObjs
    {
        public GameObject[] SelObj_Horizontal;
        //이미지 바꾸기를 사용할 경우
        public Sprite[] spr_IndivPositive;        //커서가 있는 았는걸로 바뀜
        public Sprite[] spr_IndivNegative;        //커서가 있는게 옮겨지면서 바뀜
        public Sprite[] spr_IndivNull;            //평소에 있음
        public Color[] color_IndivPositive;
        public Color[] color_IndivNegative;
        public Color[] color_IndivNull;

        /// <summary>
        /// Per-column activity flags for this row, indexed like SelObj_Horizontal; RecursiveAdd_X
        /// uses their length as the row width.
        /// </summary>
        public bool[] b_Actived;

        public int[] n_ContainItem;
    }


    /// <summary>
    /// Running InitDefault here means Current and the activity arrays exist before OnEnable calls
    /// CheckSelected.
    /// </summary>
    private void Awake()
    {
        InitDefault();
    }

    /// <summary>
    /// Re-highlights the stored position rather than the default one, so the cursor returns to
    /// where it was left when the object is re-enabled.
    /// </summary>
    private void OnEnable()
    {
        CheckSelected();

        if (ui_shop)
            ui_shop.GetEnabled();

    }

    /// <summary>
    /// Clears every highlight so none stays lit while the selector is off.
    /// </summary>
    private void OnDisable()
    {
        AllNegative();
    }

    private void Update()
    {
        // FadeCanvas turns this flag off when a fade-out starts and on when a fade-in ends, so no
        // navigation happens during screen transitions.
        if (Singleton<FadeCanvas>.Instance.b_StartOperation)
        {
            GetInput();
        }
    }

    public void InitDefault()
    {

        n_Selected_X = n_Default_X;
        n_Selected_Y = n_Default_Y;

        // With no rows Current is left unchanged; otherwise the default indices must lie inside
        // the grid.
        if (SelObj_Vertical.Length > 0)
            Current = SelObj_Vertical[n_Selected_Y].SelObj_Horizontal[n_Selected_X];

        for (int i = 0; i < SelObj_Vertical.Length; i++)
        {
            for (int j = 0; j < SelObj_Vertical[i].SelObj_Horizontal.Length; j++)
            {
                if (SelObj_Vertical[i].SelObj_Horizontal[j].GetComponent<UI_BtnImageChanger>())
                    SelObj_Vertical[i].SelObj_Horizontal[j].GetComponent<UI_BtnImageChanger>().SetImg_ToNegative();
            }
        }

        if (!b_CustomActive)
        {
            // Example: three rows of two entries give b_Actived [true, true, true] and each row's
            // b_Actived [true, true].
            b_Actived = new bool[SelObj_Vertical.Length];

            for (int i = 0; i < SelObj_Vertical.Length; i++)
            {
                b_Actived[i] = true;

                SelObj_Vertical[i].b_Actived = new bool[SelObj_Vertical[i].SelObj_Horizontal.Length];
                for (int j = 0; j < SelObj_Vertical[i].SelObj_Horizontal.Length; j++)
                {
                    SelObj_Vertical[i].b_Actived[j] = true;
                }
            }
        }
        else
        {
            //다른 스크립트에서 강제 설정
        }

        if (!b_BlockInitSelected)
        {
            CheckSelected();
        }

    }

    /// <summary>
    /// Same reset as InitDefault but keeps the existing activity flags, so entries disabled by
    /// other code stay skipped.
    /// </summary>
    public void InitDefaultWithOutActive()
    {

        n_Selected_X = n_Default_X;
        n_Selected_Y = n_Default_Y;

        if (SelObj_Vertical.Length > 0)
            Current = SelObj_Vertical[n_Selected_Y].SelObj_Horizontal[n_Selected_X];

        for (int i = 0; i < SelObj_Vertical.Length; i++)
        {
            for (int j = 0; j < SelObj_Vertical[i].SelObj_Horizontal.Length; j++)
            {
                if (SelObj_Vertical[i].SelObj_Horizontal[j].GetComponent<UI_BtnImageChanger>())
                    SelObj_Vertical[i].SelObj_Horizontal[j].GetComponent<UI_BtnImageChanger>().SetImg_ToNegative();
            }
        }

        if (!b_BlockInitSelected)
        {
            CheckSelected();
        }

    }


    /// <summary>
    /// Looks n_Add rows ahead and widens the offset by one for each inactive row; past the last row
    /// it sets the row to -1 and restarts with offset 1, so the search continues from row 0.
    /// Example: four rows, on row 2, row 3 inactive: offset 1 hits row 3, offset 2 reaches 4, which
    /// is out of range, so the row becomes -1 and offset 1 lands on row 0.
    /// </summary>
    private void RecursiveAdd_Y(int n_Add)
    {
        if (n_Selected_Y + n_Add < b_Actived.Length)
        {
            if (b_Actived[n_Selected_Y + n_Add])
            {
                if (n_Max_Y != 0 && n_Max_Y == n_Selected_Y)
                {
                    RecursiveAdd_X(1);
                    n_Selected_Y = 0;
                }
                else
                {
                    n_Selected_Y = n_Selected_Y + n_Add;
                }
            }
            else
            {
                RecursiveAdd_Y(n_Add + 1);
            }
        }
        else
        {
            n_Selected_Y = -1;
            RecursiveAdd_Y(1);
        }
    }

    /// <summary>
    /// Mirror of RecursiveAdd_Y: below row 0 it sets the row to the row count and retries with
    /// offset 1, which lands on the last active row. Example: with three rows, on row 0, 0 - 1 =
    /// -1, so the row becomes 3 and row 2 is tried next.
    /// </summary>
    private void RecursiveMin_Y(int n_Min)
    {
        if (n_Selected_Y - n_Min > -1)
        {
            if (b_Actived[n_Selected_Y - n_Min])
            {
                n_Selected_Y = n_Selected_Y - n_Min;
            }
            else
            {
                RecursiveMin_Y(n_Min + 1);
            }

        }
        else
        {
            n_Selected_Y = b_Actived.Length;
            RecursiveMin_Y(1);
        }
    }


    /// <summary>
    /// Finds the next active column in the current row the same way; past the end, unless
    /// b_BlockRecursiveX_MoveY is set, it advances the row through RecursiveAdd_Y with the current
    /// offset and puts the cursor on column 0 without checking that column's flag.
    /// </summary>
    private void RecursiveAdd_X(int n_Add)
    {
        if (n_Selected_X + n_Add < SelObj_Vertical[n_Selected_Y].b_Actived.Length)
        {
            if (SelObj_Vertical[n_Selected_Y].b_Actived[n_Selected_X + n_Add])
            {
                if (n_Max_X != 0 && n_Max_X == n_Selected_X)
                {

                    RecursiveAdd_Y(1);
                    n_Selected_X = 0;
                }
                else
                {
                    n_Selected_X = n_Selected_X + n_Add;
                }
            }
            else
            {
                RecursiveAdd_X(n_Add + 1);
            }
        }
        else
        {
            if (b_BlockRecursiveX_MoveY == false)
            {
                RecursiveAdd_Y(n_Add);
                n_Selected_X = 0;
                if (SelObj_Vertical[n_Selected_Y].SelObj_Horizontal.Length > 1)
                {
                    n_Selected_X = 0;
                }
            }
        }
    }

    /// <summary>
    /// Steps back to the previous active column; past the start, unless b_BlockRecursiveX_MoveY is
    /// set, it moves back a row and, for rows with more than one entry, places the cursor on the
    /// second-to-last column. Example: a new row of four entries gives column 2.
    /// </summary>
    private void RecursiveMin_X(int n_Min)
    {
        if (n_Selected_X - n_Min > -1)
        {
            if (SelObj_Vertical[n_Selected_Y].b_Actived[n_Selected_X - n_Min])
            {

                if (n_Max_X != 0 && n_Selected_X == 0)
                {

                    RecursiveMin_Y(n_Min + 1);
                    n_Selected_X = SelObj_Vertical[n_Selected_Y].SelObj_Horizontal.Length - 1;

                }
                else
                {
                    n_Selected_X = n_Selected_X - n_Min;
                }

            }
            else
            {
                RecursiveMin_X(n_Min + 1);
            }
        }
        else
        {
            if (b_BlockRecursiveX_MoveY == false)
            {
                RecursiveMin_Y(n_Min);
                if (SelObj_Vertical[n_Selected_Y].SelObj_Horizontal.Length > 1)
                {
                    n_Selected_X = SelObj_Vertical[n_Selected_Y].SelObj_Horizontal.Length - 2;
                }
            }
        }
    }

    /// <summary>
    /// The up/down pair and the left/right pair are each an else-if chain, so up wins over down and
    /// right over left, but a vertical, a horizontal and a confirm press can all be handled in the
    /// same frame.
    /// </summary>
    private void GetInput()
    {
        //버튼을 누를 시 마다 체크 하는 코드가 아닌 반드시 버튼을 눌렀는지 체크한 후 한다.
        //세로 이동 : 위 
        if (KeyMappingManager.InputUP_Down() || Input.GetKeyDown(KeyCode.UpArrow))
        {
            if (!isKeyBlock_Vertical)
            {

                // With b_ReverseAxis_Y off, Up raises the row index, so row 0 is the bottom row in
                // that mode.
                if (b_ReverseAxis_Y == false)
                {
                    RecursiveAdd_Y(1);
                }
                else
                {
                    RecursiveMin_Y(1);
                }


                // Clamps the column to the new row's width. Example: on column 3, moving to a row
                // of two entries gives column 1.
                if (SelObj_Vertical[n_Selected_Y].SelObj_Horizontal.Length - 1 < n_Selected_X)
                {
                    n_Selected_X = SelObj_Vertical[n_Selected_Y].SelObj_Horizontal.Length - 1;
                }

                // If the clamped entry is inactive, the cursor searches right from column 0 and
                // left from any other column.
                if (!SelObj_Vertical[n_Selected_Y].b_Actived[n_Selected_X])
                {
                    if (n_Selected_X == 0)
                    {
                        RecursiveAdd_X(1);
                    }
                    else
                    {
                        RecursiveMin_X(1);
                    }
                }


                PlayAudio(sfx_Highlight.str_FmodSFX_Loc);
                CheckSelected();
            }
        }
        //세로 이동 : 아래
        else if (KeyMappingManager.InputDown_Down() || Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (!isKeyBlock_Vertical)
            {
                // Down mirrors Up: the row index falls unless b_ReverseAxis_Y is set, with the
                // same clamp and inactive-entry search afterwards.
                if (b_ReverseAxis_Y == false)
                {
                    RecursiveMin_Y(1);
                }
                else
                {
                    RecursiveAdd_Y(1);
                }

                if (SelObj_Vertical[n_Selected_Y].SelObj_Horizontal.Length - 1 < n_Selected_X)
                {
                    n_Selected_X = SelObj_Vertical[n_Selected_Y].SelObj_Horizontal.Length - 1;
                }

                if (!SelObj_Vertical[n_Selected_Y].b_Actived[n_Selected_X])
                {
                    if (n_Selected_X == 0)
                    {
                        RecursiveAdd_X(1);
                    }
                    else
                    {
                        RecursiveMin_X(1);
                    }
                }

                PlayAudio(sfx_Highlight.str_FmodSFX_Loc);
                CheckSelected();
            }

        }

        if (KeyMappingManager.InputRight_Down() || Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (!isKeyBlock_Horizontal)
            {
                // Horizontal moves go through the column helpers only, and those can change rows
                // when the end of a row is passed.
                RecursiveAdd_X(1);

                PlayAudio(sfx_Highlight.str_FmodSFX_Loc);
                CheckSelected();
            }
        }
        else if (KeyMappingManager.InputLeft_Down() || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (!isKeyBlock_Horizontal)
            {
                RecursiveMin_X(1);

                PlayAudio(sfx_Highlight.str_FmodSFX_Loc);
                CheckSelected();
            }
        }

        // Objects without a Button ignore confirm and play no sound. After onClick runs,
        // CheckSelected is called again so the highlights and panel text reflect whatever the
        // click changed.
        if (KeyMappingManager.InputPositive_Down() || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
        {
            if (SelObj_Vertical[n_Selected_Y].SelObj_Horizontal[n_Selected_X].GetComponent<Button>())
            {
                SelObj_Vertical[n_Selected_Y].SelObj_Horizontal[n_Selected_X].GetComponent<Button>().onClick.Invoke();

                PlayAudio(sfx_Selected.str_FmodSFX_Loc);
                CheckSelected();
            }
        }

    }

    /// <summary>
    /// Rebuilds the highlight for the current indices: every entry is set negative first and only
    /// then is Current set positive, so at most one entry with an image changer stays highlighted.
    /// The linked panels are called after Current is assigned.
    /// </summary>
    public void CheckSelected()
    {

        Current = SelObj_Vertical[n_Selected_Y].SelObj_Horizontal[n_Selected_X];

        ImgChanger = Current.GetComponent<UI_BtnImageChanger>();

        CurrentImg = Current.GetComponent<Image>();

        AllNegative();

        if (ImgChanger)
        {
            // Unless b_BlockDefault is set, n_DefaultType is switched to 1 before the positive
            // image is applied.
            if (!b_BlockDefault)
            {
                ImgChanger.n_DefaultType = 1;
            }

            ImgChanger.SetImg_ToPositive();

        }

        if (ui_char != null)
        {
            ui_char.SetExplain();
        }
        if (ui_plate != null)
        {
            ui_plate.SetExplain();
        }
        if (ui_inven != null)
        {
            ui_inven.SetExplain();
        }
        if (ui_passive != null)
        {
            // With b_BlockDefault set, the passive panel's mask is moved to Current's world
            // position before its explanation is refreshed.
            if (b_BlockDefault)
            {
                ui_passive.passiveIconInvert.MoveMask(Current.transform.position);
            }
            ui_passive.SetExplain();
        }
        if (ui_option != null)
        {
            //nothing (setexplain, ui option type)
        }
        if (ui_shop != null)
        {
            ui_shop.SetExplain();
        }
    }

    /// <summary>
    /// Covers every entry, active or not; entries without a UI_BtnImageChanger are skipped.
    /// </summary>
    private void AllNegative()
    {
        for (int i = 0; i < SelObj_Vertical.Length; i++)
        {
            for (int j = 0; j < SelObj_Vertical[i].SelObj_Horizontal.Length; j++)
            {
                if (SelObj_Vertical[i].SelObj_Horizontal[j].GetComponent<UI_BtnImageChanger>())
                {
                    SelObj_Vertical[i].SelObj_Horizontal[j].GetComponent<UI_BtnImageChanger>().SetImg_ToNegative();
                }
            }
        }
    }

    public void PlayAudio(string str_SFXtoPlayLoc)
    {
        // Null, empty and bare "bus:/" paths count as no sound assigned and are skipped; otherwise
        // FMOD plays a one-shot at this object's position.
        if (str_SFXtoPlayLoc != null && str_SFXtoPlayLoc != "bus:/" && str_SFXtoPlayLoc != string.Empty)
        {
            FMODUnity.RuntimeManager.PlayOneShot(str_SFXtoPlayLoc, gameObject.transform.position);
        }
    }


}

/*
 * Builds a one-row tutorial hint for each configured line. It loads a localized string, splits it
 * on '|' into segments, and spawns one text object and one key-box object per segment under this
 * transform. InitAll runs on every enable: it spawns the objects, then CheckLength estimates
 * widths, then SetExplain replaces key tags with key boxes and lays the segments out left to right
 * from StartPos. Every per-line array uses the segment number as its index, so segment j's text,
 * key box, width and type all sit at index j. DestroyAll on disable removes the spawned objects,
 * so each enable starts from scratch.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TutoExplainSetter : MonoBehaviour
{
    /// <summary>
    /// Holds per-line state that is filled at runtime. Every write goes through explainline[i],
    /// which changes the struct inside the array in place; changing a local copy would be lost.
    /// </summary>
    [System.Serializable]
    public struct ExplainLine
    {
        /// <summary>
        /// One TextMeshProUGUI per segment, taken from the txtobj clones kept in tmptxtobj.
        /// </summary>
        public TextMeshProUGUI[] txt;
        /// <summary>
        /// One key box per segment. Text segments get one too; SetExplain hides those.
        /// </summary>
        public KeyExplainBox_UI[] KeyExplain;
        public GameObject[] tmptxtobj;
        public GameObject[] tmpkeyobj;
        /// <summary>
        /// Estimated text widths from CheckLength: character count times font size, scaled by
        /// language.
        /// </summary>
        public float[] f_TxtLength;
        /// <summary>
        /// Background width of each key box, read in CheckLength before SetItems runs on it.
        /// </summary>
        public float[] f_KeyExplainLength;
        /// <summary>
        /// Left edge of the row: the first segment starts at this x, and every segment and key box
        /// uses its y.
        /// </summary>
        public GameObject StartPos;

        /// <summary>
        /// True where a segment contains "&lt;Key", which lays it out as a key slot instead of
        /// text.
        /// </summary>
        public bool[] b_ObjType;
        /// <summary>
        /// Number of '|' separated segments, or 0 when the loaded string is empty.
        /// </summary>
        public int TxtCount;
        /// <summary>
        /// Passed to JsonLoader.GetString together with this line's index plus one.
        /// </summary>
        public string JsonLoc;
        public string str_AfterRead;
        public string[] str_Splited;
        /// <summary>
        /// Sized to TxtCount and used as the loop bound when key tags are matched.
        /// </summary>
        public KEY[] _KeyType;

        /// <summary>
        /// When set, the last segment is narrowed so the row's summed width does not pass
        /// f_TxtLengthLimit.
        /// </summary>
        public bool b_UseTxtLengthLimit;
        public float f_TxtLengthLimit;
        /// <summary>
        /// Running sum of segment widths, used only while the length limit is checked.
        /// </summary>
        public float tmpTotalLength;
    }

    /// <summary>
    /// Cloned once per segment; GetComponent below expects a TextMeshProUGUI on it.
    /// </summary>
    public GameObject txtobj;
    /// <summary>
    /// Cloned once per segment; it needs a KeyExplainBox_UI whose sprr_background gives the box
    /// size.
    /// </summary>
    public GameObject keyobj;
    public ExplainLine[] explainline;

    /// <summary>
    /// Scratch buffer for counting separators in InitAll.
    /// </summary>
    public char[] tmpchar;

    [Tooltip("True : Black / False : White")]
    public bool b_FontColorBlack;
    /// <summary>
    /// Scratch holder for the string being split in SplitString.
    /// </summary>
    private string source;
    /// <summary>
    /// Extra width given to a key segment's slot. The zero y leaves the slot height equal to the
    /// key box background height.
    /// </summary>
    private Vector2 v_ExplainOffSetX = new Vector2(50.0f, 0.0f);

    /// <summary>
    /// Pairs with OnDisable, which destroys everything InitAll spawns, so each enable builds a
    /// fresh set.
    /// </summary>
    private void OnEnable()
    {
        InitAll();
    }

    /// <summary>
    /// Spawns and styles every segment object for every line. CheckLength has to run before
    /// SetExplain, because SetExplain reads the widths that CheckLength stores.
    /// </summary>
    public void InitAll()
    {
        for(int i = 0; i < explainline.Length; i++)
        {
            explainline[i].TxtCount = 0;

            //로컬라이징 문장 불러오기
            explainline[i].str_AfterRead = JsonLoader.GetString(i + 1, explainline[i].JsonLoc);
            // A string with n '|' characters splits into n + 1 pieces, so the count starts at 1
            // and adds one per separator. Example: "Press |<Key_Jump>| to jump" gives TxtCount 3.
            if (explainline[i].str_AfterRead.Length > 0)
            {
                explainline[i].TxtCount = 1;

                tmpchar = explainline[i].str_AfterRead.ToCharArray();

                for(int j = 0; j < explainline[i].str_AfterRead.Length; j++)
                {
                    if(tmpchar[j] == '|')
                    {
                        explainline[i].TxtCount++;
                    }
                }         
            }
            else
            {
                // An empty string gives zero segments, so the arrays below are created empty and
                // no objects are spawned for this line.
                explainline[i].TxtCount = 0;
            }

            //텍스트 오브젝트 길이에 맞게 생성
            explainline[i].txt = new TextMeshProUGUI[explainline[i].TxtCount];
            explainline[i].tmptxtobj = new GameObject[explainline[i].txt.Length];
            for(int j = 0; j < explainline[i].txt.Length; j++)
            {
                // Splits the whole string again on each pass, and the result is the same for every
                // j. Split returns TxtCount pieces, so str_Splited[j] lines up with txt[j].
                SplitString(i, j);

                explainline[i].tmptxtobj[j] = Instantiate(txtobj);
                explainline[i].txt[j] = explainline[i].tmptxtobj[j].GetComponent<TextMeshProUGUI>();
                explainline[i].txt[j].rectTransform.localScale = Vector3.one;
                explainline[i].txt[j].text = explainline[i].str_Splited[j];

                //폰트색상 지정
                if (b_FontColorBlack)
                {
                    // The colour comes from FontManager according to b_FontColorBlack. SetExplain
                    // makes the same choice again when it clips the last segment.
                    explainline[i].txt[j].color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
                }
                else
                {
                    explainline[i].txt[j].color = Singleton<FontManager>.Instance.GetUIFontColor_White();
                }

                //폰트 지정
                explainline[i].txt[j].font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);

                // Places every segment under this object in the hierarchy; the final on-screen
                // position is set later in SetExplain.
                explainline[i].txt[j].transform.parent = this.transform;
            }

            //다시 돌아와서 오브젝트 종류 판별
            explainline[i].b_ObjType = new bool[explainline[i].TxtCount];
            // Runs over str_Splited, which has TxtCount entries, so it matches b_ObjType. Any
            // segment containing "<Key" is marked as a key slot, even if its tag matches none of
            // the tags handled in SetExplain.
            for(int j = 0; j < explainline[i].str_Splited.Length; j++)
            {
                if(explainline[i].str_Splited[j].Contains("<Key"))
                {
                    explainline[i].b_ObjType[j] = true;
                }
                else
                {
                    explainline[i].b_ObjType[j] = false;
                }
            }

            //키 설명 오브젝트 참조
            explainline[i].KeyExplain = new KeyExplainBox_UI[explainline[i].TxtCount];
            // A key box is spawned for every segment, not only key segments, so KeyExplain[j]
            // exists for each j that SetExplain visits.
            explainline[i].tmpkeyobj = new GameObject[explainline[i].KeyExplain.Length];
            for (int j = 0; j < explainline[i].KeyExplain.Length; j++)
            {
                explainline[i].tmpkeyobj[j] = Instantiate(keyobj);
                explainline[i].KeyExplain[j] = explainline[i].tmpkeyobj[j].GetComponent<KeyExplainBox_UI>();
                explainline[i].KeyExplain[j].transform.localScale = Vector3.one;
                explainline[i].KeyExplain[j].transform.parent = this.transform;
            }
        }

        // Widths are measured while txt still holds every segment's original text; SetExplain
        // clears the key segments' text afterwards.
        CheckLength();

        SetExplain();
    }

    /// <summary>
    /// Stores the '|' separated pieces of str_AfterRead in str_Splited for the given line; _txt
    /// does not affect the result. The break makes the loop body run at most once, and a null
    /// string leaves str_Splited unchanged.
    /// </summary>
    public void SplitString(int _explainline, int _txt)
    {
        source = explainline[_explainline].str_AfterRead;

        while ((source != null))
        {
            string[] words = source.Split('|');

            foreach (string word in words)
            {
                explainline[_explainline].str_Splited = words;
            }

            break;
        }
    }

    /// <summary>
    /// Stores an estimated width for each text segment and the background width of each key box. It
    /// reads txt and KeyExplain, so InitAll must have spawned them first.
    /// </summary>
    public void CheckLength()
    {
        for (int i = 0; i < explainline.Length; i++)
        {
            explainline[i].f_TxtLength = new float[explainline[i].txt.Length];
            for(int j = 0; j < explainline[i].txt.Length; j++)
            {
                // The width is estimated, not measured: character count times font size, then
                // scaled for the language. Example: 12 characters at font size 30 give 360, which
                // becomes 216 for English and 324 for other languages.
                explainline[i].f_TxtLength[j] = explainline[i].txt[j].text.Length * explainline[i].txt[j].fontSize;

                if(Singleton<OptionManager>.Instance.langType == LangType.Eng)
                {
                    explainline[i].f_TxtLength[j] = explainline[i].f_TxtLength[j] * 0.6f;
                }
                else
                {
                    explainline[i].f_TxtLength[j] = explainline[i].f_TxtLength[j] * 0.9f;
                }
            }

            explainline[i].f_KeyExplainLength = new float[explainline[i].KeyExplain.Length];
            for(int j = 0; j < explainline[i].KeyExplain.Length; j++)
            {
                // Key segments use this box width later. Their f_TxtLength, which was computed
                // from the raw tag text, is not used for sizing in SetExplain.
                explainline[i].f_KeyExplainLength[j] = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta.x;
            }
        }

    }

    /// <summary>
    /// For each line, turns key tags into key boxes and sizes each segment. It can clip the last
    /// segment to the width limit, then lays segments out left to right and places or hides the key
    /// boxes.
    /// </summary>
    public void SetExplain()
    {
        for(int i = 0; i < explainline.Length; i++)
        {
            explainline[i]._KeyType = new KEY[explainline[i].TxtCount];

            //키 설명 스트링 확인
            for (int j = 0; j < explainline[i]._KeyType.Length; j++)
            {
                // Tags are tested in this order and the first match wins. A matched segment gets
                // its key assigned, SetItems called, its text blanked, and its slot resized to the
                // key box background.
                if (explainline[i].str_Splited[j].Contains("<Key_Up>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.UP;

                    explainline[i].KeyExplain[j].SetItems();
                    // Blanking both txt and str_Splited keeps the tag text from showing over the
                    // key box.
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    // This size is overwritten in the visual pass below, which adds
                    // v_ExplainOffSetX for every segment marked as a key slot.
                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Down>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.DOWN;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Left>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.LEFT;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Right>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.RIGHT;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Attack>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.ATTACK;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Jump>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.JUMP;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Potion>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.POTION;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Skill>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.SKILL;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Dash>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.DASH;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Transform>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.TRANSFORM;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_WeaponL>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.WEAPON_L;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_WeaponR>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.WEAPON_R;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Weapon1>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.WEAPON_1;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Weapon2>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.WEAPON_2;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Weapon3>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.WEAPON_3;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Weapon4>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.WEAPON_4;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Weapon5>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.WEAPON_5;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Weapon6>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.WEAPON_6;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Weapon7>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.WEAPON_7;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Map>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.MAP;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
                else if (explainline[i].str_Splited[j].Contains("<Key_Cancel>"))
                {
                    explainline[i].KeyExplain[j].key = KEY.CANCEL;

                    explainline[i].KeyExplain[j].SetItems();
                    explainline[i].txt[j].text = string.Empty;
                    explainline[i].str_Splited[j] = string.Empty;

                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta;
                }
            }

            // Reset for each line so the width limit only sums segments in the current row.
            explainline[i].tmpTotalLength = 0.0f;
            //비주얼 셋팅
            for (int j = 0; j < explainline[i].txt.Length; j++)
            {
                //사이즈 지정
                if (explainline[i].b_ObjType[j])
                {
                    // Key slot: box background plus 50 in width, same height as the box.
                    explainline[i].txt[j].rectTransform.sizeDelta = explainline[i].KeyExplain[j].sprr_background.rectTransform.sizeDelta + v_ExplainOffSetX;
                }
                else
                {
                    // Text slot: the estimated width, and twice the font size as height.
                    explainline[i].txt[j].rectTransform.sizeDelta = new Vector2(explainline[i].f_TxtLength[j], explainline[i].txt[j].fontSize * 2.0f);
                }

                //길이 제한 판정
                if (explainline[i].b_UseTxtLengthLimit)
                {
                    // Only the last segment can be clipped; the widths of earlier segments are
                    // only added to the running total.
                    if(j == explainline[i].txt.Length - 1)
                    {
                        // Example: limit 800, earlier segments total 600, last segment 300 wide.
                        // 900 exceeds 800, so the last segment is cut to 200 wide and 1.5 times
                        // the font size tall.
                        if(explainline[i].tmpTotalLength + explainline[i].txt[j].rectTransform.sizeDelta.x > explainline[i].f_TxtLengthLimit)
                        {
                            explainline[i].txt[j].rectTransform.sizeDelta = new Vector2(explainline[i].f_TxtLengthLimit - explainline[i].tmpTotalLength, explainline[i].txt[j].fontSize * 1.5f);
                            // Font and colour are applied again with the same FontManager choices
                            // used at spawn time.
                            explainline[i].txt[j].font = Singleton<FontManager>.Instance.GetUIBoldFontSDF(Singleton<OptionManager>.Instance.langType);

                            if (b_FontColorBlack)
                            {
                                explainline[i].txt[j].color = Singleton<FontManager>.Instance.GetUIFontColor_Black();
                            }
                            else
                            {
                                explainline[i].txt[j].color = Singleton<FontManager>.Instance.GetUIFontColor_White();
                            }
                        }
                        else
                        {
                            // When the last segment fits, only its width is added and nothing is
                            // resized.
                            explainline[i].tmpTotalLength += explainline[i].txt[j].rectTransform.sizeDelta.x;
                        }
                    }
                    else
                    {
                        explainline[i].tmpTotalLength += explainline[i].txt[j].rectTransform.sizeDelta.x;
                    }
                    
                }

                //위치 지정
                if (j == 0)
                {
                    // The first segment's centre sits half its width right of StartPos, so its
                    // left edge lines up with StartPos.
                    explainline[i].txt[j].rectTransform.position = new Vector2(explainline[i].StartPos.transform.position.x + (explainline[i].txt[j].rectTransform.sizeDelta.x * 0.5f), explainline[i].StartPos.transform.position.y);
                }
                else
                {
                    // Each later centre is the previous centre plus half of both widths, so
                    // neighbouring edges touch. Example: widths 100 then 60 from x = 0 give
                    // centres 50 and 130, which cover 0 to 100 and 100 to 160.
                    explainline[i].txt[j].rectTransform.position = new Vector2(explainline[i].txt[j - 1].transform.position.x + ((explainline[i].txt[j - 1].rectTransform.sizeDelta.x + explainline[i].txt[j].rectTransform.sizeDelta.x) * 0.5f), explainline[i].StartPos.transform.position.y);
                }
            }

            //키 설명 포지션 지정
            for (int p = 0; p < explainline[i].b_ObjType.Length; p++)
            {
                // Key boxes take their segment's centre x, so they sit inside the slot reserved
                // above. SetItems runs again after the box has been moved.
                if (explainline[i].b_ObjType[p])
                {
                    explainline[i].KeyExplain[p].transform.position = new Vector2(explainline[i].txt[p].rectTransform.position.x, explainline[i].StartPos.transform.position.y);
                    explainline[i].KeyExplain[p].SetItems();
                }
                else
                {
                    // Text segments still own a spawned key box. Deactivating it keeps it out of
                    // view until DestroyAll removes it.
                    explainline[i].KeyExplain[p].gameObject.SetActive(false);
                }
            }
        }
    }

    private void OnDisable()
    {
        DestroyAll();
    }

    /// <summary>
    /// Destroys the spawned text and key objects of every line and sets their arrays to null. The
    /// next InitAll creates a new set.
    /// </summary>
    private void DestroyAll()
    {
        for(int i = 0; i < explainline.Length; i++)
        {
            for(int j = 0; j < explainline[i].txt.Length; j++)
            {
                // Unity defers Destroy to the end of the frame, so these objects stay in the scene
                // until then.
                Destroy(explainline[i].txt[j].gameObject);
            }
            explainline[i].txt = null;

            for (int j = 0; j < explainline[i].KeyExplain.Length; j++)
            {
                Destroy(explainline[i].KeyExplain[j].gameObject);
            }
            explainline[i].KeyExplain = null;
        }

    }
}

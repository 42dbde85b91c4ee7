/*
 * Loads an NPC's dialog choices from a JSON text file at Awake; each row gives a number, a target
 * NPC number and text in four languages. Marker tags in the Korean text are removed. A
 * progress-change tag listed in Dialog_EffectLibrary records the target NPC and its new progress
 * in two parallel lists, and a <CheckFugitive> tag makes the linked NPC_SoulGuide settle collected
 * souls and store the returned page.
 */
using System.Collections.Generic;
using UnityEngine;


public class NPC_SelectReader : MonoBehaviour
{
    public string str_FileName;
    [System.Serializable]
    public struct Select
    {
        public int num;
        public int npc_num;
        public string kor, eng, jpn, chn;
    }
    /// <summary>
    /// All three lists are rebuilt on each ReadSelect_Json call. n_ToChangeNPC and n_NextProgress
    /// stay aligned with each other, not with l_Select, because they only grow for rows that carry
    /// a tag.
    /// </summary>
    public List<Select> l_Select = null;
    public List<int> n_ToChangeNPC = null;
    public List<int> n_NextProgress = null;

    public NPC_SoulGuide soulguide;
    public int soulguide_NextProgress;

    private void Awake()
    {
        ReadSelect_Json();
    }

    public void ReadSelect_Json()
    {
        l_Select = new List<Select>();
        n_ToChangeNPC = new List<int>();
        n_NextProgress = new List<int>();

        Dialog_EffectLibrary tmpLib = Singleton<Dialog_EffectLibrary>.Instance;

        string loc = Singleton<StringManager>.Instance.GetNPCDialogPath(str_FileName);

        string str = JsonLoader.GetString(0, loc, false);
        // The raw text is walked line by line only to count rows and skip brace, bracket and blank
        // lines; field values come from JsonLoader by row index i and column.
        System.IO.StringReader stringReader = new System.IO.StringReader(str);

        string commentStr = stringReader.ReadLine();
        // The second line is consumed before the loop starts, so it never counts as a row.
        string length = stringReader.ReadLine();

        int i = 0;

        while (commentStr != null)
        {
            if (commentStr.Equals("{") || commentStr.Equals("}") || commentStr.Equals("[") || commentStr == null || commentStr.Equals(string.Empty))
            {
                commentStr = stringReader.ReadLine();
            }

            else
            {
                NPC_SelectReader.Select tmpSel;
                tmpSel = new Select();

                string tmpstr = null;

                // The first column of row i, passed through GetStringApendString, is compared with
                // "]" to find the end of the array.
                string tmpserch = Singleton<StringManager>.Instance.GetStringApendString(JsonLoader.GetString(i, loc, 0), str_FileName);

                if (!tmpserch.Equals("]"))
                {
                    tmpSel.num = System.Convert.ToInt32(JsonLoader.GetString(i, loc, 0));
                    tmpSel.npc_num = System.Convert.ToInt32(JsonLoader.GetString(i, loc, 1));
                    tmpSel.kor = JsonLoader.GetString(i, loc, 2);
                    tmpSel.eng = JsonLoader.GetString(i, loc, 3);
                    tmpSel.jpn = JsonLoader.GetString(i, loc, 4);
                    tmpSel.chn = JsonLoader.GetString(i, loc, 5);
                    tmpstr = JsonLoader.GetString(i, loc, 2);

                    if (tmpLib.lib_ChangeSelecterNPCProgress != null)
                    {
                        for (int j = 0; j < tmpLib.lib_ChangeSelecterNPCProgress.Length; j++)
                        {
                            if (tmpLib.lib_ChangeSelecterNPCProgress[j].str_ChangeSelecterNPCProgressName != null)
                            {
                                if (tmpLib.lib_ChangeSelecterNPCProgress[j].str_ChangeSelecterNPCProgressName != string.Empty)
                                {
                                    // Every library entry is tested, so one row can match several
                                    // tags and add one pair per match. Example: a row with npc_num
                                    // 7 matching a tag whose n_ChangeToProgress is 3 adds 7 and 3.
                                    if (tmpstr.Contains(tmpLib.lib_ChangeSelecterNPCProgress[j].str_ChangeSelecterNPCProgressName))
                                    {
                                        tmpstr = tmpstr.Replace(tmpLib.lib_ChangeSelecterNPCProgress[j].str_ChangeSelecterNPCProgressName, string.Empty);
                                        tmpSel.kor = tmpstr;
                                        n_ToChangeNPC.Add(tmpSel.npc_num);
                                        n_NextProgress.Add(tmpLib.lib_ChangeSelecterNPCProgress[j].n_ChangeToProgress);
                                    }
                                }
                            }
                        }
                    }

                    if (soulguide != null)
                    {
                        if (tmpstr.Contains("<CheckFugitive>"))
                        {
                            tmpstr = tmpstr.Replace("<CheckFugitive>", string.Empty);
                            tmpSel.kor = tmpstr;
                            // CheckCollectedSoul runs here, while loading, and not when the player
                            // picks this choice.
                            soulguide_NextProgress = soulguide.CheckCollectedSoul();
                        }
                    }

                    l_Select.Add(tmpSel);
                    commentStr = stringReader.ReadLine();
                    i++;
                }
            }
        }
    }
}

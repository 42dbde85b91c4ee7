/*
 * Fills l_Npc_Name at Start from the NPCName text resource, one entry per line holding a number
 * and four name columns separated by commas. ReadNPCName appends without clearing, so calling it
 * again adds every row a second time.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;
using System.IO;

public class Dialog_NameManager : Singleton<Dialog_NameManager>
{
    [System.Serializable]
    public struct NPCName
    {
        public int num;
        public string kor;
        public string eng;
        public string jpn;
        public string chn;
    }

    public List<NPCName> l_Npc_Name;

    private void Start()
    {
        ReadNPCName();
    }

    public void ReadNPCName()
    {
        TextAsset tAsset = Resources.Load("Dialog/NPCName", typeof(TextAsset)) as TextAsset;
        StringReader stReader = new StringReader(tAsset.text);

        string str = stReader.ReadLine();

        while (str != null)
        {
            string[] strHelper = str.Split(',');
            // Reading stops at the first line with fewer than five fields, and fields past the
            // fifth are ignored.
            if (strHelper.Length < 5)
            {
                stReader.Close();

                return;
            }

            NPCName ReadNPCName = new NPCName();
            // Convert.ToInt32 throws on a non-numeric first field, such as a header row.
            ReadNPCName.num = Convert.ToInt32(strHelper[0]);
            ReadNPCName.kor = strHelper[1];
            ReadNPCName.eng = strHelper[2];
            ReadNPCName.jpn = strHelper[3];
            ReadNPCName.chn = strHelper[4];

            l_Npc_Name.Add(ReadNPCName);

            str = stReader.ReadLine();
        }
    }
}

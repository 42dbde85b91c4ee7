/*
 * Loads NPC dialog records when the object wakes. The path comes from StringManager using
 * str_FileName, and the whole text is read through JsonLoader and walked line by line. For each
 * line that is not a bracket, brace or blank, the record at a running index is read field by field
 * into a DIALOG holding num, npc_num and four language strings, then appended to l_Dialog. The
 * list is never cleared, so each extra call to ReadDialog_Json appends its records again.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// TalkDialog에서 파일을 읽는 부분을 오버라이딩
public class NPC_TextReader : MonoBehaviour
{
    // inspector에서 Json파일명 넣고 여기서 dialog여는 변수
    public bool b_UseJson;

    public string str_FileName;
    public List<DIALOG> l_Dialog;

    #region Structure
    [System.Serializable]
    public struct DIALOG
    {
        public int num, npc_num;
        public string kor,eng,jpn,chn;        
    }
    #endregion

    // awake에서 자료구조 딱 만들어서 Json만듬
    private void Awake()
    {
        ReadDialog_Json();
    }

    public void ReadDialog_Json()
    {
        string read = Singleton<StringManager>.Instance.GetNPCDialogPath(str_FileName);
        string dialog = JsonLoader.GetString(0, read, false);

        StringReader r = new StringReader(dialog);
        string temp = r.ReadLine();
        string prevStr = r.ReadLine();
        int loopAmount = 0;

        while (temp != null)
        {
            // Structural and blank lines are skipped without advancing loopAmount, so the record
            // index counts only kept lines.
            if (temp.Equals("{") || temp.Equals("}") || temp.Equals("[") || temp == null || temp.Equals(string.Empty))
            {
                temp = r.ReadLine();
                continue;
            }

            DIALOG newNPCdialog = new DIALOG();
            
            // Records are fetched by loopAmount, the number already added, not by line position;
            // field 0, passed through GetStringApendString, is compared to the closing bracket.
            if (!Singleton<StringManager>.Instance.GetStringApendString(JsonLoader.GetString(loopAmount, read, 0), str_FileName).Equals("]"))
            {
                // Fields 0 to 5 map to num, npc_num, kor, eng, jpn and chn; Convert.ToInt32 throws
                // FormatException on non-numeric text.
                newNPCdialog.num = System.Convert.ToInt32(JsonLoader.GetString(loopAmount, read, 0));
                newNPCdialog.npc_num = System.Convert.ToInt32(JsonLoader.GetString(loopAmount, read, 1));
                newNPCdialog.kor = JsonLoader.GetString(loopAmount, read, 2);
                newNPCdialog.eng = JsonLoader.GetString(loopAmount, read, 3);
                newNPCdialog.jpn = JsonLoader.GetString(loopAmount, read, 4);
                newNPCdialog.chn = JsonLoader.GetString(loopAmount, read, 5);
                this.l_Dialog.Add(newNPCdialog);

                temp = r.ReadLine();
                loopAmount += 1;
            }
        }
    }
}

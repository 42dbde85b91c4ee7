/*
 * Builds NPC dialog pages and choice lists from rows read through JsonLoader. Each Set method
 * stores its latest result for the matching Get, so each Get must follow its Set. Both Set methods
 * scan every row. Column 0 holds the page or list number and column 1 the NPC number or result
 * page. The text sits in column 2 plus the language number.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class StringManager : Singleton<StringManager>
{
    const string str_NPCDialogFolder = "Dialog/";
    /// <summary>
    /// Language n reads column 2 + n, e.g. language 1 reads column 3.
    /// </summary>
    const int n_LangColumn = 2;

    NPC_Base.NPC_Page dialogPage;
    NPC_Base.Select select;

    public string GetNPCDialogPath(string _fileName)
    {
        return str_NPCDialogFolder + _fileName;
    }

    public string GetStringApendString(string _str, string _apend)
    {
        return _str + _apend;
    }

    // 대화 파일에서 num이 _page인 줄들이 그 페이지의 파라그라프
    public void SetDialogPage(string _path, int _page, int _lang)
    {
        List<string> paragraphs = new List<string>();
        dialogPage = new NPC_Base.NPC_Page();
        int count = GetRowCount(_path);
        for (int i = 0; i < count; i++)
        {
            // Convert.ToInt32 throws FormatException when column 0 is not numeric text.
            if (System.Convert.ToInt32(JsonLoader.GetString(i, _path, 0)) == _page)
            {
                // The NPC number comes only from the first matching row.
                if (paragraphs.Count == 0)
                {
                    dialogPage.npcNo = System.Convert.ToInt32(JsonLoader.GetString(i, _path, 1));
                }
                paragraphs.Add(JsonLoader.GetString(i, _path, n_LangColumn + _lang));
            }
        }
        // With no matching row, the paragraph array is empty and npcNo keeps its default.
        dialogPage.str_paragraph = paragraphs.ToArray();
    }

    // 선택지 파일에서 num이 _selList인 줄들이 선택지, 두번째 값이 선택 결과 페이지
    public void SetSelectPage(string _path, int _selList, int _lang)
    {
        List<string> selects = new List<string>();
        List<int> resultPages = new List<int>();
        int count = GetRowCount(_path);
        for (int i = 0; i < count; i++)
        {
            if (System.Convert.ToInt32(JsonLoader.GetString(i, _path, 0)) == _selList)
            {
                selects.Add(JsonLoader.GetString(i, _path, n_LangColumn + _lang));
                resultPages.Add(System.Convert.ToInt32(JsonLoader.GetString(i, _path, 1)));
            }
        }
        select = new NPC_Base.Select();
        // E.g. three rows with list number 4 give MaxSelect 3, with three texts and three result
        // pages in row order.
        select.MaxSelect = selects.Count;
        select.str_Select = selects.ToArray();
        select.ia_SelectResultPage = resultPages.ToArray();
    }

    public NPC_Base.NPC_Page GetDialogPage()
    {
        return dialogPage;
    }

    public NPC_Base.Select GetSelect()
    {
        return select;
    }

    // 한 줄에 한 항목씩
    int GetRowCount(string _path)
    {
        int count = 0;
        StringReader reader = new StringReader(JsonLoader.GetString(0, _path, false));
        string line = reader.ReadLine();
        while (line != null)
        {
            if (line.StartsWith("{"))
            {
                count++;
            }
            line = reader.ReadLine();
        }
        return count;
    }
}

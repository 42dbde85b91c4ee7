using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

// Text assets: src/Resources/<path>.json, read through Resources.Load(path). A file is a JSON array of entries,
// an entry's index being its place in the array, written one entry a line with '[' and ']' on lines of their own:
// [
// {"kor": "계속", "eng": "Continue", "jpn": "続ける", "chn": "继续"},
// {"kor": "옵션", "eng": "Options", "jpn": "オプション", "chn": "选项"}
// ]
// GetString(index, path): the entry's text in the current language (OptionManager.langType: kor/eng/jpn/chn).
// GetString(index, path, column): the entry's column-th value in file order, whatever its name (NPC dialog files:
// {"num": 0, "npc_num": 1, "kor": "..", "eng": "..", "jpn": "..", "chn": ".."}).
// GetString(index, path, false): the whole file's text (NPC_TextReader and NPC_SelectReader count its lines).
// A missing file or entry gives an empty string and one Debug.LogError.
public static class JsonLoader
{
    static readonly string[] str_LangColumn = { "kor", "eng", "jpn", "chn" };
    static Dictionary<string, JsonElement> loaded = new Dictionary<string, JsonElement>();
    static HashSet<string> reported = new HashSet<string>();

    public static string GetString(int _index, string _path)
    {
        return GetLangString(_index, _path, (int)Singleton<OptionManager>.Instance.langType);
    }

    public static string GetString(int _index, string _path, bool _parse)
    {
        if (_parse)
            return GetString(_index, _path);

        TextAsset asset = Resources.Load<TextAsset>(_path);
        if (asset == null)
        {
            Report("JsonLoader: no text asset " + _path);
            return string.Empty;
        }
        return asset.text;
    }

    public static string GetString(int _index, string _path, int _column)
    {
        JsonElement entry;
        if (!GetEntry(_index, _path, out entry))
            return string.Empty;

        int column = 0;
        foreach (JsonProperty property in entry.EnumerateObject())
        {
            if (column == _column)
                return ValueString(property.Value);
            column++;
        }
        Report("JsonLoader: no column " + _column + " in entry " + _index + " of " + _path);
        return string.Empty;
    }

    public static string[] GetStrings(int _count, string _path)
    {
        string[] strs = new string[_count];
        for (int i = 0; i < _count; i++)
            strs[i] = GetString(i, _path);
        return strs;
    }

    // The language list: entry 0 holds each language's own name, in that language's column.
    public static string LoadLangName(int _langType, string _path)
    {
        return GetLangString(0, _path, _langType);
    }

    static string GetLangString(int _index, string _path, int _langType)
    {
        JsonElement entry;
        if (!GetEntry(_index, _path, out entry))
            return string.Empty;

        JsonElement value;
        if (!entry.TryGetProperty(str_LangColumn[_langType], out value))
        {
            Report("JsonLoader: no " + str_LangColumn[_langType] + " text in entry " + _index + " of " + _path);
            return string.Empty;
        }
        return ValueString(value);
    }

    static bool GetEntry(int _index, string _path, out JsonElement _entry)
    {
        _entry = default(JsonElement);
        JsonElement entries;
        if (!loaded.TryGetValue(_path, out entries))
        {
            TextAsset asset = Resources.Load<TextAsset>(_path);
            if (asset == null)
            {
                Report("JsonLoader: no text asset " + _path);
                return false;
            }
            entries = JsonDocument.Parse(asset.text).RootElement;
            loaded[_path] = entries;
        }

        if (_index < 0 || _index >= entries.GetArrayLength())
        {
            Report("JsonLoader: no entry " + _index + " in " + _path);
            return false;
        }
        _entry = entries[_index];
        return true;
    }

    static string ValueString(JsonElement _value)
    {
        if (_value.ValueKind == JsonValueKind.String)
            return _value.GetString();
        return _value.GetRawText();
    }

    static void Report(string _message)
    {
        if (reported.Add(_message))
            Debug.LogError(_message);
    }
}

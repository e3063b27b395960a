// Stand-in for NGUI's Localization: the current language and the key -> text lookup. The strings
// come from the text asset "Localization" in Resources, read once when first needed: CSV whose
// first line is `KEY,<language>,<language>...` and then one line per key; a value may be quoted
// with "..." to hold commas, quotes ("") or line breaks, and a literal \n in a value becomes a line
// break. Get picks the column of the current language, falls back to the first language column
// when that value is empty, and returns the key itself when the key (or the file) is missing.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    private static bool mLoaded;
    private static string[] mLanguages = new string[0];
    private static readonly Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();
    private static string mLanguage;

    /// <summary>The language in use: as set, else the file's first language ("" without a file).</summary>
    public static string language
    {
        get
        {
            if (mLanguage != null) return mLanguage;
            Load();
            return mLanguages.Length > 0 ? mLanguages[0] : "";
        }
        set
        {
            mLanguage = value;
        }
    }

    public static string Get(string key)
    {
        if (key == null) return null;
        Load();
        string[] values;
        if (!mDictionary.TryGetValue(key, out values)) return key;
        int column = System.Array.IndexOf(mLanguages, language);
        if (column < 0) column = 0;
        string val = column < values.Length ? values[column] : null;
        if (string.IsNullOrEmpty(val)) val = values.Length > 0 ? values[0] : null;
        return val ?? "";
    }

    private static void Load()
    {
        if (mLoaded) return;
        mLoaded = true;
        TextAsset asset = Resources.Load("Localization") as TextAsset;
        if (asset == null) return;
        string text = asset.text;
        if (string.IsNullOrEmpty(text)) return;

        List<List<string>> rows = ReadCsv(text);
        if (rows.Count == 0) return;
        List<string> header = rows[0];
        mLanguages = header.GetRange(1, header.Count - 1).ToArray();
        for (int r = 1; r < rows.Count; ++r)
        {
            List<string> row = rows[r];
            if (row.Count == 0 || string.IsNullOrEmpty(row[0])) continue;
            string[] values = new string[mLanguages.Length];
            for (int c = 0; c < values.Length; ++c)
            {
                values[c] = c + 1 < row.Count ? row[c + 1].Replace("\\n", "\n") : "";
            }
            mDictionary[row[0]] = values;
        }
    }

    /// <summary>Splits CSV text into rows of fields (quotes as described above; blank lines skipped).</summary>
    private static List<List<string>> ReadCsv(string text)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        bool rowHasData = false;
        int i = 0;
        if (text.Length > 0 && text[0] == '\uFEFF') i = 1;
        for (; i < text.Length; ++i)
        {
            char c = text[i];
            if (quoted)
            {
                if (c == '"')
                {
                    if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        ++i;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else
                {
                    field.Append(c);
                }
                continue;
            }
            switch (c)
            {
                case '"':
                    quoted = true;
                    rowHasData = true;
                    break;
                case ',':
                    row.Add(field.ToString());
                    field.Length = 0;
                    rowHasData = true;
                    break;
                case '\r':
                    break;
                case '\n':
                    if (rowHasData || field.Length > 0)
                    {
                        row.Add(field.ToString());
                        rows.Add(row);
                    }
                    row = new List<string>();
                    field.Length = 0;
                    rowHasData = false;
                    break;
                default:
                    field.Append(c);
                    rowHasData = true;
                    break;
            }
        }
        if (rowHasData || field.Length > 0)
        {
            row.Add(field.ToString());
            rows.Add(row);
        }
        return rows;
    }
}

using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Reads a CSV text asset from Resources. The header row gives the keys and each following non-empty
/// row becomes one dictionary. A field in double quotes may hold commas and "" for a quote. A value
/// that reads as an int is stored as an int, else as a float a float, else as the string.
/// </summary>
public class CSVReader
{
    public static List<Dictionary<string, object>> Read(string file)
    {
        List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
        List<List<string>> rows = SplitRows(Resources.Load<TextAsset>(file).text);
        List<string> header = rows[0];
        for (int i = 1; i < rows.Count; i++)
        {
            if (rows[i].Count == 1 && rows[i][0] == string.Empty)
                continue;
            Dictionary<string, object> entry = new Dictionary<string, object>();
            for (int j = 0; j < header.Count; j++)
            {
                string value = j < rows[i].Count ? rows[i][j] : string.Empty;
                int n;
                float f;
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                    entry[header[j]] = n;
                else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                    entry[header[j]] = f;
                else
                    entry[header[j]] = value;
            }
            list.Add(entry);
        }
        return list;
    }

    static List<List<string>> SplitRows(string text)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"')
                    field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"')
                    field.Append(text[++i]);
                else
                    quoted = false;
            }
            else if (c == '"')
                quoted = true;
            else if (c == ',' || c == '\n')
            {
                row.Add(field.ToString());
                field.Clear();
                if (c == '\n')
                {
                    rows.Add(row);
                    row = new List<string>();
                }
            }
            else if (c != '\r')
                field.Append(c);
        }
        row.Add(field.ToString());
        rows.Add(row);
        return rows;
    }
}

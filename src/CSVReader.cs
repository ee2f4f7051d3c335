using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class CSVReader
{
    /// <summary>
    /// Reads a CSV TextAsset from Resources: the first row names the columns, and every other
    /// non-empty row becomes one dictionary from column name to value. Quoted values may hold
    /// commas, and a doubled quote inside them stands for one quote.
    /// </summary>
    public static List<Dictionary<string, object>> Read(string resourceName)
    {
        var rows = new List<Dictionary<string, object>>();
        string[] lines = Resources.Load<TextAsset>(resourceName).text.Split('\n');
        List<string> header = SplitLine(lines[0].TrimEnd('\r'));
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            if (line == string.Empty)
            {
                continue;
            }
            List<string> values = SplitLine(line);
            var row = new Dictionary<string, object>();
            for (int j = 0; j < header.Count; j++)
            {
                row[header[j]] = j < values.Count ? values[j] : string.Empty;
            }
            rows.Add(row);
        }
        return rows;
    }

    static List<string> SplitLine(string line)
    {
        var values = new List<string>();
        var value = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (c == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
            {
                value.Append('"');
                i++;
            }
            else if (c == '"')
            {
                quoted = !quoted;
            }
            else if (c == ',' && !quoted)
            {
                values.Add(value.ToString());
                value.Clear();
            }
            else
            {
                value.Append(c);
            }
        }
        values.Add(value.ToString());
        return values;
    }
}

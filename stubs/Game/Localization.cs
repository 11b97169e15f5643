// Stand-in for the game's localization: the selected language's words by key, and translation of "$key" tokens in text.
using System;
using System.Collections.Generic;
using System.Text;

public class Localization
{
    private static Localization m_instance;

    private readonly Dictionary<string, string> m_translations = new Dictionary<string, string>();

    private string m_language = "English";

    /// <summary>The built-in word table, in the form LoadCSV reads; empty unless a host sets it.</summary>
    public string m_languageTable = "";

    /// <summary>The one localization, set up in English the first time it is asked for.</summary>
    public static Localization instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new Localization();
                m_instance.SetupLanguage("English");
            }

            return m_instance;
        }
    }

    /// <summary>Switches to a language: the words of the previous one are dropped and the
    /// built-in table is read for the new one.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool SetupLanguage(string language)
    {
        m_language = string.IsNullOrEmpty(language) ? "English" : language;
        m_translations.Clear();
        LoadCSV(m_languageTable, m_language);
        return true;
    }

    /// <summary>Reads the words of one language from a comma-separated table whose header row
    /// names the languages after the key column ("key,English,German"); a language missing from
    /// the header falls back to the first one.</summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool LoadCSV(string csvText, string language)
    {
        if (string.IsNullOrEmpty(csvText))
        {
            return false;
        }

        string[] lines = csvText.Replace("\r\n", "\n").Split('\n');
        List<string> header = SplitCsvLine(lines[0]);
        if (header.Count < 2)
        {
            return false;
        }

        int column = header.FindIndex(1, h => string.Equals(h.Trim(), language, StringComparison.OrdinalIgnoreCase));
        if (column < 1)
        {
            column = 1;
        }

        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
            {
                continue;
            }

            List<string> cells = SplitCsvLine(lines[i]);
            if (cells.Count > column && cells[0].Length > 0 && cells[column].Length > 0)
            {
                AddWord(cells[0], cells[column]);
            }
        }

        return true;
    }

    private static List<string> SplitCsvLine(string line)
    {
        List<string> cells = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    cell.Append('"');
                    i++;
                }
                else if (c == '"')
                {
                    quoted = false;
                }
                else
                {
                    cell.Append(c);
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == ',')
            {
                cells.Add(cell.ToString());
                cell.Clear();
            }
            else
            {
                cell.Append(c);
            }
        }

        cells.Add(cell.ToString());
        return cells;
    }

    /// <summary>Forgets the localization, as a restarted game would.</summary>
    public static void Reset()
    {
        m_instance = null;
    }

    public string GetSelectedLanguage()
    {
        return m_language;
    }

    /// <summary>Stores the text for a key (written "$key" in localizable text).</summary>
    public void AddWord(string key, string text)
    {
        m_translations[key] = text;
    }

    /// <summary>Replaces each "$key" token (letters, digits, underscore) whose key is known by its
    /// text; unknown tokens stay as they are.</summary>
    public string Localize(string text)
    {
        if (string.IsNullOrEmpty(text) || text.IndexOf('$') < 0)
        {
            return text;
        }

        StringBuilder result = new StringBuilder(text.Length);
        int i = 0;
        while (i < text.Length)
        {
            if (text[i] != '$')
            {
                result.Append(text[i]);
                i++;
                continue;
            }

            int end = i + 1;
            while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
            {
                end++;
            }

            string key = text.Substring(i + 1, end - i - 1);
            if (key.Length > 0 && m_translations.TryGetValue(key, out string word))
            {
                result.Append(word);
            }
            else
            {
                result.Append(text, i, end - i);
            }

            i = end;
        }

        return result.ToString();
    }
}

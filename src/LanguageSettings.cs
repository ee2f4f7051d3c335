/*
 * Loads localized text from the "strings" CSV resource into a table keyed by language and then by
 * string code, and serves lookups from it. Lookups initialize the table on first use and fall back
 * to the requested code or a default while recording missing codes. The language is restored from
 * PlayerPrefs or the system language, and changing it notifies subscribers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LanguageSettings
{
    public static string CurrentLanguage = "en";
    static bool _initialized = false;

    /// <summary>
    /// Outer key is a CSV column header (a language), inner key is that row's "lang" cell (the
    /// string code).
    /// </summary>
    static Dictionary<string, Dictionary<string, string>> _strings;

    public static Action OnLanguageUpdated;

    public static GameLocalizationSettings GameLocalizationSettings;

    /// <summary>
    /// Every CSV column except "lang" becomes a language. With headers "lang,en,de" and the row
    /// "title,Hello,Hallo", this gives _strings["en"]["title"] = "Hello"; a repeated code
    /// overwrites the earlier row.
    /// </summary>
    public static void Init()
    {
        if (_initialized)
        {
            return;
        }
        _unknown_strings = new List<string>();
        GameLocalizationSettings = Resources.Load<GameLocalizationSettings>("GameLocalization");
        CurrentLanguage = PlayerPrefs.GetString("Language", GameLocalizationSettings.GetSystemLanguage());
        var data = CSVReader.Read("strings");
        _strings = new Dictionary<string, Dictionary<string, string>>();
        foreach (string key in data[0].Keys)
        {
            if (key != "lang")
            {
                _strings[key] = new Dictionary<string, string>();
                
            }
        }
        for (var i = 0; i < data.Count; i++)
        {
            foreach (string key in data[0].Keys)
            {
                if (key != "lang")
                {
                    _strings[key][data[i]["lang"].ToString()] = data[i][key].ToString();
                }
            }
        }


        _initialized = true;
    }

    /// <summary>
    /// Newlines in the code become '|' to match keys as they are stored in the CSV, and '|' in the
    /// found text turns back into a newline. A missing language or code throws a lookup exception,
    /// which is caught; the code is recorded once and def is returned, or the code itself when def
    /// is empty.
    /// </summary>
    public static string GetString(string code, string def="")
    {
        if (!_initialized)
        {
            Init();
        }

        if(code==null)
        {
            return string.Empty;
        }
        code = code.Replace("\n", "|");
        try
        {
            return _strings[CurrentLanguage][code].Replace("|", "\n");
        } catch
        {
            if (!_unknown_strings.Contains(code))
            {
                _unknown_strings.Add(code);
            }
            Debug.LogFormat("Language string for {0} not found", code);
            return def==string.Empty?code:def;
        }
    }

    static List<string> _unknown_strings;
    /// <summary>
    /// Does nothing before Init has created the list; otherwise it logs each missing code on its
    /// own line.
    /// </summary>
    public static void DumpUnknownStrings()
    {
        if (_unknown_strings == null)
        {
            return;
        }
        if (_unknown_strings.Count > 0)
        {
            string r = string.Empty;
            foreach(string s in _unknown_strings)
            {
                r += s + "\n";
            }
            Debug.Log("Unknown Strings:\n" + r);
        }
    }

    /// <summary>
    /// Stores the language under the same PlayerPrefs key that Init reads, then notifies
    /// subscribers; the code is not checked against the loaded languages.
    /// </summary>
    public static void UpdateLanguage(string new_language)
    {
        CurrentLanguage = new_language;
        PlayerPrefs.SetString("Language", CurrentLanguage);
        OnLanguageUpdated?.Invoke();
    }
}

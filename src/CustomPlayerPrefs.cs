/*
 * Typed settings over Unity's PlayerPrefs, with string keys that callers build. Bools are stored
 * as ints: 1 or 0 is written, and any nonzero value reads back as true. DateTimes are stored as
 * invariant-culture tick strings, so they parse back the same whatever the device culture. Only
 * SetInt and SetBool take a save flag; the other setters wait for a later Save.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Typed values with defaults over PlayerPrefs. Writes are kept by PlayerPrefs until Save; a true
/// save argument saves at once.
/// </summary>
public static class CustomPlayerPrefs
{
    public static bool GetBool(string key, bool defaultValue = false)
    {
        // A missing key returns the default mapped to 1 or 0, so the bool default comes back
        // unchanged.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
    }

    public static void SetBool(string key, bool value, bool save = false)
    {
        SetInt(key, value ? 1 : 0, save);
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value, bool save = false)
    {
        PlayerPrefs.SetInt(key, value);
        if (save)
        {
            Save();
        }
    }

    public static float GetFloat(string key, float defaultValue = 0f)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    /// <summary>
    /// Stored as ticks, so every value, MinValue and MaxValue included, reads back exactly.
    /// </summary>
    public static DateTime GetDateTime(string key, DateTime defaultValue)
    {
        if (!HasKey(key))
        {
            return defaultValue;
        }
        // long.Parse throws if the key holds text that is not a tick count, such as a value
        // written under the same key by SetString.
        return new DateTime(long.Parse(GetString(key), CultureInfo.InvariantCulture));
    }

    public static void SetDateTime(string key, DateTime value)
    {
        SetString(key, value.Ticks.ToString(CultureInfo.InvariantCulture));
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }
}

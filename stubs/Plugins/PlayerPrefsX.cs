// Stand-in for the PlayerPrefsX plugin: booleans and string arrays kept through PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
    const char Separator = '\u001f';

    public static bool GetBool(string key, bool defaultValue) => PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) == 1 : defaultValue;

    public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);

    public static string[] GetStringArray(string key) => PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key).Split(Separator) : new string[0];

    public static void SetStringArray(string key, string[] values) => PlayerPrefs.SetString(key, string.Join(Separator, values));
}

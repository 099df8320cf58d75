// Replacement for PlayerPrefsX, a community script that adds arrays and bools to PlayerPrefs,
// written from its callers. Values are kept as text through PlayerPrefs, so DeleteAll clears them;
// a key never saved gives an empty array.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    public static int[] GetIntArray(string key) => Get(key, text => int.Parse(text, CultureInfo.InvariantCulture));
    public static float[] GetFloatArray(string key) => Get(key, text => float.Parse(text, CultureInfo.InvariantCulture));
    public static bool[] GetBoolArray(string key) => Get(key, text => text == "1");

    public static void SetIntArray(string key, int[] intArray) => Set(key, intArray.Select(i => i.ToString(CultureInfo.InvariantCulture)));
    public static void SetFloatArray(string key, float[] floatArray) => Set(key, floatArray.Select(f => f.ToString("R", CultureInfo.InvariantCulture)));
    public static void SetBoolArray(string key, bool[] boolArray) => Set(key, boolArray.Select(b => b ? "1" : "0"));

    private static T[] Get<T>(string key, Func<string, T> parse)
    {
        string text = PlayerPrefs.GetString(key);
        return text.Length == 0 ? new T[0] : text.Split(',').Select(parse).ToArray();
    }

    private static void Set(string key, IEnumerable<string> values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }
}

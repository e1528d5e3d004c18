using UnityEngine;

/// <summary>
/// PlayerPrefs helpers for saved progress and settings.
/// </summary>
public static class PlayerPrefsX
{
    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }
}

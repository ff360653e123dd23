using UnityEngine;

/// <summary>
/// Sound settings saved in PlayerPrefs as "music" and "sound"; 1 is on, and both are on by default.
/// </summary>
public class Constants
{
    public static bool isMusicOn()
    {
        return PlayerPrefs.GetInt("music", 1) == 1;
    }

    public static bool isSoundOn()
    {
        return PlayerPrefs.GetInt("sound", 1) == 1;
    }
}

/*
 * Singleton that, on first use, loads the effect and background sound switches from PlayerPrefs
 * into Exchange, and wraps further preference keys as properties.
 */
using UnityEngine;

public class UserData
{
    private static UserData ud = new UserData();
    private UserData()
    {
        // -1 marks a missing key: it is stored as 1 (on) and used; any stored value other than 1
        // means off.
        int x = PlayerPrefs.GetInt("omaEffect", -1);
        if (x == -1)
        {
            PlayerPrefs.SetInt("omaEffect", 1);
            Exchange.effectSound = 1;
        }
        else if (x == 1)
        {
            Exchange.effectSound = 1;
        }
        else {
            Exchange.effectSound = 0;
        }
        x = PlayerPrefs.GetInt("omaBG", -1);
        if (x == -1)
        {
            PlayerPrefs.SetInt("omaBG", 1);
            Exchange.bgSound = 1;
        }
        else if (x == 1)
        {
            Exchange.bgSound = 1;
        }
        else
        {
            Exchange.bgSound = 0;
        }
    }

    public static UserData getInstance()
    {
        return ud;
    }

    /// <summary>
    /// 声音，1为开，0为关
    /// </summary>
    public int EffectSound
    {
        // These use keys separate from the ones read in the constructor, and read as 0 when unset.
        set { PlayerPrefs.SetInt("effectSound", value); }
        get
        {
            return PlayerPrefs.GetInt("effectSound", 0);
        }
    }

    /// <summary>
    /// 音乐。
    /// </summary>
    public int MusicSound
    {
        set { PlayerPrefs.SetInt("musicSound", value); }
        get
        {
            return PlayerPrefs.GetInt("musicSound", 0);
        }
    }

    /// <summary>
    /// 每关通关所获得的星星情况。
    /// </summary>
    public string LevelStarArray
    {
        // Null is stored as an empty string, while an unset key reads back as "0".
        set { PlayerPrefs.SetString("ss", value ?? string.Empty); }
        get { return PlayerPrefs.GetString("ss", "0"); }
    }
}

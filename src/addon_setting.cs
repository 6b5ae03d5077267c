using System;
using UnityEngine;

/// <summary>
/// Device options of the settings window, each kept in PlayerPrefs (per device, not in the save), as
/// addon_igaworks.push_enabled and addon_eu_gdpr.accepted are.
/// </summary>
public class addon_setting : MonoBehaviour
{
    public enum PopupType
    {
        off,
        all,
        half,
    }

    const string PRF = "addon_setting_";
    const string LANGUAGE_PRF = PRF + "language";

    private int native_width, native_height;

    void Awake()
    {
        native_width = Screen.width;
        native_height = Screen.height;
    }

    void Start()
    {
        Apply_fps();
        Apply_resolution();
        Apply_water();
        Apply_font();
    }

    #region Language
    /// <summary>
    /// Read by stringFormat for every text. Until the player picks one, the device language (en for a
    /// language the game does not offer).
    /// </summary>
    public static stringFormat.lang_type language
    {
        get
        {
            if (PlayerPrefs.HasKey(LANGUAGE_PRF))
            {
                return (stringFormat.lang_type)PlayerPrefs.GetInt(LANGUAGE_PRF);
            }
            return system_language;
        }
    }

    /// <summary>Language code used as a key in server JSON ("en", "kr", ...).</summary>
    public static string lang_type_string
    {
        get
        {
            return language.ToString();
        }
    }

    static stringFormat.lang_type system_language
    {
        get
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    return stringFormat.lang_type.kr;
                case SystemLanguage.Japanese:
                    return stringFormat.lang_type.jp;
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                    return stringFormat.lang_type.ch;
                case SystemLanguage.ChineseTraditional:
                    return stringFormat.lang_type.tw;
                default:
                    return stringFormat.lang_type.en;
            }
        }
    }

    /// <summary>Index into stringFormat.lang_type; the caller refreshes the UI afterwards.</summary>
    public void Set_Language(int lang)
    {
        PlayerPrefs.SetInt(LANGUAGE_PRF, lang);
        PlayerPrefs.Save();
        Apply_font();
    }

    void Apply_font()
    {
        // The font goes into the text style asset; without one there is nothing to set.
        addon_fontchanger changer = addon.ins.font_changer;
        if (changer != null && changer.defaultStyle != null)
        {
            changer.font = language;
        }
    }
    #endregion

    #region Display
    /// <summary>Target frame rate; the window shows it in bands (up to 15, up to 30, above).</summary>
    public int fps
    {
        get { return Get_int("fps", 60); }
        set
        {
            Set_int("fps", value);
            Apply_fps();
        }
    }

    /// <summary>0 full, 1 three quarters, 2 half of the device resolution.</summary>
    public int resolution
    {
        get { return Get_int("resolution", 0); }
        set
        {
            Set_int("resolution", value);
            Apply_resolution();
        }
    }

    public anim_water.Quality water
    {
        get { return (anim_water.Quality)Get_int("water", (int)anim_water.Quality.high); }
        set
        {
            Set_int("water", (int)value);
            Apply_water();
        }
    }

    void Apply_fps()
    {
        Application.targetFrameRate = fps;
    }

    void Apply_resolution()
    {
        if (native_width <= 0 || native_height <= 0)
        {
            return;
        }
        float scale = 1f - resolution * 0.25f;
        Screen.SetResolution((int)(native_width * scale), (int)(native_height * scale), true);
    }

    void Apply_water()
    {
        // The water sits in the scene with no hub that holds it.
        anim_water water_anim = FindObjectOfType<anim_water>();
        if (water_anim != null)
        {
            water_anim.Set_Quality(water);
        }
    }
    #endregion

    #region Options
    /// <summary>0 off, 1 tips on the current state, 2 random tips.</summary>
    public int tip
    {
        get { return Get_int("tip", 1); }
        set { Set_int("tip", value); }
    }

    public PopupType popup
    {
        get { return (PopupType)Get_int("popup", (int)PopupType.all); }
        set { Set_int("popup", (int)value); }
    }

    public bool item_effect
    {
        get { return Get_bool("item_effect", true); }
        set { Set_bool("item_effect", value); }
    }

    public bool skill_effect
    {
        get { return Get_bool("skill_effect", true); }
        set { Set_bool("skill_effect", value); }
    }

    public bool vibrate
    {
        get { return Get_bool("vibrate", true); }
        set { Set_bool("vibrate", value); }
    }

    public bool mute
    {
        get { return Get_bool("mute", false); }
        set { Set_bool("mute", value); }
    }

    public bool fast_upgrade
    {
        get { return Get_bool("fast_upgrade", false); }
        set { Set_bool("fast_upgrade", value); }
    }

    public bool damage
    {
        get { return Get_bool("damage", true); }
        set { Set_bool("damage", value); }
    }

    public bool sound_sonar
    {
        get { return Get_bool("sound_sonar", true); }
        set { Set_bool("sound_sonar", value); }
    }

    /// <summary>Uploads the save to the cloud after each legend catch.</summary>
    public bool autosave
    {
        get { return Get_bool("autosave", false); }
        set { Set_bool("autosave", value); }
    }

    /// <summary>0..1 per sound group; sound applies it (and mute) to its channels.</summary>
    public float Get_volume(sound.group_type group)
    {
        return PlayerPrefs.GetFloat(PRF + "volume_" + group, 1f);
    }

    public void Set_volume(sound.group_type group, float volume)
    {
        PlayerPrefs.SetFloat(PRF + "volume_" + group, Mathf.Clamp01(volume));
        PlayerPrefs.Save();
    }

    public void Vibrate_Play()
    {
        if (vibrate)
        {
            Handheld.Vibrate();
        }
    }

    /// <summary>A device id for analytics, made once and kept.</summary>
    public string GUID_ID
    {
        get
        {
            string id = PlayerPrefs.GetString(PRF + "guid");
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString();
                PlayerPrefs.SetString(PRF + "guid", id);
                PlayerPrefs.Save();
            }
            return id;
        }
    }
    #endregion

    #region PlayerPrefs
    static int Get_int(string key, int default_value)
    {
        return PlayerPrefs.HasKey(PRF + key) ? PlayerPrefs.GetInt(PRF + key) : default_value;
    }

    static void Set_int(string key, int value)
    {
        PlayerPrefs.SetInt(PRF + key, value);
        PlayerPrefs.Save();
    }

    static bool Get_bool(string key, bool default_value)
    {
        return Get_int(key, default_value ? 1 : 0) == 1;
    }

    static void Set_bool(string key, bool value)
    {
        Set_int(key, value ? 1 : 0);
    }
    #endregion
}

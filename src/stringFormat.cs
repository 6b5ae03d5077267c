using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON_Ex;

/// <summary>
/// Localised text by code (tables in Resources/lang/&lt;lang&gt;) and the number and time formats
/// the UI shows.
/// </summary>
public static class stringFormat
{
    public enum lang_type
    {
        en,
        kr,
        jp,
        ch,
        tw,
    }

    static Dictionary<lang_type, JSONNode> tables = new Dictionary<lang_type, JSONNode>();

    /// <summary>
    /// The table of the language addon_setting has chosen.
    /// </summary>
    public static JSONNode lang_json
    {
        get { return Get_table(addon_setting.language); }
    }
    static JSONNode Get_table(lang_type lang)
    {
        JSONNode table;
        if (!tables.TryGetValue(lang, out table))
        {
            // A language without a file uses the English table.
            var file = Resources.Load<TextAsset>("lang/" + lang.ToString());
            table = file != null ? JSONNode.Parse(file.text) : Get_table(lang_type.en);
            tables[lang] = table;
        }
        return table;
    }

    /// <summary>
    /// A code the table lacks shows as the code itself; args fill {0}, {1}... of the text.
    /// </summary>
    public static string get_language(this string code, params object[] args)
    {
        if (string.IsNullOrEmpty(code))
            return code;
        var node = lang_json[code];
        string text = node != null ? node.Value : code;
        if (args == null || args.Length == 0)
            return text;
        return string.Format(text, args);
    }

    /// <summary>
    /// Inline icon markup for rich text, e.g. "locked" gives &lt;quad class="locked"&gt;.
    /// </summary>
    public static string get_quad(string code)
    {
        return string.Format("<quad class=\"{0}\">", code);
    }

    static readonly string[] units = { "", "K", "M", "B", "T" };

    /// <summary>
    /// Below 1000 the whole number (999); above it up to two decimals with a unit: 1234 gives
    /// 1.23K, 5600000 gives 5.6M, and past T the units run aa, ab... (1e15 gives 1aa).
    /// </summary>
    public static string bigNum_toString(this double num)
    {
        if (double.IsNaN(num) || double.IsInfinity(num))
            return num.ToString();
        if (Math.Abs(num) < 1000)
            return Math.Floor(num).ToString("0");

        int unit = 0;
        double value = num;
        while (Math.Abs(value) >= 1000)
        {
            value /= 1000;
            unit++;
        }
        // Cut, not rounded, so 999.999K never shows as 1000K.
        value = Math.Floor(value * 100) / 100;
        string suffix;
        if (unit < units.Length)
            suffix = units[unit];
        else
        {
            int n = unit - units.Length;
            suffix = string.Format("{0}{1}", (char)('a' + n / 26 % 26), (char)('a' + n % 26));
        }
        return value.ToString("0.##") + suffix;
    }
    public static string bigNum_toString(this int num)
    {
        return bigNum_toString((double)num);
    }

    /// <summary>
    /// 3725 s gives 01:02:05; without hours the minutes run on: 62:05.
    /// </summary>
    public static string sec_toTime(double sec, bool withHour = true)
    {
        long total = (long)Math.Ceiling(Math.Max(0, sec));
        if (withHour)
            return string.Format("{0:00}:{1:00}:{2:00}", total / 3600, total / 60 % 60, total % 60);
        return string.Format("{0:00}:{1:00}", total / 60, total % 60);
    }

    /// <summary>
    /// The largest two units: 90000 s gives 1d 1h, 3720 s 1h 2m, 120 s 2m, 45 s 45s.
    /// </summary>
    public static string sec_toTime_short(double sec)
    {
        long total = (long)Math.Ceiling(Math.Max(0, sec));
        long d = total / 86400, h = total / 3600 % 24, m = total / 60 % 60, s = total % 60;
        if (d > 0) return string.Format("{0}d {1}h", d, h);
        if (h > 0) return string.Format("{0}h {1}m", h, m);
        if (m > 0) return string.Format("{0}m", m);
        return string.Format("{0}s", s);
    }

    /// <summary>
    /// "Rank N" with the word at 70% of the label's font size.
    /// </summary>
    public static string need_rank(int rank, int fontSize)
    {
        return string.Format("<size={0}><green>{1}</green></size> {2}", (int)(fontSize * 0.7f), get_language("rank"), rank);
    }

    /// <summary>
    /// "now / max"; with warnFull the count turns red once it reaches max.
    /// </summary>
    public static string compare_now_max(int now, int max, bool warnFull)
    {
        if (warnFull && now >= max)
            return string.Format("<red>{0}</red> / {1}", now, max);
        return string.Format("{0} / {1}", now, max);
    }
}

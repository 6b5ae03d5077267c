/*
 * Tracks per-player timed rewards and limits against the clock and day counter in addon.ins.www:
 * daily and vip daily rewards, hottime mail rewards, a diamond-priced skin store refreshed on a
 * timer, a timed buff, and ad-watch quotas. Awake subscribes Load, Save and Refresh_UI to the
 * Refresher events. Load reads state from player.ins.json["www"], and Save writes it back with
 * DateTime values stored as OLE Automation doubles. Most actions first require the clock to be
 * connected and not in the hard update state. Claiming a daily or vip reward also extends the buff
 * through Add_Buff.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class player_www : MonoBehaviour
{
    /// <summary>
    /// Seconds added to the buff on each claim; Add_Buff uses AddSeconds, so 3600 is one hour.
    /// </summary>
    public const double DAILY_BUFF = 3600;
    public const double DAILY_VIP_BUFF = 3600;
    /// <summary>
    /// Hours after a hottime slot during which reward_hottime still grants it.
    /// </summary>
    public const double HOTTIME_OFFSET = 4;
    /// <summary>
    /// Hours between free store refreshes, read by store_time_next; refreshing sooner costs
    /// STORE_DIAMOND_REFILL diamonds.
    /// </summary>
    public const int STORE_TIME= 12;
    /// <summary>
    /// Number of skins picked into skin_store per refresh, and the count Get_store_skin_target
    /// tries to reach.
    /// </summary>
    public const int STORE_MAX = 4;
    public const int STORE_DIAMOND_REFILL = 50;

    /// <summary>
    /// Daily count limits and cooldowns in seconds for each ad type, checked in Can_Get_Ads.
    /// </summary>
    public const int ADS_BUFF_NUM_MAX = 10;
    public const int ADS_BUFF_COOLTIME = 1200;
    public const int ADS_POTION_NUM_MAX = 40;
    public const int ADS_POTION_COOLTIME = 300;

    [HideInInspector]
    public ObscuredInt last_gift_received;
    [HideInInspector]
    public ObscuredInt daily_date;
    [HideInInspector]
    public ObscuredInt daily_date_num;
    [HideInInspector]
    public ObscuredInt daily_vip_date;
    [HideInInspector]
    public ObscuredInt ads_potion_num, ads_buff_num, ads_date;
    public List<CurNumPair> daily_reward;
    public List<CurNumPair> daily_vip_reward;

    public DateTime time_hottime { get; private set; }
    /// <summary>
    /// Only the hour, minute and second of these entries are used; reward_hottime places them on
    /// the current and previous day of the clock.
    /// </summary>
    private DateTime[] time_hottime_reward = new DateTime[]
    {
		new DateTime(1,1,1,4,0,0),
        new DateTime(1,1,1,10,30,0),
        new DateTime(1,1,1,21,0,0),
    };
    public DateTime time_store { get; private set; }
    public DateTime time_buff { get; private set; }
    public DateTime ads_buff_time { get; set; }
    public DateTime ads_potion_time { get; set; }
    public List<data_skin_element> skin_store { get; private set; }

    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
        Refresher.UI.AddListener(Refresh_UI);
        
        last_gift_received = -1;
    }
    
    /// <summary>
    /// Each field is reset to its default before its key is read, so a missing key leaves 0, -1 or
    /// DateTime.MinValue rather than a value from an earlier load.
    /// </summary>
    private void Load()
    {
        daily_date = 0;
        daily_vip_date = 0;
        daily_date_num = 0;
        if (player.ins.json["www"]["daily"]["date"] != null)
        {
            daily_date = player.ins.json["www"]["daily"]["date"].AsInt;
        }
        if(player.ins.json["www"]["daily"]["date_num"] != null)
        {
            daily_date_num = player.ins.json["www"]["daily"]["date_num"].AsInt;
        }
        if (player.ins.json["www"]["daily"]["vip_date"] != null)
        {
            daily_vip_date = player.ins.json["www"]["daily"]["vip_date"].AsInt;
        }
        ads_date = 0;
        if (player.ins.json["www"]["ads"]["date"] != null)
        {
            ads_date = player.ins.json["www"]["ads"]["date"].AsInt;
        }
        ads_potion_num = 0;
        if (player.ins.json["www"]["ads"]["potion_num"] != null)
        {
            ads_potion_num = player.ins.json["www"]["ads"]["potion_num"].AsInt;
        }
        ads_buff_num = 0;
        if (player.ins.json["www"]["ads"]["buff_num"]!= null)
        {
            ads_buff_num = player.ins.json["www"]["ads"]["buff_num"].AsInt;
        }
        ads_buff_time = DateTime.MinValue;
        if (player.ins.json["www"]["ads"]["buff_time"] != null)
        {
            ads_buff_time = DateTime.FromOADate(player.ins.json["www"]["ads"]["buff_time"].AsDouble);
        }
        ads_potion_time = DateTime.MinValue;
        if (player.ins.json["www"]["ads"]["potion_time"] != null)
        {
            ads_potion_time = DateTime.FromOADate(player.ins.json["www"]["ads"]["potion_time"].AsDouble);
        }
        time_hottime = DateTime.MinValue;
        if (player.ins.json["www"]["hottime"]["time"] != null)
        {
            time_hottime = DateTime.FromOADate(player.ins.json["www"]["hottime"]["time"].AsDouble);
        }
        time_store = DateTime.MinValue;
        if (player.ins.json["www"]["store"]["time"] != null)
        {
            time_store = DateTime.FromOADate(player.ins.json["www"]["store"]["time"].AsDouble);
        }
        // Skins are stored by name and resolved back through data.ins.skin.Get_item.
        skin_store = new List<data_skin_element>();
        if (player.ins.json["www"]["store"]["skin"] != null)
        {
            for (int i = 0, imax = player.ins.json["www"]["store"]["skin"].Count; i < imax; i++)
            {
                skin_store.Add(data.ins.skin.Get_item(player.ins.json["www"]["store"]["skin"][i].Value));
            }
        }
        time_buff = DateTime.MinValue;
        if (player.ins.json["www"]["buff"]["time"] != null)
        {
            time_buff = DateTime.FromOADate(player.ins.json["www"]["buff"]["time"].AsDouble);
        }

        last_gift_received = -1;
        if (player.ins.json["www"]["gift"]["last_received_index"] != null)
        {
            last_gift_received = player.ins.json["www"]["gift"]["last_received_index"].AsInt;
        }
    }
    private void Save()
    {
        player.ins.json["www"]["daily"]["date"].AsInt = daily_date;
        player.ins.json["www"]["daily"]["date_num"].AsInt = daily_date_num;
        player.ins.json["www"]["daily"]["vip_date"].AsInt = daily_vip_date;
        player.ins.json["www"]["ads"]["date"].AsInt = ads_date;
        player.ins.json["www"]["ads"]["buff_num"].AsInt = ads_buff_num;
        player.ins.json["www"]["ads"]["potion_num"].AsInt = ads_potion_num;
        player.ins.json["www"]["ads"]["potion_time"].AsDouble = ads_potion_time.ToOADate();
        player.ins.json["www"]["ads"]["buff_time"].AsDouble = ads_buff_time.ToOADate();
        player.ins.json["www"]["hottime"]["time"].AsDouble = time_hottime.ToOADate();
        player.ins.json["www"]["store"]["time"].AsDouble = time_store.ToOADate();
        // The array is replaced before adding, so names from the previous save are not kept next
        // to the current ones.
        player.ins.json["www"]["store"]["skin"] = new SimpleJSON_Ex.JSONArray();
        for (int i = 0, imax = skin_store.Count; i < imax; i++)
        {
            player.ins.json["www"]["store"]["skin"].Add(skin_store[i].name);
        }
        player.ins.json["www"]["buff"]["time"].AsDouble = time_buff.ToOADate();
        player.ins.json["www"]["gift"]["last_received_index"].AsInt = last_gift_received;
    }
    private void Refresh_UI() { }

    /// <summary>
    /// Dates are compared as ints, and the reward is available whenever the last claimed date is
    /// below the current date, so missed days do not stack.
    /// </summary>
    public bool can_daily_reward { get { return ((int)daily_date < addon.ins.www.date); } }
    /// <summary>
    /// Mails daily_reward, records the current date so the claim cannot repeat that day, counts the
    /// claim in daily_date_num and extends the buff by DAILY_BUFF. Does nothing when the clock is
    /// unavailable or today is already claimed.
    /// </summary>
    public void Get_daily_reward(Vector3? effect_pos, bool isWorldPos = false)
    {
        if (addon.ins.www.isConnected && addon.ins.www.updateState != addon_www.UpdateState.hard)
        {

            if ((int)daily_date < addon.ins.www.date)
            {
                player.ins.currency.Adds_Mail(daily_reward, effect_pos, isWorldPos, stringFormat.get_language("mail_www_daily_reward"));
                daily_date = addon.ins.www.date;
                daily_date_num = daily_date_num + 1;
                Add_Buff(DAILY_BUFF);
                Refresher.UI.Invoke();
            }
        }
    }
    public bool can_daily_vip_reward { get { return ((int)daily_vip_date < addon.ins.www.date && (player.ins.currency.vip.num > 0)); } }
    public void Get_daily_vip_reward(Vector3? effect_pos, bool isWorldPos = false)
    {
        if (addon.ins.www.isConnected && addon.ins.www.updateState != addon_www.UpdateState.hard)
        {
            if ((int)daily_vip_date < addon.ins.www.date)
            {
                // Checked before spending, so a player without a vip unit gets no reward and loses
                // nothing.
                if (!player.ins.currency.vip.Can_Use(1))
                {
                    return;
                }
                player.ins.currency.vip.Use(1);
                player.ins.currency.Adds_Mail(daily_vip_reward, effect_pos, isWorldPos, stringFormat.get_language("mail_www_daily_reward"));
                daily_vip_date = addon.ins.www.date;
                Add_Buff(DAILY_VIP_BUFF);
                Refresher.UI.Invoke();
            }
        }
    }
    /// <summary>
    /// Builds six candidate times, each slot on yesterday and today, and mails 3 potions for the
    /// first one after the last claim that has passed and is under HOTTIME_OFFSET hours old.
    /// Example: now 12:00, last claim 05:00 yesterday; today 04:00 expired at 08:00 and yesterday
    /// 10:30 at 14:30 yesterday, so today 10:30 (open until 14:30) is granted.
    /// </summary>
    public void reward_hottime()
    {
        var dates = new List<DateTime>();
        for (int i = 0, imax = time_hottime_reward.Length ; i < imax; i++)
        {
            // Previous-day entries let a late slot still count after midnight, e.g. 21:00
            // yesterday stays claimable until 01:00 today.
            dates.Add(new DateTime(addon.ins.www.time.AddDays(-1).Year, addon.ins.www.time.AddDays(-1).Month, addon.ins.www.time.AddDays(-1).Day,
                time_hottime_reward[i].Hour, time_hottime_reward[i].Minute, time_hottime_reward[i].Second));
            dates.Add(new DateTime(addon.ins.www.time.Year, addon.ins.www.time.Month, addon.ins.www.time.Day,
                time_hottime_reward[i].Hour, time_hottime_reward[i].Minute, time_hottime_reward[i].Second));
        }
        for (int i = 0, imax = dates.Count; i < imax; i++)
        {
            if (time_hottime < dates[i] && dates[i] < addon.ins.www.time)
            {
                if (dates[i].AddHours(HOTTIME_OFFSET) > addon.ins.www.time)
                {
                    player.ins.mail.Add(new CurNumPair(player.ins.currency.potion.element, 3), stringFormat.get_language("mail_hottime"));
                    // Recording now rather than the slot time excludes every slot up to now on
                    // later calls, and the break grants at most one reward per call.
                    time_hottime = addon.ins.www.time;
                    break;
                }
            }
        }
    }

    private List<data_skin_element> _store_skin_all;
    /// <summary>
    /// Diamond-priced skins not flagged prevent_load or prevent_shop, computed once and cached for
    /// the component's lifetime.
    /// </summary>
    public List<data_skin_element> store_skin_all
    {
        get
        {
            if(_store_skin_all == null)
            {
                _store_skin_all = data.ins.skin.list.Where(
                skin =>
                        (skin.price.currency == data.ins.currecny.diamond)
                        && (!skin.prevent_load)
                        && (!skin.prevent_shop)
                ).ToList();
            }
            return _store_skin_all;
        }
    }
    /// <summary>
    /// Collects catalogue skins the player does not own, whose type stat allows use, and that are
    /// not in the current store. With fewer than STORE_MAX, it tops up with random unowned skins
    /// from the current store, so unsold skins can reappear. Example: 1 new candidate gives remain
    /// 3. The result can exceed STORE_MAX; store_refill then picks STORE_MAX from it.
    /// </summary>
    public List<data_skin_element> Get_store_skin_target()
    {
        var list = store_skin_all.Where(
            skin =>
                ((!player.ins.skin.list.Contains(skin))
                && player.ins.skin.Get_Stat(skin.type).canUse())
                && (!skin_store.Contains(skin))
            ).ToList();
        int remain = STORE_MAX - list.Count;
        if (remain > 0)
        {
            var new_list = skin_store.Where(skin => (!player.ins.skin.list.Contains(skin))).ToList();
            list.AddRange(Ex.RandomTools.Pick(new_list, remain));
        }
        return list;
    }
    /// <summary>
    /// A free refresh becomes available STORE_TIME hours after the last refresh.
    /// </summary>
    public DateTime store_time_next { get { return time_store.AddHours(STORE_TIME); } }
    /// <summary>
    /// Before the free refresh time, shows a warning whose continue action spends
    /// STORE_DIAMOND_REFILL diamonds and then refills; after it, refills for free. Alerts when
    /// there are no candidates or the clock is unavailable.
    /// </summary>
    public void store_refill()
    {
        if (addon.ins.www.isConnected && addon.ins.www.updateState != addon_www.UpdateState.hard)
        {
            var target = Get_store_skin_target();
            if (target != null && target.Count > 0)
            {
                Action refill = () =>
                {
                    // Picks from the target list computed when store_refill was called, not when
                    // the warning is confirmed.
                    skin_store = Ex.RandomTools.Pick(target, STORE_MAX);
                    // Resetting time_store restarts the STORE_TIME countdown.
                    time_store = addon.ins.www.time;
                    Refresher.UI.Invoke();
                };
                Action action = () =>
                {
                    if (player.ins.currency.diamond.Can_Use(STORE_DIAMOND_REFILL))
                    {
                        player.ins.currency.diamond.Use(STORE_DIAMOND_REFILL);
                        refill();
                    }
                    else
                    {
                        ui.ins.alert.alert("alert_no_currency", true);
                    }
                };
                if (store_time_next > addon.ins.www.time)
                {
                    ui.ins.warning.Add("warning_www_store_refill", "continue", "cancel", action, STORE_DIAMOND_REFILL);
                }
                else
                {
                    refill();
                }
            }
            else
            {
                ui.ins.alert.alert("alert_shop_special_store_noSkin", true);
            }
        }
        else
        {
            ui.ins.alert.alert("alert_www_notConnected", true);
        }
    }
    /// <summary>
    /// Runs only once the free time has passed, so store_refill takes its free branch, and skips
    /// when there are no candidates so the no-skin alert is not shown.
    /// </summary>
    public void store_refill_auto()
    {
        if (store_time_next < addon.ins.www.time)
        {
            var target = Get_store_skin_target();
            if (target != null && target.Count > 0)
            {
                store_refill();
            }
        }
    }

    public void Add_Buff(float time)
    {
        Add_Buff((double)time);
    }
    /// <summary>
    /// An expired buff restarts from the current time; an active one stacks onto its remaining
    /// time. Example: 10 minutes left plus 3600 seconds leaves 70 minutes.
    /// </summary>
    public void Add_Buff(double time)
    {
        if (addon.ins.www.isConnected && addon.ins.www.updateState != addon_www.UpdateState.hard)
        {
            if (time_buff <= addon.ins.www.time)
            {
                time_buff = addon.ins.www.time;
            }
            time_buff = time_buff.AddSeconds((double)time);
            MyDebug.print(time_buff + " / " + addon.ins.www.time);
        }
        else
        {
            ui.ins.alert.alert("alert_www_notConnected", true);
        }
    }
    /// <summary>
    /// The buff counts as active only while time_buff is in the future; when the clock is
    /// unavailable it reports inactive.
    /// </summary>
    public bool Check_Buff()
    {
        if (addon.ins.www.isConnected && addon.ins.www.updateState != addon_www.UpdateState.hard)
        {
            if (time_buff <= addon.ins.www.time)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    public enum Ads_Type
    {
        potion,
        buff,
    }
    public bool Can_Get_Ads()
    {
        return (Can_Get_Ads(Ads_Type.buff) || Can_Get_Ads(Ads_Type.potion));
    }
    /// <summary>
    /// Both ad counters are reset here on the first check of a new date, restoring the daily quota.
    /// Example: a buff ad is available when 1200 seconds have passed since the last one and fewer
    /// than 10 were watched that day.
    /// </summary>
    public bool Can_Get_Ads(Ads_Type type)
    {
        if (addon.ins.www.isConnected && addon.ins.www.updateState != addon_www.UpdateState.hard)
        {
            if ((int)ads_date < addon.ins.www.date)
            {
                ads_potion_num = 0;
                ads_buff_num = 0;
            }
            switch (type)
            {
                case Ads_Type.buff:
                    return (ads_buff_time.AddSeconds(ADS_BUFF_COOLTIME) <= addon.ins.www.time && ads_buff_num < ADS_BUFF_NUM_MAX);
                case Ads_Type.potion:
                    return (ads_potion_time.AddSeconds(ADS_POTION_COOLTIME) <= addon.ins.www.time && ads_potion_num < ADS_POTION_NUM_MAX);
            }
        }
        return false;
    }
    /// <summary>
    /// A buff ad extends the buff by num seconds and also gives one potion; a potion ad gives num
    /// potions. Counters are not touched here; Set_Ads_Cooltime records the watch.
    /// </summary>
    public void Get_Ads(Ads_Type type, double num)
    {
        switch (type)
        {
            case Ads_Type.buff:
                Add_Buff(num);
                player.ins.currency.potion.Add(1, Vector3.zero, true);
                Refresher.UI.Invoke();
                break;
            case Ads_Type.potion:
                player.ins.currency.potion.Add(num, Vector3.zero, true);
                Refresher.UI.Invoke();
                break;
        }
    }
    /// <summary>
    /// Stamps the date and time for the ad type and counts it, starting its cooldown.
    /// </summary>
    public void Set_Ads_Cooltime(Ads_Type type)
    {
        switch (type)
        {
            case Ads_Type.buff:
                ads_date = addon.ins.www.date;
                ads_buff_time = addon.ins.www.time;
                ads_buff_num++;
                break;
            case Ads_Type.potion:
                ads_date = addon.ins.www.date;
                ads_potion_time = addon.ins.www.time;
                ads_potion_num++;
                break;
        }
    }
}

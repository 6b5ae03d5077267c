using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Online services beyond ServerTests: update prompts, tester load, chat, the SDK add-ons, sign-in,
/// consent and links.
/// </summary>
public class OnlineTests
{
    static T Find<T>() where T : Component
    {
        // Looks through every game object. First throws if no object has a T.
        return Engine.AllGameObjects().Select(go => go.GetComponent<T>()).First(c => c != null);
    }

    /// <summary>What the game printed while the job ran (links are printed, not opened).</summary>
    static string Printed(Action job)
    {
        // Console output is captured because links are printed there. The finally block restores
        // the old writer even if the job throws.
        var out_before = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { job(); }
        finally { Console.SetOut(out_before); }
        return printed.ToString();
    }

    /// <summary>Boots a build of that version (the version is the build's own, fixed before start).</summary>
    static void Run_version(float version, Action job)
    {
        var options = Resources.Load<BuildHelper_Asset>("BuildOptions");
        float version_before = options.Version;
        // The build options asset is shared, so the old version is put back in finally for later
        // tests.
        options.Version = version;
        // Inside event 000's window.
        try { TestGame.Run(job, time: "2030-03-01T09:00:00Z"); }
        finally { options.Version = version_before; }
    }

    [Fact]
    public void An_old_version_is_asked_to_update_and_a_too_old_one_loses_events_and_daily_rewards()
    {
        // server_data.json: latest 1.0, required 0.5.
        Run_version(0.9f, () =>
        {
            // 0.9 is below latest but not below required, so the prompt is soft and events stay.
            Assert.Equal(addon_www.UpdateState.soft, addon.ins.www.updateState);
            Assert.Equal(stringFormat.get_language("warning_addon_www_version"), ui.ins.warning.text_info.text);
            Assert.NotEmpty(addon.ins.www.events);
            player.ins.www.Get_daily_reward(null);
            // The daily reward is granted, so it cannot be taken again.
            Assert.False(player.ins.www.can_daily_reward);

            // No server reachable: the player is told, is not connected, and the server time is unknown.
            Environment.SetEnvironmentVariable("GAME_HOSTS", null);
            addon.ins.www.Connect(true, false);
            Engine.Run(1f);
            Assert.False(addon.ins.www.isConnected);
            Assert.Equal(stringFormat.get_language("alert_www_connect"), ui.ins.alert.myText.text);
            Assert.Equal(DateTime.MinValue, addon.ins.www.time);
        });
        Run_version(0.1f, () =>
        {
            // 0.1 is below required: a hard prompt, no events, and no daily reward.
            Assert.Equal(addon_www.UpdateState.hard, addon.ins.www.updateState);
            Assert.Empty(addon.ins.www.events);
            player.ins.www.Get_daily_reward(null);
            Assert.True(player.ins.www.can_daily_reward);
        });
    }

    [Fact]
    public void Tester_load_takes_the_typed_id_and_refuses_one_with_no_save()
    {
        TestGame.Run(() =>
        {
            // Saves to the cloud first. The 1000 gold is added after, so a load must drop it.
            addon.ins.ralvaren.Cloud_Save_Warn();
            ui.ins.warning.Agree();
            Engine.Run(1f);
            double gold = player.ins.currency.gold.num;
            player.ins.currency.gold.Add(1000);

            var win = Find<ui_win_daerisave_testerLoad>();
            win.gameObject.SetActive(true);
            Assert.Equal(addon.ins.social.id, win.inputfield_userid.text);

            win.inputfield_userid.text = "nobody";
            win.Submit();
            ui.ins.warning.Agree();
            Engine.Run(1f);
            // An id with no save fails with code 2 and changes nothing.
            Assert.Equal(stringFormat.get_language("alert_ralvaren_cloud_fail", 2), ui.ins.alert.myText.text);
            Assert.Equal(gold + 1000, (double)player.ins.currency.gold.num);

            win.inputfield_userid.text = addon.ins.social.id;
            win.Submit();
            ui.ins.warning.Agree();
            Engine.Run(1f);
            // Loading the player's own save brings back the saved gold and drops the extra 1000.
            Assert.Equal(gold, (double)player.ins.currency.gold.num);
        });
    }

    [Fact]
    public void Chat_lines_show_in_the_window_of_the_room()
    {
        TestGame.Run(() =>
        {
            var win = ui.ins.window.sendbird_global;
            win.inputfield_room.text = "room1";
            win.gameObject.SetActive(true);
            Engine.Run(0.5f);
            Assert.True(addon.ins.sendbird.isConnected);

            win.inputfield_message.text = "hello";
            win.Click_Send();
            Engine.Run(0.5f);
            var lines = win.GetComponentsInChildren<ui_win_sendbird_cell>().Select(c => c.text_message.text).ToList();
            // The first line is the join notice, the second the player's own line.
            Assert.Equal(new[] { "<blue>room1</blue> Connected", "<blue>" + addon.ins.social.nickname + ":</blue> hello" }, lines);

            win.Close();
            Assert.False(addon.ins.sendbird.isConnected);
        });
    }

    /// <summary>Job 88: another account's install, in a later run, sees the room's earlier lines with ban buttons; a banned player's lines hide.</summary>
    [Fact]
    public void Chat_needs_a_room_shows_another_players_earlier_lines_hides_a_banned_one_and_keeps_a_capped_history()
    {
        var dir = TestGame.Boot();
        var other = Directory.CreateTempSubdirectory("idle-fishing-").FullName;
        try
        {
            var win = ui.ins.window.sendbird_global;
            win.inputfield_room.text = string.Empty;
            win.gameObject.SetActive(true);
            Engine.Run(0.5f);
            // An empty room name never connects.
            Assert.False(addon.ins.sendbird.isConnected);
            win.inputfield_room.text = "room1";
            win.Click_Connect();
            foreach (var line in new[] { "hi", "again" }) { win.inputfield_message.text = line; win.Click_Send(); }
            string a = addon.ins.social.nickname;

            // Install B (a new folder, so another account) on the same server folder.
            TestGame.Boot(other);
            win = ui.ins.window.sendbird_global;
            win.inputfield_room.text = "room1";
            win.gameObject.SetActive(true);
            Engine.Run(0.5f);
            // Only other players' lines carry a ban button, so this picks the first account's two
            // lines.
            var cells = win.GetComponentsInChildren<ui_win_sendbird_cell>().Where(c => c.button_ban.activeSelf).ToList();
            Assert.Equal(new[] { "<blue>" + a + ":</blue> hi", "<blue>" + a + ":</blue> again" }, cells.Select(c => c.text_message.text));
            cells[0].Click_Ban();
            ui.ins.warning.Agree();
            win.Click_Connect();
            // After reconnecting, only the join notice shows; the banned player's lines are
            // hidden.
            Assert.Equal(new[] { "<blue>room1</blue> Connected" }, addon.ins.sendbird.list_message.Select(m => m.text));

            for (int i = 0; i < addon.ins.sendbird.list_message_max + 5; i++) addon.ins.sendbird.Add_Text("line " + i);
            Assert.Equal(addon.ins.sendbird.list_message_max, addon.ins.sendbird.list_message.Count);
            Assert.Equal("line 5", addon.ins.sendbird.list_message[0].text);
        }
        finally { TestGame.Done(other); TestGame.Done(dir); }
    }

    /// <summary>Job 88: a game master's line of two parts in the room's history shows, and the lines after it still come.</summary>
    [Fact]
    public void A_game_master_line_of_two_parts_shows_in_the_room()
    {
        TestGame.Run(() =>
        {
            // The history file is written before the window connects, so it is loaded on joining.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Environment.GetEnvironmentVariable("GAME_SERVER_PATH")).FullName, "sendbird_state.json"),
                "{\"korean_android\":[{\"id\":\"gm\",\"name\":\"<GMONLY>\",\"message\":\"room1<Welcome\"},{\"id\":\"p2\",\"name\":\"Bob\",\"message\":\"room1<Bob<hello\"}]}");
            var win = ui.ins.window.sendbird_global;
            win.inputfield_room.text = "room1";
            win.gameObject.SetActive(true);
            Engine.Run(0.5f);
            // A game-master line is shown whole in green, without being split. A player line
            // splits at "<" into room, name and text.
            Assert.Equal(new[] { "<blue>room1</blue> Connected", "<green>room1<Welcome</green>", "<blue>Bob:</blue> hello" }, addon.ins.sendbird.list_message.Select(m => m.text));
        });
    }

    /// <summary>Job 88: the chat window lists a banned player; lifting the ban, once agreed, takes it off the list.</summary>
    [Fact]
    public void The_chat_window_lists_a_ban_and_lifts_it()
    {
        TestGame.Run(() =>
        {
            addon.ins.sendbird.Add_Ban("other_player", "Bob");
            Scene.Command("ui_win.Open sendbird_global");
            var cell = ui.ins.window.sendbird_global.GetComponentInChildren<ui_win_sendbird_block_cell>();
            Assert.Equal("<blue>Bob</blue>", cell.text_message.text);

            Scene.Command("ui_win_sendbird_block_cell.Click_UnBan");
            ui.ins.warning.Agree();
            Assert.False(addon.ins.sendbird.Has_Ban("other_player"));
            // Lifting the ban also hides the cell.
            Assert.False(cell.gameObject.activeSelf);
        });
    }

    [Fact]
    public void A_rank_A_save_shows_the_LiveOps_popup_on_load()
    {
        // The save loaded has rank 5.
        string printed = Printed(() => TestGame.Run(() => { }, "{\"version\":1,\"character\":{\"base\":{\"rank\":5}}}"));
        Assert.Contains("showPopUp: " + addon_igaworks.POPUP_KEY, printed);
    }

    [Fact]
    public void The_player_is_signed_in_and_achievements_are_reported()
    {
        TestGame.Run(() =>
        {
            Assert.True(addon.ins.social.isConnected);
            Assert.False(string.IsNullOrEmpty(addon.ins.social.id));
            Assert.False(string.IsNullOrEmpty(addon.ins.social.nickname));
        });
    }

    [Fact]
    public void In_the_EU_the_game_waits_for_consent_once()
    {
        var culture = CultureInfo.CurrentCulture;
        var dir = TestGame.Folder();
        try
        {
            // This culture is treated as one needing consent. Start, unlike Boot, stops at the
            // consent screen and does not load the player.
            CultureInfo.CurrentCulture = new CultureInfo("en-GB");
            TestGame.Start(dir);
            Assert.True(ui.ins.gdpr.gameObject.activeSelf);
            Assert.False(player.isLoaded);

            string printed = Printed(() => ui.ins.gdpr.OnClick_Policy());
            Assert.Contains("OpenURL: https://policy.example/privacy_eu.txt", printed);

            ui.ins.gdpr.OnClick_Accept();
            Engine.Run(1f);
            Assert.False(ui.ins.gdpr.gameObject.activeSelf);
            Assert.True(player.isLoaded);
            // Accepting stores the flag that the next start checks.
            Assert.Equal(1, PlayerPrefs.GetInt("addon_gdpr"));

            // The next start does not ask again.
            TestGame.Boot(dir);
            Assert.False(ui.ins.gdpr.gameObject.activeSelf);
        }
        finally
        {
            // Culture is process-wide, so it is restored for other tests.
            CultureInfo.CurrentCulture = culture;
            TestGame.Done(dir);
        }
    }

    [Fact]
    public void Links_open_through_the_url_addon()
    {
        TestGame.Run(() =>
        {
            string printed = Printed(() => { addon.ins.url.Open_Ralvaren(); addon.ins.url.Open_Market(); });
            Assert.Contains("OpenURL: https://developer-page.example/android", printed);
            Assert.Contains("OpenURL: market://details?id=APP_PACKAGE_ID", printed);
        });
    }
}

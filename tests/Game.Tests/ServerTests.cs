using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game against the stand-in servers that Scene.Build starts: version check, cloud save,
/// coupons and notices.
/// </summary>
public class ServerTests
{
    static int Mails(string text)
    {
        return player.ins.mail.list.Count(m => m.text == text);
    }

    /// <summary>Job 85: under a comma-decimal culture (an EU one: consent first) the version is still asked as 1.000; GAME_SERVER_TIME sets the server time, here outside both events.</summary>
    [Fact]
    public void The_version_check_sets_the_server_time_and_connects()
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var dir = TestGame.Folder();
        Environment.SetEnvironmentVariable("GAME_SERVER_TIME", "2030-06-10T09:00:00Z");
        try
        {
            TestGame.Start(dir);
            ui.ins.gdpr.OnClick_Accept();
            Engine.Run(1f);
            Assert.True(addon.ins.www.isConnected);
            Assert.True(Math.Abs((addon.ins.www.time - new DateTime(2030, 6, 10, 9, 0, 0)).TotalMinutes) < 5);
            Assert.Equal(addon_www.UpdateState.none, addon.ins.www.updateState);
            Assert.Empty(addon.ins.www.events);
        }
        finally { CultureInfo.CurrentCulture = culture; TestGame.Done(dir); }
    }

    /// <summary>A cloud save loads on another install of the same account, from the next run's server.</summary>
    [Fact]
    public void A_cloud_save_loads_on_a_new_install_in_the_next_run()
    {
        var dir = TestGame.Boot();
        var other = Directory.CreateTempSubdirectory("idle-fishing-").FullName;
        try
        {
            Assert.True(addon.ins.social.isConnected);
            player.ins.mail.Add(new CurNumPair(data.ins.currecny.gold, 7), "cloud test");
            addon.ins.ralvaren.Cloud_Save_Warn();
            ui.ins.warning.Agree();
            Engine.Run(1f);

            // The same account on the new install, as the README says; the new run starts a new server on the same folder.
            File.WriteAllText(Path.Combine(other, "playerprefs.json"), "{\"string\": {\"social_local_id\": \"" + addon.ins.social.id + "\"}}");
            TestGame.Boot(other);
            Assert.Equal(0, Mails("cloud test"));
            addon.ins.ralvaren.Cloud_Load_Warn(addon.ins.social.id);
            ui.ins.warning.Agree();
            Engine.Run(1f);
            Assert.Equal(1, Mails("cloud test"));
        }
        finally { TestGame.Done(other); TestGame.Done(dir); }
    }

    [Fact]
    public void A_coupon_mails_its_reward_once()
    {
        TestGame.Run(() =>
        {
            // server_data.json: WELCOME gives 100 cur_gem.
            string title = "Coupon reward";
            addon.ins.ralvaren.Coupon_Request("WELCOME", true);
            Engine.Run(1f);
            Assert.Equal(1, Mails(title));
            Assert.Equal(100, (double)player.ins.mail.list.First(m => m.text == title).reward.num);

            addon.ins.ralvaren.Coupon_Request("WELCOME", true);
            Engine.Run(1f);
            Assert.Equal(1, Mails(title));
        });
    }

    [Fact]
    public void A_notice_gift_is_mailed_once()
    {
        TestGame.Run(() =>
        {
            // server_data.json: gift 1 of the branch this build reads. It comes after the load;
            // asking again mails nothing more.
            string title = Main.ins.BuildOptions.TesterMod ? "Tester gift"
                : godmod.ins.isGodmod ? "Godmode gift" : "Thank you for playing";
            Engine.Run(1f);
            Assert.Equal(1, Mails(title));
            Assert.Equal(1, (int)player.ins.www.last_gift_received);

            addon.ins.ralvaren.notice.Connect();
            Engine.Run(1f);
            Assert.Equal(1, Mails(title));

            // Gifts listed higher first: both are mailed once, and the marker ends at the highest.
            string gift = "{\"info\":{\"en\":\"late\"},\"reward\":{\"cur_gem\":5}}", branch = "{\"gift\":{\"3\":" + gift + ",\"2\":" + gift + "}}";
            var root = SimpleJSON_Ex.JSONNode.Parse("{\"live\":" + branch + ",\"testermod\":" + branch + ",\"godmod\":" + branch + "}");
            addon.ins.ralvaren.notice.parse_notice(root);
            addon.ins.ralvaren.notice.parse_notice(root);
            Assert.Equal(2, Mails("late"));
            Assert.Equal(3, (int)player.ins.www.last_gift_received);
        });
    }
}

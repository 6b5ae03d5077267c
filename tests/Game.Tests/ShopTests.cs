using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Shop, ads and timed rewards (jobs 70-84), driven through the handlers their buttons call.
/// </summary>
public class ShopTests
{
    /// <summary>A part of the scene's shop window, the window open.</summary>
    static T Shop<T>() where T : Component
    {
        // The shop is opened first so its parts exist to be found.
        ui.ins.window.Open("shop");
        return ui.ins.window.shop.GetComponentInChildren<T>();
    }

    /// <summary>
    /// Finds the sibling cell for a product, e.g. "diamond_000" matches "iap_diamond_000". First
    /// throws if there is no such cell.
    /// </summary>
    static ui_win_shop_cell Cell(string product) =>
        Shop<ui_win_shop_cell>().transform.parent.GetComponentsInChildren<ui_win_shop_cell>().First(c => c.product.name == "iap_" + product);

    static ui_win_shop_special Special() => Shop<ui_win_shop_special>();

    /// <summary>The Debug.Log lines a job prints (the ad stand-ins report there).</summary>
    static string Logged(Action job)
    {
        // Console output goes to a buffer while the job runs. The old writer comes back in
        // finally, even if the job throws.
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { job(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }

    /// <summary>Diamonds held and waiting in the mail.</summary>
    static double Diamonds()
    {
        // Rewards that arrive as mail count as well, so a grant counts the same whether it was
        // held or mailed.
        return (double)player.ins.currency.diamond.num
            + player.ins.mail.list.Where(m => m.reward.currency == data.ins.currecny.diamond).Sum(m => (double)m.reward.num);
    }

    /// <summary>Job 70: a paid purchase goes through the server's payload check to its reward, remove-ads and the cloud-save prompt.</summary>
    [Fact]
    public void A_confirmed_VIP_pack_is_verified_by_the_server_and_granted()
    {
        TestGame.Run(() =>
        {
            // The store answers paid only inside this try. The finally resets it so other tests
            // get unpaid answers.
            StandardPurchasingModule.TestAnswersPaid = true;
            try
            {
                Special().Click_Iap_Vip();
                // Agrees to the purchase confirmation.
                ui.ins.warning.Agree();
                Engine.Run(2f);
            }
            finally { StandardPurchasingModule.TestAnswersPaid = false; }

            Assert.Equal(30, (double)player.ins.currency.vip.num);
            Assert.Single(player.ins.iap.purchased);
            Assert.True((bool)player.ins.setting.removeAd);
            // The cloud-save prompt is what is left showing after the grant.
            Assert.Equal(stringFormat.get_language("warning_ralvaren_cloud_save"), ui.ins.warning.text_info.text);
            // Zero load requests means no loading screen is left waiting.
            Assert.Equal(0, ui.ins.loading.num_loadRequest);
        });
    }

    /// <summary>Job 70: the store answers unpaid, so nothing is granted.</summary>
    [Fact]
    public void An_unpaid_purchase_grants_nothing()
    {
        TestGame.Run(() =>
        {
            // The store answers unpaid by default.
            Cell("diamond_000").OnClick();
            Engine.Run(2f);

            Assert.Equal(0, Diamonds());
            Assert.Empty(player.ins.iap.purchased);
            Assert.False((bool)player.ins.setting.removeAd);
            Assert.Equal(0, ui.ins.loading.num_loadRequest);
        });
    }

    /// <summary>Job 105: a tester build's product button only alerts and buys nothing, and its coupon window goes once opened; in
    /// the default build the same press starts the purchase (the server issues its payload, the store answers unpaid).</summary>
    [Fact]
    public void A_tester_build_blocks_the_product_buttons_and_drops_the_coupon_window()
    {
        // The build asset is shared, so TesterMod is put back to false after each run.
        var build = Resources.Load<BuildHelper_Asset>("BuildOptions");
        foreach (bool tester in new[] { false, true })
        {
            build.TesterMod = tester;
            try
            {
                TestGame.Run(() =>
                {
                    Scene.Command("ui_win.Open shop");
                    Scene.Command("touch ui_win_shop_cell");
                    Engine.Run(2f);
                    string state = Path.Combine(Environment.GetEnvironmentVariable("GAME_SERVER_PATH"), "server_state.json");
                    // A payload issued by the server leaves "id:" in its state file. Only the
                    // default build gets that far.
                    Assert.Equal(!tester, File.Exists(state) && File.ReadAllText(state).Contains(addon.ins.social.id + ":"));
                    Assert.Empty(player.ins.iap.purchased);
                    Assert.Equal(tester, ui.ins.alert.myText.text == "alert_unavaliable_in_tester_mode".get_language());

                    Scene.Command("ui_win.Open win_coupon");
                    Engine.Frame();
                    // In tester mode the coupon window is gone once opened.
                    Assert.Equal(tester, UnityEngine.Object.FindObjectOfType<ui_win_coupon>() == null);
                });
            }
            finally { build.TesterMod = false; }
        }
    }

    /// <summary>Job 71: the store hands an unconfirmed purchase over again at start-up; once verified it is confirmed.</summary>
    [Fact]
    public void A_purchase_left_unverified_is_granted_at_the_next_start()
    {
        var dir = TestGame.Boot();
        try
        {
            StandardPurchasingModule.TestAnswersPaid = true;
            try
            {
                Cell("diamond_000").OnClick();
                // The store has taken the payment; the game closes before the server verifies it.
                for (int i = 0; i < 300 && ui.ins.loading.num_loadRequest > 0; i++) Engine.Frame();
            }
            finally { StandardPurchasingModule.TestAnswersPaid = false; }
            // Payment is taken but not verified, so nothing is granted yet.
            Assert.Equal(0, Diamonds());

            // Restarts on the same save. The store hands the purchase over again and it is
            // verified this time.
            TestGame.Boot(dir);
            Engine.Run(2f);
            Assert.Equal(100, Diamonds());
            Assert.Single(player.ins.iap.purchased);

            // Confirmed with the store: a later start gets nothing again.
            TestGame.Done(dir);
            // A new save directory, so any diamonds counted could only come from a further
            // hand-over.
            dir = TestGame.Boot();
            Engine.Run(2f);
            Assert.Equal(0, Diamonds());
        }
        finally { TestGame.Done(dir); }
    }

    /// <summary>Job 72: the e-mail window of the Paymentwall flow.</summary>
    [Fact]
    public void The_Paymentwall_email_is_kept_and_the_waiting_purchase_runs_once()
    {
        TestGame.Run(() =>
        {
            var win = ui.ins.window.paymentwall_email;
            int runs = 0;
            win.gameObject.SetActive(true);
            win.onSubmitAction = () => runs++;
            win.inputfield_email.text = "player@example.com";
            win.Submit();
            // A second submit must not run the waiting purchase again.
            win.Submit();

            Assert.Equal("player@example.com", player.ins.loadEmail());
            Assert.Equal(1, runs);
            Assert.False(win.gameObject.activeSelf);
        });
    }

    /// <summary>Jobs 74, 76: remove-ads, as a purchase sets it.</summary>
    [Fact]
    public void Removing_ads_hides_the_banner_and_the_shop_entry_and_stops_interstitials()
    {
        TestGame.Run(() =>
        {
            var entry = Shop<ui_win_shop_removeAds>();
            Assert.True(entry.panel.activeSelf);
            // The banner is shown before removal, outside the captured output.
            addon.ins.admob.Show();

            string log = Logged(() =>
            {
                player.ins.setting.Set_RemoveAD();
                // The UI refresh is what hides the shop entry.
                Refresher.UI.Invoke();
                addon.ins.admob.Show();
                addon.ins.admob_interstitial.ShowInterstitial();
            });

            Assert.Contains("banner hidden", log);
            // Nothing reports "shown" once ads are removed, neither the banner nor the
            // interstitial.
            Assert.DoesNotContain("shown", log);
            Assert.False(entry.panel.activeSelf);
            // The flag is stored in the saved json, not only in memory.
            player.ins.Save();
            Assert.True(player.ins.json["setting"]["removeAd"].AsBool);
        });
    }

    /// <summary>Job 75: the shop's potion ad gives potions and cools down, refusing a second at once; the buff ad still plays.</summary>
    [Fact]
    public void A_rewarded_ad_gives_potions_and_then_cools_down()
    {
        TestGame.Run(() =>
        {
            double potions = player.ins.currency.potion.num;
            Scene.Command("ui_win.Open shop");
            Scene.Command("ui_win_shop_special.Click_Ads_Potion");
            Engine.Run(1f);
            Assert.Equal(potions + 3, (double)player.ins.currency.potion.num);

            // A second potion ad at once is refused while the cooldown runs.
            Scene.Command("ui_win_shop_special.Click_Ads_Potion");
            Engine.Run(1f);
            Assert.Equal(potions + 3, (double)player.ins.currency.potion.num);
            Assert.Equal("alert_pleaseWait".get_language(), ui.ins.alert.myText.text);
            // The buff ad is not held back by the potion ad's cooldown.
            Scene.Command("ui_win_shop_special.Click_Ads_Buff");
            Engine.Run(1f);
            Assert.True(player.ins.www.Check_Buff());
        });
    }

    /// <summary>Job 77.</summary>
    [Fact]
    public void Watching_an_ad_during_the_legend_bonus_doubles_the_amber_once()
    {
        TestGame.Run(() =>
        {
            // Amber opens at rank 3; a legend catch starts the bonus timer and queues the popup.
            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
            game.ins.fish.time_legend_bonus = game_fish.TIME_LEGEND_BONUS_MAX;
            // A legend catch worth 500 amber.
            ui.ins.popup.Add_legend(500, Vector3.zero);
            Engine.Run(0.5f);
            Assert.True(ui.ins.popup.legend.gameObject.activeSelf);
            double amber = player.ins.currency.amber.num;

            ui.ins.popup.legend.Click();
            Engine.Run(1f);
            // A second click adds nothing, so the total gain is 500.
            ui.ins.popup.legend.Click();
            Engine.Run(1f);

            Assert.Equal(amber + 500, (double)player.ins.currency.amber.num);
            Assert.False(ui.ins.popup.legend.gameObject.activeSelf);
        });
    }

    /// <summary>Job 78.</summary>
    [Fact]
    public void The_daily_reward_pays_once_a_day_with_an_hour_of_buff()
    {
        TestGame.Run(() =>
        {
            Special().Click_Daily_Reward();
            // The daily reward gives 20 diamonds and a buff of one hour, 3600 s within a second.
            Assert.Equal(20, Diamonds());
            Assert.Equal(1, (int)player.ins.www.daily_date_num);
            Assert.True(player.ins.www.Check_Buff());
            Assert.InRange((player.ins.www.time_buff - addon.ins.www.time).TotalSeconds, 3599, 3601);
        });
    }

    /// <summary>Job 78: once a server day each; the VIP one costs a VIP day.</summary>
    [Fact]
    public void The_daily_rewards_refuse_a_second_claim_and_the_VIP_one_needs_a_VIP_day()
    {
        TestGame.Run(() =>
        {
            var shop = Special();
            shop.Click_Daily_Reward();
            shop.Click_Daily_Reward();
            shop.Click_Daily_Reward_Vip();
            // The second daily claim and a VIP claim without a VIP day both give nothing, so the
            // count stays at 20.
            Assert.Equal(20, Diamonds());

            player.ins.currency.vip.Add(1);
            shop.Click_Daily_Reward_Vip();
            shop.Click_Daily_Reward_Vip();
            // The VIP reward pays once: 20 + 100 = 120. It spends the single VIP day, and the buff
            // then runs about 7200 s.
            Assert.Equal(120, Diamonds());
            Assert.Equal(0, (double)player.ins.currency.vip.num);
            Assert.InRange((player.ins.www.time_buff - addon.ins.www.time).TotalSeconds, 7199, 7201);
        });
    }

    /// <summary>Job 79.</summary>
    [Fact]
    public void A_bought_buff_spends_its_price_and_runs_for_its_time()
    {
        TestGame.Run(() =>
        {
            // The buff costs 50 of these 80 diamonds, which leaves 30.
            player.ins.currency.diamond.Add(80);
            Shop<ui_win_shop_special_buff>().Click();
            ui.ins.warning.Agree();

            Assert.Equal(30, (double)player.ins.currency.diamond.num);
            Assert.True(player.ins.www.Check_Buff());
            Assert.InRange((player.ins.www.time_buff - addon.ins.www.time).TotalSeconds, 7199, 7201);
        });
    }

    /// <summary>Job 79.</summary>
    [Fact]
    public void A_buff_is_refused_without_the_price()
    {
        TestGame.Run(() =>
        {
            // 20 diamonds is under the price, so nothing is spent.
            player.ins.currency.diamond.Add(20);
            Shop<ui_win_shop_special_buff>().Click();
            ui.ins.warning.Agree();

            Assert.Equal(20, (double)player.ins.currency.diamond.num);
            Assert.False(player.ins.www.Check_Buff());
            Assert.Equal(stringFormat.get_language("alert_no_currency"), ui.ins.alert.myText.text);
        });
    }

    /// <summary>Job 80.</summary>
    [Fact]
    public void Hot_time_mails_three_potions_once_a_window()
    {
        // Server time 10:45: the 10:30 window is open.
        TestGame.Run(() =>
        {
            string title = stringFormat.get_language("mail_hottime");
            Assert.Equal(3, player.ins.mail.list.Where(m => m.text == title).Sum(m => (double)m.reward.num));

            // Reconnecting in the same window mails no second potion mail.
            addon.ins.www.Connect(false, true);
            Engine.Run(1f);
            Assert.Single(player.ins.mail.list, m => m.text == title);
        }, time: "2030-12-10T10:45:00Z");
    }

    /// <summary>Job 81.</summary>
    [Fact]
    public void Sharing_on_Facebook_pays_200_diamonds_once_and_closes_the_window()
    {
        TestGame.Run(() =>
        {
            ui.ins.window.Open("win_share");
            var share = Engine.AllGameObjects().Select(g => g.GetComponent<ui_win_share>()).First(s => s != null);
            share.Onclick_Facebook();
            Engine.Run(1.5f);
            Assert.Equal(200, Diamonds());
            Assert.False(share.gameObject.activeSelf);

            // Reopening and sharing again pays nothing more.
            ui.ins.window.Open("win_share");
            share.Onclick_Facebook();
            Engine.Run(1.5f);
            Assert.Equal(200, Diamonds());
        });
    }

    /// <summary>Job 81 by Twitter: the reward is left to give_reward, as for Facebook.</summary>
    [Fact]
    public void Sharing_on_Twitter_pays_200_diamonds_once() => TestGame.Run(() =>
    {
        var share = Engine.AllGameObjects().Select(g => g.GetComponent<ui_win_share>()).First(s => s != null);
        // Two rounds of sharing still total 200, so only the first one pays.
        for (int i = 0; i < 2; i++)
        {
            ui.ins.window.Open("win_share");
            share.Onclick_Twitter();
            Engine.Run(1.5f);
        }
        Assert.Equal(200, Diamonds());
    });

    /// <summary>Job 82.</summary>
    [Fact]
    public void Following_on_social_media_mails_20_diamonds_once_each()
    {
        TestGame.Run(() =>
        {
            ui.ins.window.Open("win_credit");
            var credit = Engine.AllGameObjects().Select(g => g.GetComponent<ui_win_credit>()).First(c => c != null);
            credit.OnClick_Twitter();
            credit.OnClick_Facebook();
            credit.OnClick_Twitter();
            credit.OnClick_Facebook();

            // Each network pays 20 once: 2 × 20 = 40, however often it is clicked.
            Assert.Equal(40, Diamonds());
            Assert.True((bool)player.ins.setting.reward_twitter);
            Assert.True(credit.button_facebook.selected);
        });
    }

    /// <summary>Job 83.</summary>
    [Fact]
    public void Agreeing_to_the_review_prompt_marks_the_game_reviewed()
    {
        TestGame.Run(() =>
        {
            addon.ins.review.Show();
            Assert.Equal(stringFormat.get_language("warning_review"), ui.ins.warning.text_info.text);
            ui.ins.warning.Agree();
            Assert.True((bool)player.ins.setting.reviewed);
        });
    }
}

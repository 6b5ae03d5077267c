using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static TestGame;

/// <summary>Quests, quest groups and records (jobs 51-56).</summary>
public class QuestTests
{
    static data_quest_element Quest(string name) => data.ins.quest.Get_Quest_Element(name);

    /// <summary>The first main quest, done and claimed from its popup, as a few catches would leave it.</summary>
    static void Claim_main_000()
    {
        player.ins.quest.Add_Quest(Quest("quest_main_000"));
        player.ins.record.Add_num("record_fish_success", 3);
        Engine.Run(0.5f);
        ui.ins.popup.quest.Click_Finish();
        Engine.Run(0.5f);
    }

    /// <summary>Job 51: waking the fisher adds the quests the rank has reached; the quest popup opens marked new.</summary>
    [Fact]
    public void Waking_up_at_rank_2_receives_the_rank_quest()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            Scene.Command("game.PointerDown");
            Engine.Run(5f);
            Assert.True(player.ins.quest.doing.ContainsKey(Quest("quest_sub_000")));
            Assert.True(ui.ins.popup.quest.gameObject.activeSelf);
            Assert.Equal("Sub 000", ui.ins.popup.quest.text_title.text);
            Assert.True(ui.ins.popup.quest.icon_new.gameObject.activeSelf);
            Assert.Single(ui.ins.GetComponentsInChildren<ui_quest_cell>());
        });
    }

    /// <summary>Jobs 51 and 52: the first catch receives the first main quest, and that catch counts toward it.</summary>
    [Fact]
    public void The_first_catch_receives_the_main_quest()
    {
        TestGame.Run(() =>
        {
            Scene.Command("game.Start_Game true");
            Tap();
            Until(() => game.ins.state_now == game.state.idle);
            Tap();
            Until(() => game.ins.state_now == game.state.found);
            Tap();
            Until(() => game.ins.state_now == game.state.fight);
            while (game.ins.state_now == game.state.fight) { Tap(); Engine.Frame(); }
            Engine.Run(1f + Engine.Step); // the result clip (1 s), whose length is read a frame after it starts
            Assert.Equal(1, player.ins.quest.Get_task_num(Quest("quest_main_000")));
            Assert.Equal(1 / 3f, ui.ins.GetComponentsInChildren<ui_quest_cell>().First().img_progress.fillAmount, 3);
        });
    }

    /// <summary>Job 51: a journal quest is done as soon as it comes, and opens the journal.</summary>
    [Fact]
    public void A_journal_quest_is_done_at_once()
    {
        TestGame.Run(() =>
        {
            player.ins.quest.Add_Quest(Quest("quest_journal_000"));
            Engine.Run(0.5f);
            Assert.Contains(Quest("quest_journal_000"), player.ins.quest.done);
            Assert.True(ui.ins.popup.journal.gameObject.activeSelf);
        });
    }

    /// <summary>Job 51: a quest that follows another waits until that one is done.</summary>
    [Fact]
    public void A_following_quest_waits_for_the_one_before()
    {
        TestGame.Run(() =>
        {
            player.ins.quest.Add_Quest(Quest("quest_main_001"));
            Assert.False(player.ins.quest.doing.ContainsKey(Quest("quest_main_001")));
            Claim_main_000();
            Assert.True(player.ins.quest.doing.ContainsKey(Quest("quest_main_001")));
        });
    }

    /// <summary>Job 52: catches count toward the quest task; the popup's line fills and shows the tick when done.</summary>
    [Fact]
    public void Catches_fill_the_quest_task()
    {
        TestGame.Run(() =>
        {
            player.ins.quest.Add_Quest(Quest("quest_main_000"));
            player.ins.record.Add_num("record_fish_success");
            Refresher.UI.Invoke();
            Engine.Run(0.5f);
            var option = ui.ins.popup.quest.option_task;
            Assert.EndsWith("(1/3)", option.text_option.text);
            Assert.False(option.obj_done.activeSelf);
            Assert.False(ui.ins.popup.quest.button_done.interactable);
            var cell = ui.ins.GetComponentInChildren<ui_quest_cell>();
            Assert.Equal(1 / 3f, cell.img_progress.fillAmount, 3);

            player.ins.record.Add_num("record_fish_success", 5);
            Refresher.UI.Invoke();
            Assert.EndsWith("(3/3)", option.text_option.text);
            Assert.True(option.obj_done.activeSelf);
            Assert.True(ui.ins.popup.quest.button_done.interactable);
            Assert.True(cell.obj_done.activeSelf);
        });
    }

    /// <summary>Job 53: claiming a done quest pays its rewards, marks it done and adds the next quest.</summary>
    [Fact]
    public void Claiming_a_quest_pays_its_reward_and_adds_the_next()
    {
        TestGame.Run(() =>
        {
            Claim_main_000();
            Assert.Equal(100, (double)player.ins.currency.gold.num);
            Assert.Equal(10, (double)player.ins.currency.diamond.num);
            Assert.Contains(Quest("quest_main_000"), player.ins.quest.done);
            Assert.False(player.ins.quest.doing.ContainsKey(Quest("quest_main_000")));
            Assert.Equal("Main 001", ui.ins.popup.quest.text_title.text);
        });
    }

    /// <summary>Jobs 53 and 54: a quest with a reward place pays only there; the popup's shortcut sails the ship to it.</summary>
    [Fact]
    public void A_quest_pays_only_at_its_reward_place_which_the_shortcut_sails_to()
    {
        TestGame.Run(() =>
        {
            Claim_main_000();
            player.ins.record.Add_num("record_item_sold");
            Refresher.UI.Invoke();
            var popup = ui.ins.popup.quest;
            Assert.False(popup.button_done.interactable);
            popup.Click_Finish();
            Assert.False(player.ins.quest.done.Contains(Quest("quest_main_001")));

            ui.ins.popup.Add_Quest(Quest("quest_main_001"));
            Engine.Run(0.5f);
            Assert.True(popup.option_place_reward.button_shortcut.activeSelf);
            popup.option_place_reward.Click_shortcut();
            Assert.Equal(data.ins.place.dic["place_harbor_000"], player.ins.ship.place);
            Engine.Run(5f);
            Assert.True(popup.button_done.interactable);
            popup.Click_Finish();
            Assert.Equal(30, (double)player.ins.currency.diamond.num);
        });
    }

    /// <summary>Job 54: a quest set in the other dimension sends the ship to the portal place first.</summary>
    [Fact]
    public void A_quest_in_the_parallel_dimension_sends_the_ship_to_the_portal()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            player.ins.character.Add_Rank();
            var option = ui.ins.popup.quest.option_task;
            option.Refresh("task", false, data.ins.place.dic["place_field_000"], false);
            option.Click_shortcut();
            Assert.Equal(data.ins.place.dic["place_special_portal"], player.ins.ship.place);
        });
    }

    /// <summary>Job 55: once every quest of a group is done, its row offers the group reward; claiming it adds the group's buff.</summary>
    [Fact]
    public void A_completed_quest_group_pays_its_reward_and_buff()
    {
        TestGame.Run(() =>
        {
            Claim_main_000();
            player.ins.record.Add_num("record_item_sold");
            player.ins.ship.Set_Place(data.ins.place.dic["place_harbor_000"], false);
            Engine.Run(5f);
            player.ins.quest.Finish_Quest(Quest("quest_main_001"), Vector3.zero);
            ui.ins.window.Open("win_rewards");
            var win = ui.ins.window.GetComponentInChildren<ui_win_rewards>();
            Assert.True(win.icon_questgroup_new.activeSelf);

            var row = win.GetComponentsInChildren<ui_win_rewards_quest_group>().Single();
            Assert.True(row.button_reward.gameObject.activeSelf);
            row.OnClick_ShowQuest();
            Assert.True(row.img_isOpened.gameObject.activeSelf);
            Assert.Equal(2, win.GetComponentsInChildren<ui_win_rewards_quest_group_cell>().Length);
            row.OnClick_GroupReward();
            Assert.Equal(80, (double)player.ins.currency.diamond.num);
            Assert.Equal(1.05f, player.ins.status.exp_mult_questgroup, 3);
            Assert.Equal("Bonus +5%", ui_win_rewards_quest.ins.text_status.text);
            Assert.False(win.icon_questgroup_new.activeSelf);
        });
    }

    /// <summary>Job 56: a record's reward is claimed from its row; the rank goes up and the surplus carries over, until the next need.</summary>
    [Fact]
    public void A_record_reward_is_claimed_once_its_need_is_met()
    {
        TestGame.Run(() =>
        {
            player.ins.record.Add_num("record_fish_success", 12);
            ui.ins.window.Open("win_rewards");
            var cell = ui.ins.window.GetComponentsInChildren<ui_win_rewards_record_cell>().Single(c => c.button_reward.interactable);
            cell.Add_Reward();
            var record = player.ins.record.Get_Dic("record_fish_success");
            Assert.Equal(10, (double)player.ins.currency.gem.num);
            Assert.Equal(1, (int)record.rank);
            Assert.Equal(2, (int)record.num);

            cell.Add_Reward();
            Assert.Equal(10, (double)player.ins.currency.gem.num);
            Assert.False(cell.button_reward.interactable);
        });
    }
}

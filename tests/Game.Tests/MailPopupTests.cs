using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Mail, rank rewards, fish collection, tutorials, journal and the popup framework (jobs 57-62).</summary>
public class MailPopupTests
{
    static ui_win_rewards_mail Mail_Page()
    {
        ui.ins.window.Open("win_rewards");
        // Passing true includes inactive objects, so the mail page is found even when its tab is
        // hidden.
        return ui.ins.window.GetComponentInChildren<ui_win_rewards_mail>(true);
    }

    /// <summary>Job 57: a mail's cell claims its reward; the list then shows empty.</summary>
    [Fact]
    public void Claiming_a_mail_adds_its_reward_and_empties_the_list() => TestGame.Run(() =>
    {
        // Gems are read from currecny, the name the data object has.
        player.ins.mail.Add(new CurNumPair(data.ins.currecny.gem, 30), "gift");
        var page = Mail_Page();
        Assert.False(page.panel_empty.activeSelf);

        // The server's welcome gift (50 gems) is in the mail too.
        foreach (var mail in player.ins.mail.list.ToList())
            ((ui_win_rewards_mail_cell)page.pool.Get_Element(mail)).Click();

        // Total is 30 from this mail plus the 50-gem welcome gift.
        Assert.Equal(80, (double)player.ins.currency.gem.num);
        Assert.Empty(player.ins.mail.list);
        Assert.True(page.panel_empty.activeSelf);
    });

    /// <summary>Job 57: a full currency keeps the mail; a claim past the cap mails the rest again.</summary>
    [Fact]
    public void A_mail_for_a_full_currency_waits_and_its_overflow_is_mailed_back() => TestGame.Run(() =>
    {
        var potion = player.ins.currency.potion;
        // Fills potions exactly to the cap, so a 3-potion mail cannot fit at all.
        potion.Add(potion.element.max - potion.num);
        player.ins.mail.Add(new CurNumPair(potion.element, 3), "hot time");
        var page = Mail_Page();
        var mail = player.ins.mail.list.Last();

        ((ui_win_rewards_mail_cell)page.pool.Get_Element(mail)).Click();
        // Gives the refusal time to raise its alert.
        Engine.Run(0.5f);
        Assert.Contains(mail, player.ins.mail.list);
        Assert.Equal("alert_addon_iap_full".get_language(), ui.ins.alert.myText.text);

        // Frees one slot of room, so the next claim takes 1 potion and 3 − 1 = 2 overflow.
        potion.Use(1);
        ((ui_win_rewards_mail_cell)page.pool.Get_Element(mail)).Click();
        Assert.Equal(potion.element.max, (double)potion.num);
        Assert.DoesNotContain(mail, player.ins.mail.list);
        // The overflow arrives as a new mail at the end of the list, carrying its own text.
        Assert.Equal(2, (double)player.ins.mail.list.Last().reward.num);
        Assert.Equal("mail_overflow".get_language(), player.ins.mail.list.Last().text);
    });

    /// <summary>Job 58: the rank page lists ranks 1-46 with their unlocks; ranks above the player's are dimmed.</summary>
    [Fact]
    public void The_rank_list_shows_each_rank_and_dims_those_not_reached() => TestGame.Run(() =>
    {
        ui.ins.window.Open("win_rewards");
        var pool = ui_win_rewards_rank.ins.pool;
        // One cell is used per rank from 1 to 46.
        Assert.Equal(46, pool.element_using_count);

        var reached = (ui_win_rewards_rank_cell)pool.Get_Element(1);
        var far = (ui_win_rewards_rank_cell)pool.Get_Element(46);
        Assert.Equal("46", far.text_rank.text);
        Assert.Equal(1f, reached.canvasGroup.alpha);
        Assert.Equal(0.3f, far.canvasGroup.alpha);
        // Takes the first rank in the listed range that has unlocks, so the check does not depend
        // on which rank that is.
        int unlocking = data.ins.rank_unlock_info.rank_contents_pair.Keys.First(r => r >= 1 && r <= 46);
        Assert.True(((ui_win_rewards_rank_cell)pool.Get_Element(unlocking)).icons_parent.childCount > 0);
    });

    /// <summary>Job 59: a caught fish's cell opens its card; fish not caught stay locked.</summary>
    [Fact]
    public void A_caught_fish_opens_its_card_from_the_collection() => TestGame.Run(() =>
    {
        var fish = data.ins.fish.dic["fish_rare_field_000"];
        player.ins.fish.Add_fish(fish, 7, false);
        ui.ins.window.Open("win_rewards");
        var page = ui.ins.window.GetComponentInChildren<ui_win_rewards_fish>(true);
        page.Set_Type((int)data_fish.Type.rare);

        var cells = page.GetComponentsInChildren<ui_win_rewards_fish_cell>();
        // All rare fish in the right dimension are locked except the one caught.
        Assert.Equal(data.ins.fish.list.Count(f => f.type == data_fish.Type.rare && f.resides_in_right_dimension) - 1, cells.Count(c => c.img_locked.activeSelf));
        cells.Single(c => !c.img_locked.activeSelf).OnClick();
        // Lets the fish card popup open before it is read.
        Engine.Run(0.1f);

        var card = ui.ins.popup.fish;
        Assert.True(card.gameObject.activeSelf);
        Assert.Equal(fish.name.get_language(), card.text_name.text);
        Assert.EndsWith(" 7", card.text_lv.text);
        Assert.Equal("text_rare", card.img_type.sprite.name);
    });

    /// <summary>Job 60: the tutorials window lists every tutorial; a cell opens its tutorial, which pages on and closes.</summary>
    [Fact]
    public void A_tutorial_pages_through_and_closes() => TestGame.Run(() =>
    {
        ui.ins.window.Open("win_tutorial");
        var cells = ui.ins.window.GetComponentsInChildren<ui_win_tutorial_cell>();
        // Cells follow the dictionary's key order, one per tutorial.
        Assert.Equal(data.ins.tutorial.dic.Keys, cells.Select(c => c.Data.name));
        cells.First(c => c.Data.name == "tutorial_skinrank").OnClick();
        Engine.Run(0.1f);
        var tutorial = ui.ins.popup.tutorial;
        Assert.True(tutorial.gameObject.activeSelf);
        Assert.Equal("tutorial_skinrank".get_language(), tutorial.text_title.text);
        Assert.Equal("tutorial_skinrank_000".get_language(), tutorial.text_info.text);
        Assert.True(tutorial.button_next.activeSelf);

        tutorial.Next();
        Assert.Equal("tutorial_skinrank_001".get_language(), tutorial.text_info.text);
        // The second page is the last one, so the close button replaces next.
        Assert.True(tutorial.button_close.activeSelf);
        Assert.True(tutorial.button_before.interactable);

        tutorial.Close();
        Engine.Run(0.1f);
        Assert.False(tutorial.gameObject.activeSelf);
    });

    /// <summary>Job 60: a rank that brings two tutorials shows each in turn, in their order, after the rank popup.</summary>
    [Fact]
    public void A_rank_with_two_tutorials_shows_each_in_turn() => TestGame.Run(() =>
    {
        var tutorials = new[] { "tutorial_special_002", "tutorial_skinrank" }.Select(n => data.ins.tutorial.dic[n]).ToList();
        // These flags change shared tutorial data. The finally block turns rank activation back
        // off so other tests keep the default.
        tutorials.ForEach(t => { t.activate_on_rank_reached = true; t.popup_rank = 2; });
        try
        {
            player.ins.character.Add_Rank();
            Engine.Run(0.1f);
            // The rank popup comes first. Dismissing it lets the queued tutorials follow in list
            // order.
            ui.ins.popup.Next();
            foreach (var t in tutorials)
            {
                Engine.Run(0.1f);
                Assert.Equal(t.name.get_language(), ui.ins.popup.tutorial.text_title.text);
                ui.ins.popup.tutorial.Close();
            }
            Engine.Run(0.1f);
            Assert.False(ui.ins.popup.tutorial.gameObject.activeSelf);
        }
        finally { tutorials.ForEach(t => t.activate_on_rank_reached = false); }
    });

    /// <summary>Job 61: a journal quest opens the journal, split into pages at {np}.</summary>
    [Fact]
    public void A_journal_entry_reads_page_by_page() => TestGame.Run(() =>
    {
        ui.ins.popup.Add_Quest(data.ins.quest.Get_Quest_Element("quest_journal_000"), ui_popup.State.isNew);
        Engine.Run(0.1f);
        var journal = ui.ins.popup.journal;
        var pages = "info_quest_journal_000".get_language().Split("{np}");
        Assert.Equal("quest_journal_000".get_language(), journal.text_title.text);
        Assert.Equal(pages[0], journal.text_contents.text);
        Assert.False(journal.prev.interactable);

        journal.Next();
        // Next on the last page stays there, so two calls still show page 2.
        journal.Next();
        Assert.Equal(pages[1], journal.text_contents.text);
        Assert.False(journal.next.interactable);
        journal.Prev();
        Assert.Equal(pages[0], journal.text_contents.text);
    });

    /// <summary>Job 62: popups show newest first; confirm dialogs answer from the top, a one-button one only by agreeing.</summary>
    [Fact]
    public void Popups_show_newest_first_and_dialogs_answer_from_the_top() => TestGame.Run(() =>
    {
        var popup = ui.ins.popup;
        popup.Add_Fish(data.ins.fish.dic["fish_nor_000"], ui_popup.State.none, 1);
        // Popups stack, so the fish added last shows first.
        popup.Add_Fish(data.ins.fish.dic["fish_nor_001"], ui_popup.State.none, 1);
        Engine.Run(0.1f);
        Assert.Equal("fish_nor_001".get_language(), popup.fish.text_name.text);
        popup.Next();
        Engine.Run(0.1f);
        Assert.Equal("fish_nor_000".get_language(), popup.fish.text_name.text);

        bool bought = false;
        // This dialog has two buttons. Its agree callback runs only when it is answered.
        ui.ins.warning.Add("warning_buy", "continue", "cancel", () => bought = true, "10");
        ui.ins.warning.Add("warning_review", "ok", () => { });
        // Close does not dismiss the one-button dialog on top; only Agree does.
        ui.ins.warning.Close();
        Assert.Equal("warning_review".get_language(), ui.ins.warning.text_info.text);
        ui.ins.warning.Agree();
        // Agreeing on top uncovers the earlier dialog, formatted with its "10" argument.
        Assert.Equal("warning_buy".get_language("10"), ui.ins.warning.text_info.text);
        ui.ins.warning.Agree();
        Assert.True(bought);
        // After both answers no dialog is open.
        Assert.False(ui.ins.warning.isOpened);
    });
}

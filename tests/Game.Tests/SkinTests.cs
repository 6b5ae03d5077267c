using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Skins: browsing, ranks, buying and equipping, the diamond and VIP stores, event shops (jobs 63-69).</summary>
public class SkinTests
{
    static data_skin_element Skin(string name) => data.ins.skin.Get_item(name);

    static T Page<T>(string window) where T : Component
    {
        ui.ins.window.Open(window);
        return ui.ins.window.GetComponentInChildren<T>();
    }

    /// <summary>Job 63: owned skins are listed first; a cell opens the skin's card, whose preview switches the camera until closed.</summary>
    [Fact]
    public void The_skin_window_lists_owned_skins_first_and_previews_one() => TestGame.Run(() =>
    {
        player.ins.skin.Add(Skin("skin_hat_001"));
        var win = Page<ui_win_skin>("win_skin");
        win.Set_Type((int)data_skin.Type.hat);
        var cells = win.cell_parent.GetComponentsInChildren<ui_win_skin_cell>();
        Assert.Equal(Skin("skin_hat_001"), cells[0].Data);
        Assert.Equal(new[] { 1f, 0.25f }, cells.Take(2).Select(c => c.canvasGroup.alpha));
        // Its rank icons: one a rank up to its rank_max, the owned rank 0 lit.
        Assert.Equal(Skin("skin_hat_001").rank_max + 1, cells[0].icon_rank.Count(i => i.gameObject.activeSelf));
        Assert.Equal(new[] { 1f, 0.25f }, cells[0].icon_rank.Take(2).Select(i => i.color.a));

        cells[0].OnClick();
        Engine.Run(0.1f);
        var card = ui.ins.popup.skin;
        Assert.Equal("skin_hat_001".get_language(), card.text_name.text);
        Assert.True(card.img_equipped.activeSelf);
        card.Click_Preview();
        Engine.Run(0.1f);
        Assert.Equal(cam.mode.preview, cam.ins.mode_now);
        Assert.Equal(Skin("skin_hat_001"), player.ins.skin.preview);

        ui.ins.popup.preview.Close();
        Engine.Run(0.1f);
        Assert.Equal(cam.mode.main, cam.ins.mode_now);
        Assert.Null(player.ins.skin.preview);
        Assert.True(card.gameObject.activeSelf);
    });

    /// <summary>Job 63: a skin type behind its rank (the scene's skill type, rank 3) keeps the open tab and says so, until the rank is reached.</summary>
    [Fact]
    public void A_locked_skin_type_keeps_the_open_tab() => TestGame.Run(() =>
    {
        var win = Page<ui_win_skin>("win_skin");
        Scene.Command("ui_win_skin.Set_Type 4");
        Engine.Run(0.5f);
        Assert.Equal("alert_skin_notyet".get_language(), ui.ins.alert.myText.text);
        Assert.Equal(data_skin.Type.hat, win.cell_parent.GetComponentInChildren<ui_win_skin_cell>().Data.type);

        while (player.ins.character.rank < 3) player.ins.character.Add_Rank();
        Scene.Command("ui_win_skin.Set_Type 4");
        Assert.Equal(data_skin.Type.skill, win.cell_parent.GetComponentInChildren<ui_win_skin_cell>().Data.type);
    });

    /// <summary>Job 64: a confirmed upgrade pays its gems and raises the skin's rank and its type's stat.</summary>
    [Fact]
    public void Upgrading_a_skin_rank_pays_gems_and_raises_the_stat() => TestGame.Run(() =>
    {
        var hair = Skin("skin_hair_001");
        player.ins.skin.Add(hair);
        player.ins.currency.gem.Add(500);
        float stat = player.ins.skin.Get_Stat(data_skin.Type.hair).multSum;
        var cell = Page<ui_win_skinrank>("win_skinrank").GetComponentInChildren<ui_win_skinrank_cell>();
        Assert.Equal(hair, cell.skin);

        cell.Click_Upgrade();
        ui.ins.warning.Agree();
        Assert.Equal(1, player.ins.skin.Get_Rank(hair));
        Assert.Equal(450, (double)player.ins.currency.gem.num);
        Assert.True(player.ins.skin.Get_Stat(data_skin.Type.hair).multSum > stat);
    });

    /// <summary>Job 64: without the gems, or at the top rank, the rank stays.</summary>
    [Fact]
    public void A_skin_rank_stays_without_gems_or_at_its_top() => TestGame.Run(() =>
    {
        var hair = Skin("skin_hair_001");
        player.ins.skin.Add(hair);
        var win = Page<ui_win_skinrank>("win_skinrank");
        win.GetComponentInChildren<ui_win_skinrank_cell>().Click_Upgrade();
        ui.ins.warning.Agree();
        Engine.Run(0.5f);
        Assert.Equal(0, player.ins.skin.Get_Rank(hair));
        Assert.Equal("alert_no_currency".get_language(), ui.ins.alert.myText.text);

        player.ins.currency.gem.Add(50 + 100 + 200);
        for (int i = 0; i < 3; i++) { win.GetComponentInChildren<ui_win_skinrank_cell>().Click_Upgrade(); ui.ins.warning.Agree(); }
        Assert.Equal(hair.rank_max, player.ins.skin.Get_Rank(hair));
        Assert.True(win.obj_noSkin.activeSelf);
        player.ins.skin.Upgrade(hair);
        Assert.Equal(hair.rank_max, player.ins.skin.Get_Rank(hair));
    });

    /// <summary>Job 65: the skin card buys a skin for its price after confirming, then equips it.</summary>
    [Fact]
    public void A_skin_card_buys_then_equips_the_skin() => TestGame.Run(() =>
    {
        player.ins.skin.Add(Skin("skin_hat_000"));
        player.ins.currency.diamond.Add(300);
        ui.ins.popup.Add_Skin(Skin("skin_hat_001"), ui_popup_skin.State.buy);
        Engine.Run(0.1f);
        var card = ui.ins.popup.skin;
        Assert.True(card.button_buy.activeSelf);

        card.Click_Buy();
        ui.ins.warning.Agree();
        Assert.Equal(0, (double)player.ins.currency.diamond.num);
        Assert.Contains(Skin("skin_hat_001"), player.ins.skin.list);
        Assert.True(card.button_equip.activeSelf);

        card.Click_Equip();
        Assert.Equal(Skin("skin_hat_001"), player.ins.skin.selected[data_skin.Type.hat]);
        Assert.True(card.img_equipped.activeSelf);
    });

    /// <summary>Job 65: without the price the skin is not bought; a card opened to view offers no buying.</summary>
    [Fact]
    public void A_skin_is_not_bought_without_its_price_or_from_a_view_only_card() => TestGame.Run(() =>
    {
        ui.ins.popup.Add_Skin(Skin("skin_hat_001"), ui_popup_skin.State.buy);
        Engine.Run(0.1f);
        ui.ins.popup.skin.Click_Buy();
        ui.ins.warning.Agree();
        Engine.Run(0.5f);
        Assert.Equal("alert_no_currency".get_language(), ui.ins.alert.myText.text);
        Assert.DoesNotContain(Skin("skin_hat_001"), player.ins.skin.list);

        ui.ins.popup.Add_Skin(Skin("skin_hat_001"), ui_popup_skin.State.none);
        Engine.Run(0.1f);
        Assert.False(ui.ins.popup.skin.button_buy.activeSelf);
    });

    /// <summary>Job 66: on connecting the store stocks the unowned diamond skins; a slot sells its skin, and an early refill costs 50 diamonds.</summary>
    [Fact]
    public void The_diamond_store_sells_its_skins_and_refills_for_diamonds() => TestGame.Run(() =>
    {
        Assert.True(addon.ins.www.isConnected);
        player.ins.currency.diamond.Add(1000);
        var shop = Page<ui_win_shop_special>("shop");
        Assert.True(shop.obj_store.activeSelf);
        Assert.Equal(new[] { "skin_hat_001", "skin_rod_001" }, player.ins.www.skin_store.Select(s => s.name).OrderBy(n => n));

        shop.button_store_skins[0].Click();
        Engine.Run(0.1f);
        ui.ins.popup.skin.Click_Buy();
        ui.ins.warning.Agree();
        Assert.Contains(player.ins.www.skin_store[0], player.ins.skin.list);
        Assert.False(shop.button_store_skins[0].button.interactable);

        double diamonds = player.ins.currency.diamond.num;
        player.ins.www.store_refill();
        ui.ins.warning.Agree();
        Assert.Equal(diamonds - player_www.STORE_DIAMOND_REFILL, (double)player.ins.currency.diamond.num);
    });

    /// <summary>Job 67: the VIP skin shows its card until enough daily rewards were claimed, then is granted.</summary>
    [Fact]
    public void The_VIP_skin_is_granted_after_its_login_days() => TestGame.Run(() =>
    {
        var vip = Page<ui_win_shop_special_vip_skin>("shop");
        player.ins.www.daily_date_num = 2;
        Refresher.UI.Invoke();
        Assert.True(vip.obj_need.activeSelf);
        vip.Click();
        Engine.Run(0.1f);
        Assert.True(ui.ins.popup.skin.gameObject.activeSelf);
        Assert.DoesNotContain(Skin("skin_hat_002"), player.ins.skin.list);

        player.ins.www.daily_date_num = 3;
        vip.Click();
        Assert.Contains(Skin("skin_hat_002"), player.ins.skin.list);
        Assert.False(vip.panel.activeSelf);
        Assert.False(vip.text_daily_done.gameObject.activeInHierarchy);
    });

    /// <summary>Job 68: the active event's shop sells its skin for event currency and a potion for 500 of it; the bundle offer goes once all are owned.</summary>
    [Fact]
    public void The_event_shop_sells_its_skin_and_potions_for_event_currency() => TestGame.Run(() =>
    {
        var events = player.ins.currency.Get_dic("cur_event_000");
        events.Add(2500);
        var shop = Page<ui_win_events_skin>("win_events");
        Assert.True(shop.obj_iap.activeSelf);

        shop.GetComponentInChildren<ui_win_events_skin_cell>().OnClick();
        Engine.Run(0.1f);
        ui.ins.popup.skin.Click_Buy();
        ui.ins.warning.Agree();
        Assert.Contains(Skin("skin_body_001"), player.ins.skin.list);
        Assert.False(shop.obj_iap.activeSelf);
        Assert.False(shop.text_iap_info.gameObject.activeInHierarchy);

        double potions = player.ins.currency.potion.num;
        shop.Click_potion();
        ui.ins.warning.Agree();
        Assert.Equal(0, (double)events.num);
        Assert.Equal(potions + 1, (double)player.ins.currency.potion.num);
    }, time: in_event_000);

    // GAME_SERVER_TIME inside each event's window (events_000 January to May, events_002 July to December).
    const string in_event_000 = "2030-03-01T09:00:00Z", in_event_002 = "2030-08-01T09:00:00Z";

    /// <summary>Event 002's page in the events window, as it shows while event 002 runs.</summary>
    static ui_win_events_002 Event_002() => Page<ui_win_events_002>("win_events");

    /// <summary>Job 69: event 002 gives its skin and 10 potions once.</summary>
    [Fact]
    public void Event_002_gives_its_skin_and_ten_potions() => TestGame.Run(() =>
    {
        var page = Event_002();
        double potions = player.ins.currency.potion.num;
        page.Click_Skin();
        Assert.Contains(Skin("skin_rod_001"), player.ins.skin.list);
        Assert.Equal(potions + 10, (double)player.ins.currency.potion.num);
        Assert.False(page.button_skin.interactable);
        page.Click_Skin();
        Assert.Equal(potions + 10, (double)player.ins.currency.potion.num);
    }, time: in_event_002);

    /// <summary>Job 69: without room for 10 potions neither the skin nor the potions are given.</summary>
    [Fact]
    public void Event_002_gives_nothing_without_room_for_the_potions() => TestGame.Run(() =>
    {
        var potion = player.ins.currency.potion;
        potion.Add(potion.element.max - 5 - potion.num);
        Event_002().Click_Skin();
        Assert.DoesNotContain(Skin("skin_rod_001"), player.ins.skin.list);
        Assert.Equal(potion.element.max - 5, (double)potion.num);
    }, time: in_event_002);
}

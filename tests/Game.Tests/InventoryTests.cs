using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// Some catches are given with position null and others with Vector3.zero. Every item name used
/// here must exist in the item data, or the test fails at the lookup.
/// </summary>
public class InventoryTests
{
    static data_item_element Item(string name) => data.ins.item.Get_element(name, true);
    static string Alert => ui.ins.alert.myText.text;

    /// <summary>Job 33: catches land in the bag, a stackable one on its stack, and the bag count shows it.</summary>
    [Fact]
    public void Caught_items_fill_the_bag()
    {
        TestGame.Run(() =>
        {
            // Stacking mastery at level 1 lets item_000 stack. item_001 takes a new slot each
            // time, so the bag count follows slots, not catches.
            player.ins.mastery.dic["mastery_inven_stack"] = 1;
            player.ins.inven.Add(Item("item_000"), Vector3.zero);
            player.ins.inven.Add(Item("item_000"), Vector3.zero);
            player.ins.inven.Add(Item("item_001"), Vector3.zero);
            Refresher.UI.Invoke();
            Assert.Equal(2, player.ins.inven.item_list.Count);
            // Two item_000 catches share one slot, so the bag holds 2 slots and the stack holds 2.
            Assert.Equal(2, player.ins.inven.Get_num(Item("item_000")));
            var bottom = Object.FindObjectOfType<ui_bottom>();
            // "2 / 6" reads used slots over bag size. Six slots is the cap the next test fills.
            Assert.Equal("2 / 6", bottom.text_inven_size.text);
            Assert.False(bottom.icon_invenFull.activeSelf);
        });
    }

    /// <summary>Job 33's cap: a full bag takes no new slot, but a stack with room still grows.</summary>
    [Fact]
    public void A_full_bag_refuses_new_items()
    {
        TestGame.Run(() =>
        {
            player.ins.mastery.dic["mastery_inven_stack"] = 1;
            player.ins.inven.Add(Item("item_000"), Vector3.zero);
            // item_000 takes 1 slot and five item_001 fill the other 5. The sixth item_001 is
            // refused and raises the alert.
            for (int i = 0; i < 6; i++) player.ins.inven.Add(Item("item_001"), Vector3.zero);
            Assert.Equal(6, player.ins.inven.item_list.Count);
            Assert.Equal("Your bag is full.", Alert);
            // With no free slot left, item_000 still goes onto its existing stack, growing it to
            // 2.
            player.ins.inven.Add(Item("item_000"), Vector3.zero);
            Assert.Equal(2, player.ins.inven.Get_num(Item("item_000")));
            Refresher.UI.Invoke();
            Assert.True(Object.FindObjectOfType<ui_bottom>().icon_invenFull.activeSelf);
        });
    }

    /// <summary>Job 34: at a harbor one item, then all the rest, are sold for their rewards.</summary>
    [Fact]
    public void Items_sell_at_a_harbor()
    {
        TestGame.Run(() =>
        {
            // Auto-lock is on by default and locks new stackable catches. Turning it off keeps
            // item_000 sellable here.
            player.ins.inven.autolock = false;
            player.ins.inven.Add(Item("item_000"), Vector3.zero);
            player.ins.inven.Add(Item("item_001"), Vector3.zero);
            player.ins.inven.Add(Item("item_001"), Vector3.zero);
            Sail("place_harbor_000");
            Assert.True(Object.FindObjectOfType<ui_bottom>().icon_harbor.activeSelf);
            player.ins.inven.Sell(player.ins.inven.item_list[0], Vector3.zero, true);
            // Selling the single item_000 alone gives 20 gold.
            Assert.Equal(20, (double)player.ins.currency.gold.num);
            player.ins.inven.Sell_All_Button_Clicked(Vector3.zero, true);
            Assert.Empty(player.ins.inven.item_list);
            // The total is 20 plus 100 from the two item_001. Only this sell-all brings the 10
            // gems.
            Assert.Equal(120, (double)player.ins.currency.gold.num);
            Assert.Equal(10, (double)player.ins.currency.gem.num);
            // The record counts items, not slots: one item_000 plus two item_001 make 3.
            Assert.Equal(3, player.ins.record.Get_num("record_item_sold"));
        });
    }

    /// <summary>Job 34's gate: away from a harbor nothing is sold and the alert names the price.</summary>
    [Fact]
    public void Items_do_not_sell_away_from_a_harbor()
    {
        TestGame.Run(() =>
        {
            player.ins.inven.Add(Item("item_001"), Vector3.zero);
            Sail("place_field_000");
            player.ins.inven.Sell(player.ins.inven.item_list[0], Vector3.zero, true);
            Assert.Contains("50", Alert);
            player.ins.inven.Sell_All_Button_Clicked(Vector3.zero, true);
            Assert.Contains("50", Alert);
            Assert.Single(player.ins.inven.item_list);
            // Both refused sells leave gold at its starting 0 and the item in the bag.
            Assert.Equal(0, (double)player.ins.currency.gold.num);
        });
    }

    /// <summary>Job 35: a locked item is kept at the harbor; auto-lock locks new stackable catches; both flags are saved.</summary>
    [Fact]
    public void Locked_items_are_kept_and_the_locks_are_saved()
    {
        // Boot keeps the save folder, unlike Run, so the same folder can be booted again after
        // quitting. Done in finally removes it even if an assert fails.
        var dir = TestGame.Boot();
        try
        {
            player.ins.inven.Add(Item("item_000"), Vector3.zero);
            // Auto-lock is still on, so this first stackable catch arrives locked.
            Assert.True(player.ins.inven.item_list[0].locked);
            player.ins.inven.autolock = false;
            player.ins.inven.Add(Item("item_001"), Vector3.zero);
            // Auto-lock is now off, so this item_001 is locked by hand. The next item_001 stays
            // unlocked.
            player.ins.inven.item_list[1].Set_Locked();
            player.ins.inven.Add(Item("item_001"), Vector3.zero);
            Sail("place_harbor_000");
            player.ins.inven.Sell(player.ins.inven.item_list[0], Vector3.zero, true);
            Assert.Equal("This item is locked.", Alert);
            // Sell-all skips locked items and leaves their 2 slots.
            player.ins.inven.Sell_All_Button_Clicked(Vector3.zero, true);
            Assert.Equal(2, player.ins.inven.item_list.Count);
            // Quitting writes the save; booting the same folder reads it back.
            Scene.Command("quit");

            TestGame.Boot(dir);
            Assert.False(player.ins.inven.autolock);
            // Both the auto-lock setting and each item's lock flag survive the restart.
            Assert.True(player.ins.inven.item_list.TrueForAll(i => i.locked));
        }
        finally { TestGame.Done(dir); }
    }

    /// <summary>Job 36: a workshop takes the items its craft needs; finishing the level lengthens the place's charge.</summary>
    [Fact]
    public void A_craft_takes_its_items_and_levels_up()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            for (int i = 0; i < 2; i++) player.ins.inven.Add(Item("item_000"), Vector3.zero);
            Sail("place_special_000");
            var craft = player.ins.craft.Get_element("craft_special_000");
            // At a workshop, Sell hands the item to the craft instead of selling it for gold.
            player.ins.inven.Sell(player.ins.inven.item_list[0], Vector3.zero, true);
            player.ins.inven.Sell(player.ins.inven.item_list[0], Vector3.zero, true);
            Assert.Empty(player.ins.inven.item_list);
            Assert.Equal(1, (int)craft.lv);
            // Finishing the craft level changes the place's charge time to 450.
            Assert.Equal(450, data.ins.place.dic["place_special_000"].charge_time_now());
        });
    }

    /// <summary>Job 36's gate: an item the craft does not need is refused and kept.</summary>
    [Fact]
    public void A_craft_refuses_items_it_does_not_need()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            player.ins.inven.Add(Item("item_001"), Vector3.zero);
            Sail("place_special_000");
            player.ins.inven.Sell(player.ins.inven.item_list[0], Vector3.zero, true);
            Assert.Equal("This item is not needed.", Alert);
            Assert.Single(player.ins.inven.item_list);
        });
    }

    /// <summary>Job 37: at place_special_002 an item is traded for mastery once confirmed, using the charge.</summary>
    [Fact]
    public void An_item_trades_for_mastery_at_place_special_002()
    {
        TestGame.Run(() =>
        {
            player.ins.character.Add_Rank();
            player.ins.inven.Add(Item("item_001"), Vector3.zero);
            player.ins.inven.Add(Item("item_001"), Vector3.zero);
            Sail("place_special_002");
            var shop = map.ins.GetComponentInChildren<prefab_place_special_002>();
            Assert.Equal("50<size=30>%</size>", shop.text_ready.text);
            // At this place Sell only opens the trade dialog. The item stays in the bag until the
            // dialog is agreed.
            player.ins.inven.Sell(player.ins.inven.item_list[0], Vector3.zero, true);
            Assert.Equal(2, player.ins.inven.item_list.Count);
            ui.ins.warning.Agree();
            // The trade spends the charge, so the countdown starts again.
            Assert.Equal("00:02:00", shop.text_time.text);
            Assert.Equal(28, (double)player.ins.currency.mastery.num);
            Assert.Single(player.ins.inven.item_list);
            Assert.Equal(1, player.ins.record.Get_num("record_place_special_002"));
            player.ins.inven.Sell(player.ins.inven.item_list[0], Vector3.zero, true);
            // Without a charge the trade is refused outright and no dialog opens.
            Assert.Equal("Not charged yet.", Alert);
            Assert.False(ui.ins.warning.isOpened);
        });
    }

    /// <summary>Job 38: two potions buy one auto-sell charge after the confirmation; arriving at a harbor, the charge sells the bag.</summary>
    [Fact]
    public void Potions_buy_autosell_charges()
    {
        TestGame.Run(() =>
        {
            ui.ins.window.Open("win_autoMove");
            Scene.Command("ui_win_autoMove.OnClick_Add_Autosell");
            ui.ins.warning.Agree();
            // Two potions bought one charge. The 3 left mean the game starts with 5 potions.
            Assert.Equal(1, (double)player.ins.currency.autosell.num);
            Assert.Equal(3, (double)player.ins.currency.potion.num);
            player.ins.inven.Add(Item("item_001"), null);
            // Arriving at a harbor with a charge sells the whole bag and uses up the charge.
            Sail("place_harbor_000");
            Assert.Empty(player.ins.inven.item_list);
            Assert.Equal(0, (double)player.ins.currency.autosell.num);
        });
    }

    /// <summary>Job 38's gates: too few potions, or a full auto-sell stock, buy nothing.</summary>
    [Fact]
    public void Autosell_charges_need_potions_and_room()
    {
        TestGame.Run(() =>
        {
            // Adding 50 charges fills the auto-sell stock, so the buy below is refused as full.
            player.ins.currency.autosell.Add(50);
            ui.ins.window.Open("win_autoMove");
            Scene.Command("ui_win_autoMove.OnClick_Add_Autosell_fast");
            Assert.Equal("Currency is full.", Alert);
            // Using 4 of the starting 5 potions leaves 1, which is below the price of a charge.
            player.ins.currency.potion.Use(4);
            player.ins.currency.autosell.Use(50);
            Scene.Command("ui_win_autoMove.OnClick_Add_Autosell_fast");
            Assert.Equal("Not enough currency.", Alert);
            // Neither refusal spends anything: charges stay at 0 and potions at 1.
            Assert.Equal(0, (double)player.ins.currency.autosell.num);
            Assert.Equal(1, (double)player.ins.currency.potion.num);
        });
    }

    /// <summary>Job 39: the exchange button spends gems for a potion once confirmed.</summary>
    [Fact]
    public void A_currency_exchanges_for_another()
    {
        TestGame.Run(() =>
        {
            player.ins.currency.gem.Add(15);
            ui.ins.window.Open("shop");
            Scene.Command("ui_currency_exchange.Click_Button");
            ui.ins.warning.Agree();
            // Ten gems buy one potion: 15 − 10 = 5 gems, and 5 + 1 = 6 potions.
            Assert.Equal(5, (double)player.ins.currency.gem.num);
            Assert.Equal(6, (double)player.ins.currency.potion.num);
        });
    }

    /// <summary>Job 39's refusals: too few gems, or a full target, spend nothing.</summary>
    [Fact]
    public void An_exchange_needs_the_price_and_room()
    {
        TestGame.Run(() =>
        {
            player.ins.currency.gem.Add(5);
            ui.ins.window.Open("shop");
            Scene.Command("ui_currency_exchange.Click_Button");
            ui.ins.warning.Agree();
            Assert.Equal("Not enough currency.", Alert);
            player.ins.currency.gem.Add(10);
            // Gems are back at 15. Potions reach 5 + 94 = 99, which leaves no room for the
            // exchange.
            player.ins.currency.potion.Add(94);
            Scene.Command("ui_currency_exchange.Click_Button");
            ui.ins.warning.Agree();
            Assert.Equal("Full!", Alert);
            // The refused exchange keeps all 15 gems.
            Assert.Equal(15, (double)player.ins.currency.gem.num);
        });
    }
}

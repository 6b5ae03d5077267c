using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class CoreTests
{
    class IntCell : SimplePool_element<int> { }

    [Fact]
    public void Numbers_and_times_show_in_the_UI_formats()
    {
        Assert.Equal("999", stringFormat.bigNum_toString(999.7));
        Assert.Equal("1.23K", stringFormat.bigNum_toString(1234.0));
        Assert.Equal("5.6M", stringFormat.bigNum_toString(5600000.0));
        Assert.Equal("1aa", stringFormat.bigNum_toString(1e15));
        Assert.Equal("1.5K", 1500.bigNum_toString());
        Assert.Equal("01:02:05", stringFormat.sec_toTime(3725));
        Assert.Equal("62:05", stringFormat.sec_toTime(3725, false));
        Assert.Equal("1d 1h", stringFormat.sec_toTime_short(90000));
        Assert.Equal("1h 2m", stringFormat.sec_toTime_short(3720));
        Assert.Equal("3 / 6", stringFormat.compare_now_max(3, 6, true));
        Assert.Equal("<red>6</red> / 6", stringFormat.compare_now_max(6, 6, true));
    }

    [Fact]
    public void A_pool_reused_across_two_lists_shows_one_cell_per_item()
    {
        Engine.Reset();
        var prefab = new GameObject("cell");
        prefab.AddComponent<IntCell>();
        var parent = new GameObject("parent").transform;
        var pool = new SimplePool<int>(prefab, parent, false);

        pool.Use_withList(new List<int> { 1, 2, 3 });
        Assert.Equal(3, pool.element_using_count);
        Assert.Equal(3, parent.childCount);

        pool.Use_withList(new List<int> { 7 });
        Assert.Equal(1, pool.element_using_count);
        Assert.Equal(3, parent.childCount);
        Assert.True(pool.Get_Element(7).gameObject.activeSelf);
        Assert.Null(pool.Get_Element(2));
        int shown = 0;
        foreach (Transform child in parent) if (child.gameObject.activeSelf) shown++;
        Assert.Equal(1, shown);

        pool.Add_Use(8);
        Assert.Equal(2, pool.element_using_count);
        pool.Get_Element(7).Destroy();
        Assert.Equal(1, pool.element_using_count);
        Assert.Null(pool.Get_Element(7));
        Assert.Equal(8, pool.Get_Element(8).Data);
        Engine.Reset();
    }

    [Fact]
    public void A_currency_stops_at_its_cap_and_the_rest_goes_to_mail()
    {
        var dir = TestGame.Boot();
        try
        {
            var gem = player.ins.currency.gem;
            double max = gem.element.max;
            gem.Add(max + 100);
            Assert.Equal(max, (double)gem.num);
            Assert.True(player.ins.currency.Can_Use(new CurNumPair(gem.element, max)));
            Assert.False(player.ins.currency.Can_Use(new CurNumPair(gem.element, max + 1)));

            player.ins.currency.Use(new CurNumPair(gem.element, 30));
            Assert.Equal(max - 30, (double)gem.num);
            Assert.False(player.ins.currency.Can_Add(new CurNumPair(gem.element, 31)));

            int mails = player.ins.mail.list.Count;
            player.ins.currency.Add_Mail(new CurNumPair(gem.element, 50), null, false, "mail_overflow");
            Assert.Equal(max, (double)gem.num);
            Assert.Equal(mails + 1, player.ins.mail.list.Count);
            Assert.Equal(20, (double)player.ins.mail.list[mails].reward.num);
        }
        finally { TestGame.Done(dir); }
    }

    [Fact]
    public void A_rank_up_raises_the_rank_and_queues_its_popups()
    {
        var dir = TestGame.Boot();
        try
        {
            int rank = player.ins.character.base_rank;
            int popups = ui.ins.popup.list.Count;
            player.ins.character.Add_Rank();
            Assert.Equal(rank + 1, (int)player.ins.character.base_rank);
            Assert.Equal(rank + 1, (int)player.ins.character.rank);
            Assert.Equal(popups + 2, ui.ins.popup.list.Count);
        }
        finally { TestGame.Done(dir); }
    }

    [Fact]
    public void A_save_loaded_back_keeps_every_part()
    {
        var dir = TestGame.Boot();
        try
        {
            var p = player.ins;
            p.character.Add_Rank();
            p.character.Add_Exp(p.character.exp_need * 1.5f);
            p.currency.gold.Add(1234);
            var fish = data.ins.fish.dic["fish_nor_000"];
            p.fish.Add_fish(fish, 7, false);
            var skin = data.ins.skin.list[0];
            p.skin.Add(skin);
            p.dimension.open_portal();
            var harbor = data.ins.place.dic["place_harbor_000"];
            p.ship.Set_Place(harbor, false);
            Engine.Run(600f);
            Assert.True(p.ship.isPlace(harbor));
            Assert.True(p.farm.reward_canGet);
            p.farm.Get_reward(Vector3.zero);
            double farm_need = p.farm.reward_time_need;

            int lv = p.character.lv, rank = p.character.base_rank;
            float exp = p.character.exp;
            double gold = p.currency.gold.num;
            int turret = p.turret.Length;
            p.Save();

            TestGame.Boot(dir);
            p = player.ins;
            Assert.Equal(lv, (int)p.character.lv);
            Assert.Equal(rank, (int)p.character.base_rank);
            Assert.Equal(exp, (float)p.character.exp, 3);
            Assert.Equal(gold, (double)p.currency.gold.num);
            Assert.Equal(7, p.fish.get_fish_bestrecord("fish_nor_000"));
            Assert.Equal(7, (int)p.fish.bestRecord);
            Assert.Contains(skin, p.skin.list);
            Assert.Equal(skin, p.skin.selected[skin.type]);
            Assert.True(p.dimension.dimension_door_active);
            Assert.Equal(1, (int)p.dimension.current_dimension_difficulty);
            Assert.True(p.ship.isPlace(harbor));
            Assert.Equal(turret, p.turret.Length);
            Assert.InRange(p.farm.reward_time_need, farm_need - 5, farm_need);
        }
        finally { TestGame.Done(dir); }
    }
}

using UnityEngine;
using Xunit;

public class CoreTests
{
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
            // Six hundred seconds of game time let the voyage to the harbor end and make the farm
            // reward collectable before saving, as the next two asserts require.
            Engine.Run(600f);
            Assert.True(p.ship.isPlace(harbor));
            Assert.True(p.farm.reward_canGet);
            p.farm.Get_reward(Vector3.zero);
            // Read after collecting, so it is the wait for the next reward.
            double farm_need = p.farm.reward_time_need;

            int lv = p.character.lv, rank = p.character.base_rank;
            float exp = p.character.exp;
            double gold = p.currency.gold.num;
            int turret = p.turret.Length;
            p.Save();

            // Booting again from the same directory reloads the save written just above.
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
            // The remaining farm time may shrink by up to 5 seconds across the save and reload,
            // but it must never grow.
            Assert.InRange(p.farm.reward_time_need, farm_need - 5, farm_need);
        }
        finally { TestGame.Done(dir); }
    }
}

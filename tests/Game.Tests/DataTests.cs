using Xunit;

public class DataTests
{
    /// <summary>
    /// The scene's data hub loads the tables in Awake; fishing finds a field's boss and the
    /// currencies by name.
    /// </summary>
    [Fact]
    public void The_scene_loads_the_tables_that_fishing_looks_up()
    {
        TestGame.Run(() =>
        {
            var field = (data_place_element_field)data.ins.place.dic["place_field_000"];
            Assert.Equal("fish_boss_field_000", field.fish_boss.name);
            Assert.Equal(data_fish.Type.boss, field.fish_boss.type);

            Assert.Same(data.ins.currecny.dic["cur_gold"], data.ins.currecny.gold);
            Assert.Equal("gold", data.ins.currecny.gold.name_withoutPrefix);
        });
    }
}

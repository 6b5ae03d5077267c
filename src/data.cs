using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hub of the static game tables. Awake loads every table from Resources, so it must run before
/// any Start (map, Main and player.Load read the tables).
/// </summary>
public class data : MonoBehaviour
{
    public static data ins;

    public data_setting setting;
    public data_currency currecny;
    public data_quest quest;
    public data_place place;
    public data_skill skill;
    public data_fish fish;
    public data_iap iap;
    public data_skin skin;
    public data_mastery mastery;
    public data_tutorial tutorial;
    public data_rank_unlock_info_holder rank_unlock_info;
    public data_item item;
    public data_hidden hidden;
    public data_record record;
    public data_relic relic;
    public data_farm farm;
    public data_enhance enhance;
    /// <summary>
    /// Sprites set in the scene, looked up by name.
    /// </summary>
    public data_sprite sprite = new data_sprite();
    public data_npc npc;
    public data_events events;
    public data_cutscene cutscene;
    public data_craft craft;

    private void Awake()
    {
        if (ins == null) ins = this;
        else
        {
            Destroy(this);
            return;
        }

        setting = Resources.Load<data_setting>("SO/setting/setting");

        currecny = new data_currency();
        currecny.Set_Dic();
        quest = new data_quest();
        quest.Set_Dic();
        place = new data_place();
        place.Set_Dic();
        skill = new data_skill();
        skill.Set_Dic();
        fish = new data_fish();
        fish.Set_Dic();
        iap = new data_iap();
        iap.LoadAll();
        skin = new data_skin();
        skin.Set_Dic();
        mastery = new data_mastery();
        mastery.Set_Dic();
        tutorial = new data_tutorial();
        tutorial.Set_Dic();
        item = new data_item();
        item.Load();
        hidden = new data_hidden();
        hidden.LoadAll();
        record = new data_record();
        record.Set_Dic();
        relic = new data_relic();
        relic.LoadAll();
        farm = new data_farm();
        farm.LoadAll();
        enhance = new data_enhance();
        enhance.LoadAll();
        npc = new data_npc();
        npc.Set_Dic();
        events = new data_events();
        events.LoadAll();
        cutscene = new data_cutscene();
        cutscene.LoadAll();
        craft = new data_craft();
        craft.LoadAll();

        // A scene list deserialises as empty, never null.
        if (sprite.list == null) sprite.list = new List<Sprite>();
        sprite.Set_Dic();
    }
}

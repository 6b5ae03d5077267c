using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Unity's part: the scene the game's scripts were wired into, built in code, and typed commands
/// that stand in for its buttons.
/// </summary>
public static class Scene
{
    static readonly Assembly game_assembly = typeof(Main).Assembly;
    // Switched on in this order, so Main and data wake first.
    static readonly Type[] hubs = { typeof(Main), typeof(data), typeof(addon), typeof(player), typeof(ui), typeof(game), typeof(anim), typeof(sound), typeof(cam), typeof(map), typeof(godmod) };
    // The one component of each type that has a static ins.
    static readonly Dictionary<Type, Component> singles = new Dictionary<Type, Component>();
    static readonly List<Component> made = new List<Component>();
    static Server.GameServer server;
    // A GAME_HOSTS given at the start points the game there (elsewhere, or nowhere to play offline) instead of at the stand-in server.
    static readonly string hosts_given = Environment.GetEnvironmentVariable("GAME_HOSTS");
    static readonly string resources = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

    /// <summary>
    /// Builds everything switched off and filled, then switches the hubs on, so that Awake and
    /// OnEnable find their fields set, as in a loaded scene.
    /// </summary>
    public static void Build()
    {
        singles.Clear();
        made.Clear();
        foreach (var t in hubs)
        {
            var go = new GameObject(t.Name);
            go.SetActive(false);
            singles[t] = go.AddComponent(t);
        }
        ((Main)singles[typeof(Main)]).BuildOptions = Resources.Load<BuildHelper_Asset>("BuildOptions");
        // Job 59: the fish card's type labels, held by data's sprite list in the scene.
        ((data)singles[typeof(data)]).sprite.list = Enum.GetNames(typeof(data_fish.Type)).Select(n => Resources.Load<Sprite>("text_" + n)).ToList();
        // data loads its tables in Awake; the slot counts below read them.
        foreach (var t in hubs.Take(2)) { Fill(singles[t], singles[t].transform, new List<Component>(), 0); singles[t].gameObject.SetActive(true); }

        // Turrets (fights, gold page): one part per turret slot of the settings.
        int turrets = data.ins.setting.turret.Length;
        var p = (player)singles[typeof(player)];
        var g = (game)singles[typeof(game)];
        var a = (anim)singles[typeof(anim)];
        var cm = (cam)singles[typeof(cam)];
        p.turret = Slots<player_turret>(p, "turret", turrets);
        g.turret = Slots<game_turret>(g, "turret", turrets);
        a.turret = Slots<anim_turret>(a, "turret", turrets);
        // addon.facebook looks for its component on addon's own GameObject.
        singles[typeof(addon)].gameObject.AddComponent<addon_facebook>();
        // Back button (job 7): the Escape key is read by a part on the game's object that no field names.
        g.gameObject.AddComponent<game_input_esc>();
        // Rewards fly from world points through Camera.main (ui_effect): the main camera's object holds it.
        cm.cam_main = Child("cam_main", cm.transform);
        cm.cam_main.AddComponent<Camera>();
        // Job 23: the main camera plays a pooled touch particle where the screen is pressed.
        cm.cam_main.AddComponent<cam_touchEffect>().prefab = Prefab<ParticleSystem>("touch_particle");

        foreach (var c in singles.Values.ToList()) Fill(c, c.transform, new List<Component>(), 0);
        // Daily and VIP daily reward (job 78): the rewards the scene held on player_www.
        p.www.daily_reward.Add(new CurNumPair(data.ins.currecny.diamond, 20)); p.www.daily_vip_reward.Add(new CurNumPair(data.ins.currecny.diamond, 100));
        // Periodic clean-up (job 6): the scene leaves the optional debug memory logger empty, so a clean-up saves the game.
        ((addon)singles[typeof(addon)]).gc.memoryLogger = null;
        // Balloon (job 17): it enters at pos_start, roams between the roam bounds and leaves at pos_end; equal bounds would never move it on.
        g.balloon.pos_start = -6; g.balloon.pos_end = 6; g.balloon.pos_roam_min = -3; g.balloon.pos_roam_max = 3;
        // Struggle hints (job 19): the tutorial each hint opens.
        var tuto = data.ins.tutorial.dic; g.helper.tuto_autoFail = tuto["tutorial_help_autoFail"]; g.helper.tuto_charge_low = tuto["tutorial_help_charge_low"]; g.helper.tuto_hard = tuto["tutorial_help_hard"]; g.helper.tuto_needMove = tuto["tutorial_help_needMove"];
        // Catching a fish: tap damage numbers and rewards flying to their counters are cells made from prefabs.
        var u = (ui)singles[typeof(ui)];
        u.fishDmg.prefab = Prefab<ui_fishDmg_cell>("fishDmg_cell");
        u.effect.prefab = Prefab<ui_effect_cell>("effect_cell");
        // Job 98: a reward flies up to 10 icons from a pool of 20 cells, which wait hidden until they fly (ui_effect shows a cell to play it).
        u.effect.play_max = 10; u.effect.pool_max = 20; u.effect.prefab.SetActive(false);
        // Bottom tab (jobs 7, 27, 28, 30): its pages wait closed under parent_page, in the order of their tab buttons; a tab opens or
        // closes its page, and Escape closes an open one.
        var tab = u.tab_bottom; tab.allowSwitchOff = true;
        T Page<T>(string name) where T : Component { var page = (T)Make(typeof(T), name, tab.parent_page, new List<Component> { tab }); page.gameObject.SetActive(false); return page; }
        // Job 27: the gem page lists one cell per relic, made from a prefab holding the cell.
        Page<ui_bottom_page_gem>("page_gem").cell_prefab = Prefab<ui_bottom_page_gem_cell>("gem_cell");
        // Job 30: the amber page's rows are the places paid in amber, the legend places: its row of the legend place, with its refund button.
        Part<ui_bottom_page_amber_cell>("amber_cell_legend", Page<ui_bottom_page_amber>("page_amber")).place = data.ins.place.dic["place_legend_000"];
        // Job 28: the dimension page lists one cell per enhancement, made from a prefab holding the cell.
        Page<ui_bottom_page_dimension>("page_dimension").cell_prefab = Prefab<ui_bottom_page_dimension_cell>("dimension_cell");
        // Tip banner (job 20): a tip every routine_time seconds, random ones drawn from routine_codes.
        u.alert.routine_time = 15; u.alert.routine_codes = new[] { "alert_tip_fish_charge", "alert_tip_fish_fight" };
        // Quests (jobs 51-52): the main screen's list of running quests, one cell a quest.
        var quest_list = Part<ui_quest>("quest", u);
        quest_list.cell_prefab = Prefab<ui_quest_cell>("quest_cell");
        quest_list.scrollrect.content = quest_list.scrollrect.viewport = (RectTransform)quest_list.cell_parent;
        // Job 8: the full-screen touch panel that passes taps to game.PointerDown/PointerUp.
        Part<game_input_touch>("touch", u);
        // Back button (job 7): the confirm dialog's panel waits closed, as in the scene.
        u.warning.Panel.SetActive(false);
        // The dialog's text and button rows sit on its panel, each label on the row that shows it, so a closed dialog
        // shows no text.
        foreach (var part in new Component[] { u.warning.text_info, u.warning.button_agree.transform, u.warning.button_next.transform }) part.transform.SetParent(u.warning.Panel.transform, false);
        foreach (var label in new[] { u.warning.text_agree, u.warning.text_cancel }) label.transform.SetParent(u.warning.button_agree.transform, false);
        u.warning.text_next.transform.SetParent(u.warning.button_next.transform, false);
        // Story cutscenes (job 101, god mode's replay in 103): the fader panel they fade is an Image.
        u.loading.Panel_Fader.AddComponent<UnityEngine.UI.Image>();
        // Job 101: the story cutscene's prefab holds its manager and controller (fader, letterboxes, script panel with portrait
        // and text, audio) and two cuts, each waiting for a tap; assets are cached, so it is made once.
        var story = data.ins.cutscene.Get_element("cutscene_000").prefab;
        if (story.GetComponent<cutscene_mgr>() == null)
        {
            var controller = story.AddComponent<GarlicCutsceneController>();
            Fill(controller, story.transform, new List<Component> { controller }, 0);
            foreach (var part in new Component[] { controller.cutscenePortraitUI, controller.cutsceneTextUI }) part.transform.SetParent(controller.scriptPanelObject.transform, false);
            controller.cutscene.cuts = new[] { "cutscene_000_000", "cutscene_000_001" }.Select(code => new GarlicCutscene_Cut { script_code = code, printNextScriptCondition = GarlicNextScriptConditionType.AnyKeyDown }).ToList();
            story.AddComponent<cutscene_mgr>();
        }
        // Windows that no field names sit under ui.window, named as ui_win.Open finds them ("win_parallel").
        var window = u.window;
        foreach (var t in game_assembly.GetTypes().Where(t => typeof(ui_win_base).IsAssignableFrom(t) && !t.IsAbstract && !made.Any(t.IsInstanceOfType)))
            Make(t, t.Name.Substring(3), window.transform, new List<Component> { window });
        // Pages that src reaches through their static ins sit in their window (ui_win_rewards_quest in win_rewards).
        foreach (var t in game_assembly.GetTypes().Where(t => typeof(Component).IsAssignableFrom(t) && t.GetField("ins", BindingFlags.Public | BindingFlags.Static) != null && !singles.ContainsKey(t)).ToList())
        {
            var w = made.Where(c => c is ui_win_base && t.Name.StartsWith(c.GetType().Name)).OrderBy(c => c.GetType().Name.Length).LastOrDefault();
            if (w != null) Make(t, t.Name.Substring(3), w.transform, new List<Component> { w });
        }
        // Quest groups (job 55): the rewards window's group rows and their quest rows are cells made from prefabs.
        var quest_page = (ui_win_rewards_quest)singles[typeof(ui_win_rewards_quest)];
        quest_page.pool_group_prefab = Prefab<ui_win_rewards_quest_group>("quest_group_cell");
        quest_page.pool_quest_prefab = Prefab<ui_win_rewards_quest_group_cell>("quest_group_quest_cell");
        // Jobs 56-59: pages that nothing names sit in win_rewards; list cells come from prefabs holding their cell (mail 57).
        var rewards = made.OfType<ui_win_rewards>().First();
        Part<ui_win_rewards_mail>("rewards_mail", rewards).pool_prefab = Prefab<ui_win_rewards_mail_cell>("mail_cell");
        // Records (job 56): the record page, one cell a record.
        Part<ui_win_rewards_record>("rewards_record", rewards).cell_prefab = Prefab<ui_win_rewards_record_cell>("record_cell");
        // Rank rewards (job 58) and fish collection (job 59), whose cells are buttons.
        made.OfType<ui_win_rewards_rank>().First().pool_prefab = Prefab<ui_win_rewards_rank_cell>("rank_cell");
        Part<ui_win_rewards_fish>("rewards_fish", rewards).cell_prefab = Prefab<ui_win_rewards_fish_cell>("fish_cell").AddComponent<ui_button>().gameObject;
        // Job 60: a tutorial's prefab holds one page per text (<code>_000, _001...); assets are cached, so they are made once.
        foreach (var t in data.ins.tutorial.dic.Values)
            for (string key; (key = t.name + "_" + t.prefab.transform.childCount.ToString("000")).get_language() != key;) Engine.Prefab("page").transform.SetParent(t.prefab.transform, false);
        // Job 60: the tutorials window lists one group a group number and one cell a tutorial, from prefabs holding them; the
        // alchemy window's help opens the alchemy tutorial.
        var tutorial_group = Prefab<ui_win_tutorial_group>("tutorial_group"); tutorial_group.GetComponent<ui_win_tutorial_group>().prefab = Prefab<ui_win_tutorial_cell>("tutorial_cell");
        made.OfType<ui_win_tutorial>().First().prefab_group = tutorial_group;
        u.window.alchemy.tutorial = tuto["tutorial_special_alchemy"];
        // Every pool's prefab holds its cell: the mastery rows (job 26, their level text outlined), the rank-up and infinite
        // popups' icons and rewards, the rank rewards' icons (job 58), and the lines between quest groups (job 55), bare cells
        // since a line shows nothing of its own.
        u.window.mastery.prefab = Prefab<ui_win_mastery_cell>("mastery_cell"); u.window.mastery.prefab.GetComponent<ui_win_mastery_cell>().text_lv.gameObject.AddComponent<UnityEngine.UI.Outline>();
        u.popup.rank.pool_prefab = Prefab<ui_popup_rank_cell>("rank_icon_cell"); u.popup.infinite.pool_prefab = Prefab<ui_popup_infinite_reward_cell>("infinite_reward_cell");
        made.OfType<ui_win_rewards_rank>().First().pool_prefab.GetComponent<ui_win_rewards_rank_cell>().icons_prefab = Prefab<ui_win_rewards_rank_cell_icon>("rank_cell_icon");
        quest_page.pool_group_line_prefab = Prefab<SimplePool_element<int>>("quest_group_line");
        // Skin window (job 63) and skin ranks (job 64): their cells.
        made.OfType<ui_win_skin>().First().cell_prefab = Prefab<ui_win_skin_cell>("skin_cell");
        made.OfType<ui_win_skinrank>().First().cell_prefab = Prefab<ui_win_skinrank_cell>("skinrank_cell");
        // Job 63: a skin cell holds one rank icon per rank up to the highest rank_max of the skins.
        var skin_cell = made.OfType<ui_win_skin>().First().cell_prefab.GetComponent<ui_win_skin_cell>();
        skin_cell.icon_rank = Slots<UnityEngine.UI.Image>(skin_cell, "icon_rank", data.ins.skin.list.Max(s => s.rank_max) + 1);
        // Job 63: each skin type's stat, 1% a rank point (the default); hat, hair, body and rod from rank 1, skill and inven
        // from rank 3, none waiting on a quest.
        p.skin.stats = Enum.GetValues<data_skin.Type>().Select(t => new player_skin_stat(t, player_skin.STAT_MULT_DEFAULT) { rank = t < data_skin.Type.skill ? 1 : 3 }).ToList();
        // Diamond skin store (job 66) with its four slots, and the VIP login-day skin (job 67), in the shop window.
        var special = Part<ui_win_shop_special>("shop_special", u.window.shop);
        // Job 75: beside the daily buttons, a potion ad gives 3 potions and a buff ad 20 minutes of buff.
        special.ads_potion = 3; special.ads_buff = 1200;
        special.button_store_skins = Slots<ui_win_shop_special_skin>(special, "store_skin", player_www.STORE_MAX).ToList();
        Part<ui_win_shop_special_vip_skin>("shop_special_vip_skin", u.window.shop)
            .skins = new List<ui_win_shop_special_vip_skin.vip_skin> { new ui_win_shop_special_vip_skin.vip_skin { need_days = 3, skin = data.ins.skin.Get_item("skin_hat_002") } };
        // Jobs 66, 67: the diamond store's count, refill time and slots sit on its panel, and the VIP skin card's parts on its card (the
        // day count on its need mark), so a hidden panel shows no text.
        foreach (var part in special.button_store_skins.Select(c => c.transform).Append(special.text_diamond.transform).Append(special.text_store_refill.transform)) part.SetParent(special.obj_store.transform, false);
        var vip_card = made.OfType<ui_win_shop_special_vip_skin>().First();
        foreach (var part in new Component[] { vip_card.text_daily_done, vip_card.button, vip_card.img_skin, vip_card.obj_own.transform, vip_card.obj_need.transform }) part.transform.SetParent(vip_card.panel.transform, false);
        vip_card.text_needDate.transform.SetParent(vip_card.obj_need.transform, false);
        // Job 68: the event's shop prefab holds its page, cells and event; assets are cached, so it is made once.
        var events_000 = data.ins.events.Get_element("events_000");
        if (events_000.prefab_ui.GetComponent<ui_win_events_skin>() == null)
        {
            var page = events_000.prefab_ui.AddComponent<ui_win_events_skin>();
            Fill(page, page.transform, new List<Component> { page }, 0);
            page.events = events_000;
            page.cell_prefab = Prefab<ui_win_events_skin_cell>("events_skin_cell");
            // Job 68: the bundle's texts sit on its offer, hidden once every event skin is owned.
            foreach (var text in new[] { page.text_iap, page.text_iap_price_unSale, page.text_iap_price, page.text_iap_info }) text.transform.SetParent(page.obj_iap.transform, false);
        }
        // Job 69: event 002's prefab holds its page, which gives skin_rod_001, and (job 60) its help button opening the event's tutorial.
        var events_002 = data.ins.events.Get_element("events_002");
        if (events_002.prefab_ui.GetComponent<ui_win_events_002>() == null)
        {
            var page = events_002.prefab_ui.AddComponent<ui_win_events_002>();
            Fill(page, page.transform, new List<Component> { page }, 0);
            page.skin_exam = data.ins.skin.Get_item("skin_rod_001");
            Part<ui_tutorial>("button_help", page).tutorial = events_002.tutorial;
        }
        // Job 88: the chat keeps its last lines (the scene's history length) in cells made from a prefab.
        ((addon)singles[typeof(addon)]).sendbird.list_message_max = 50;
        foreach (var chat in new ui_win_sendbird[] { u.window.sendbird_global, u.window.sendbird_china }) chat.cell_prefab = Prefab<ui_win_sendbird_cell>("sendbird_cell");
        // Job 88: the chat window lists the banned players, one cell a ban, each lifting its ban.
        Part<ui_win_sendbird_block>("sendbird_block", u.window.sendbird_global).cell_prefab = Prefab<ui_win_sendbird_block_cell>("sendbird_block_cell");
        // Job 97: each volume slider of the settings window carries the volume part of its group.
        var setting = made.OfType<ui_win_setting>().First();
        setting.slider_volume_ambient.gameObject.AddComponent<ui_win_setting_volume>().group = sound.group_type.ambient;
        setting.slider_volume_bgm.gameObject.AddComponent<ui_win_setting_volume>().group = sound.group_type.bgm;
        setting.slider_volume_sfx.gameObject.AddComponent<ui_win_setting_volume>().group = sound.group_type.sfx;
        // Job 46: the main screen's parallel badge, an image shown in the parallel dimension.
        Part<ui_isParallel>("isParallel", u).gameObject.AddComponent<UnityEngine.UI.Image>();
        // Job 98: each skill's effect on the character, its particle shown while the skill is on.
        foreach (var skill in data.ins.skill.list) Part<anim_character_skillEffect>("skillEffect_" + skill.name, a.character).skill = skill;
        // Job 106: the ambient cycle, with the debug changer that holds it at a point when switched on (off, as a debug tool waits).
        var changer = Part<anim_ambient_manualChanger>("ambient_changer", Part<anim_ambient>("ambient", a));
        changer.state = anim_ambient.LockState.locked; changer.time = 0.5f; changer.enabled = false;
        // Job 106: clouds cross from pos_start to pos_end, a new one every 4 to 8 s; two blank cloud prefabs, since anim_cloud never
        // picks the same one twice in a row.
        var clouds = Part<anim_cloud>("clouds", a);
        clouds.prefabs = Enumerable.Range(0, 2).Select(i => Prefab<MeshRenderer>("cloud" + i)).ToArray();
        foreach (var cloud in clouds.prefabs) cloud.GetComponent<MeshRenderer>().sharedMaterial = Resources.Load<Material>("cloud");
        clouds.pos_start.position = new Vector3(-10, 5, 0); clouds.pos_end.position = new Vector3(10, 6, 2); clouds.term_min = 4; clouds.term_max = 8; clouds.speed = 1; clouds.color = Color.white;
        // Job 100: the version label of the main screen.
        Part<ui_version>("version", u);
        // Job 99: the water whose one tile's material follows the quality setting.
        var water = Part<anim_water>("water", a); var tile = Child("water_tile", water.transform).AddComponent<SkinnedMeshRenderer>(); water.waters.Add(tile.transform); water.waters_renderer.Add(tile);
        // Job 102: the credit window's roll (the P key) shows two images in turn, each fading with its own fader.
        var credit = Part<GarlicCreditController>("credit_roll", made.OfType<ui_win_credit>().First());
        credit.creditImages = Slots<UnityEngine.UI.RawImage>(credit, "credit_image", 2);
        foreach (var image in credit.creditImages) { image.gameObject.AddComponent<GarlicUIImageFader>(); image.gameObject.SetActive(false); }
        // Job 105: the follow links are wired to their handlers, blocked in a tester build.
        var links = made.OfType<ui_win_credit>().First(); links.button_twitter.OnClick.AddListener(links.OnClick_Twitter); links.button_facebook.OnClick.AddListener(links.OnClick_Facebook);
        foreach (var link in new[] { links.button_twitter, links.button_facebook }) link.gameObject.AddComponent<BlockOnClickInTesterMode>();
        // Job 105: a tester build has no use for coupons or sharing: those windows remove themselves when first opened.
        foreach (var w in new ui_win_base[] { made.OfType<ui_win_coupon>().First(), made.OfType<ui_win_share>().First() }) w.gameObject.AddComponent<DestroyOnTesterMode>();
        // Job 106: the debug tools, each once: the notice and dimension test buttons (with the dimension label) and the click logger
        // on the god mode hub; the wide shot (the U key hides the main and preview cameras), the screensaver's return and the
        // reflection baker (its own camera, off after baking the main camera's view) on cam; the drag threshold on the event system.
        var debug = (godmod)singles[typeof(godmod)];
        Part<GarlicNoticeTest>("notice_test", debug); Part<GarlicParallelTest>("parallel_test", debug); Part<UI_Test>("ui_test", debug);
        Part<cam_wideshot>("cam_wideshot", cm).cams_toHide = new[] { cm.cam_main.GetComponent<Camera>(), cm.cam_preview.AddComponent<Camera>() };
        Part<cam_screensaver>("cam_screensaver", cm);
        var baker = Child("cubemap", cm.transform); baker.AddComponent<Camera>();
        var cubemap = baker.AddComponent<CubemapMng>(); cubemap.mainCam = cm.cam_main.GetComponent<Camera>(); Fill(cubemap, baker.transform, new List<Component> { cubemap }, 0);
        Child("EventSystem", u.transform).AddComponent<EventSystem>().gameObject.AddComponent<DragThresholdInitializer>();
        // Job 106: the map layout viewer lists the places (and hidden spots) up to its slider's rank, from rank 0 to the highest place rank.
        var viewer = Part<editor_map>("editor_map", singles[typeof(map)]);
        viewer.prefab_place = Prefab<editor_map_place>("editor_map_place"); viewer.prefab_hidden = Prefab<editor_map_hidden>("editor_map_hidden");
        viewer.slider_rank.maxValue = data.ins.place.list.Max(pl => (int)pl.rank);
        // Jobs 33, 40: the bottom bar shows the bag count and the harbor icon; its gem, amber and dimension buttons are the bottom tab's buttons.
        var bottom = Part<ui_bottom>("bottom", u);
        var tab_buttons = new[] { bottom.button_gem, bottom.button_amber, bottom.button_dimension };
        foreach (var button in tab_buttons) button.transform.SetParent(tab.parent_button, false);
        // Each tab button opens its page, as the scene wires its OnClick (a locked one does nothing).
        for (int i = 0; i < tab_buttons.Length; i++) { int page = i; tab_buttons[i].OnClick.AddListener(() => tab.Open_Page(page)); }
        // Jobs 24, 25: the bottom bar's gold button shows the upgrade notice, its skill button the mana count and the full-mana notice.
        Part<ui_bottom_button_gold>("button_gold", bottom); Part<ui_bottom_button_skill>("button_skill", bottom);
        // Job 39: the shop's exchange button trades gems for a potion.
        var exchange = Part<ui_currency_exchange>("currency_exchange", u.window.shop);
        exchange.currency_from = new CurNumPair(data.ins.currecny.gem, 10); exchange.currency_target = new CurNumPair(data.ins.currecny.potion, 1);
        // Jobs 70, 74, 79: the shop window's cells, one a product (each its own button), its remove-ads entry, and its buff button
        // (two hours for 50 diamonds).
        // Job 105: a tester build blocks each product's button.
        foreach (var product in data.ins.iap.elements) { var cell = Part<ui_win_shop_cell>(product.name, u.window.shop); cell.product = product; cell.gameObject.AddComponent<ui_button>(); cell.gameObject.AddComponent<BlockOnClickInTesterMode>(); }
        Part<ui_win_shop_removeAds>("shop_removeAds", u.window.shop);
        var buff = Part<ui_win_shop_special_buff>("shop_special_buff", u.window.shop); buff.price = new CurNumPair(data.ins.currecny.diamond, 50); buff.time_buff = 7200;
        // Jobs 21, 29, 37, 41-50: each place's own object stands in the world under map, named after its place, off until
        // the ship is there (player_ship switches them); the wheel's slices, the mole and alchemy settings, the farm's parts.
        var world = new (Type, string)[] { (typeof(prefab_place_special_000), "place_special_000"), (typeof(prefab_place_special_001), "place_special_001"),
            (typeof(prefab_place_special_002), "place_special_002"), (typeof(prefab_place_special_003), "place_special_003"), (typeof(prefab_place_special_alchemy), "place_special_alchemy"),
            (typeof(prefab_place_special_portal), "place_special_portal"), (typeof(prefab_place_farm_000), "place_farm_000"), (typeof(prefab_place_monument), "place_monument_dps"),
            (typeof(prefab_place_monument), "place_monument_critrate"), (typeof(prefab_place_monument), "place_monument_critdmg"), (typeof(prefab_place_monument), "place_monument_exp"), (typeof(prefab_place_monument), "place_monument_gold"),
            (typeof(prefab_place_legend), "place_legend_000"), (typeof(prefab_place_harbor_003), "place_harbor_003"), (typeof(prefab_place_npc), "place_harbor_000"),
            (typeof(prefab_place_conditionchecker), "place_field_000"), (typeof(place_field_045_anim_manager), "place_field_045") };
        foreach (var (t, name) in world) ((Component)Make(t, name, singles[typeof(map)].transform, new List<Component>())).gameObject.SetActive(false);
        var wheel = made.OfType<prefab_place_special_000>().First();
        wheel.scores = new[] { 10, 20, 30, 40, 50, 60, 70, 80 }; wheel.move_round_mult = 2; wheel.move_speed_div = 0.5f; wheel.move_speed_min = 1;
        var moles = made.OfType<prefab_place_special_001>().First();
        moles.cells = Slots<prefab_place_special_001_cell>(moles, "cell", 6); moles.total_turns = 20; moles.total_play_time = 10;
        moles.mole_types = new[] { new prefab_place_special_001.mole_type { num = 2, score = -5 }, new prefab_place_special_001.mole_type { num = 6, score = 10 } };
        var alchemy = made.OfType<prefab_place_special_alchemy>().First();
        alchemy.reward_mastery = 10; alchemy.reward_gem = 5;
        foreach (var part in Enum.GetNames(typeof(data_farm.Type))) Child(part, made.OfType<prefab_place_farm_000>().First().transform);
        // Job 29: each monument is given the place it is named after.
        foreach (var monument in made.OfType<prefab_place_monument>()) monument.place = data.ins.place.dic[monument.name];
        made.OfType<prefab_place_legend>().First().place = data.ins.place.dic["place_legend_000"];
        made.OfType<prefab_place_npc>().First().npc = data.ins.npc.Get_Default;
        // Job 49: field 000 shows its base part, and its parallel part instead in the parallel dimension.
        var checker = made.OfType<prefab_place_conditionchecker>().First();
        checker.conditions_list.Add(new prefab_place_conditionchecker.PlaceActivateCondition { obj = Child("base", checker.transform), condition_checker = new DimensionalConditionChecker() });
        checker.conditions_list.Add(new prefab_place_conditionchecker.PlaceActivateCondition { obj = Child("parallel", checker.transform), condition_checker = new DimensionalConditionChecker { check_mode = DimensionalConditionChecker.Check_Mode.Check_Conditions,
            conditions = new List<DimensionalConditionChecker.Condition> { new DimensionalConditionChecker.Condition { type = DimensionalConditionChecker.Condition.Condition_Type.Parallel_Dimension } } } });
        // Job 21: field 045's boss throws toys from three hands, and its pools hold three toys and three fish (of three kinds,
        // gone after 3 taps) that swim in a box above the angler, all pooled inactive.
        var boss_045 = made.OfType<place_field_045_anim_manager>().First();
        boss_045.toy_attatch_points = Enumerable.Range(0, 3).Select(i => Child("hand" + i, boss_045.transform).transform).ToList();
        boss_045.fish_float_box.size = new Vector3(4, 2, 0); boss_045.fish_float_box.transform.position = boss_045.fish_spawn_position.position = new Vector3(0, 4, 0);
        for (int i = 0; i < 3; i++)
        {
            var toy = (place_field_045_toy_object)Make(typeof(place_field_045_toy_object), "toy" + i, boss_045.fish_spawner.toy_pool.transform, new List<Component>());
            toy.gameObject.AddComponent<MeshFilter>(); toy.meshes = new Mesh[3]; toy.gameObject.SetActive(false);
            var fish = (place_field_045_fish_object)Make(typeof(place_field_045_fish_object), "fish" + i, boss_045.fish_spawner.fish_pool.transform, new List<Component>());
            fish.mesh_target.AddComponent<MeshFilter>(); fish.gameObject.AddComponent<BoxCollider>(); fish.meshes = new Mesh[3]; fish.touch_counts_to_explode = 3; fish.gameObject.SetActive(false);
        }
        // Job 21: the boss animator sits on field 045's object, which its clip-end events call: while game_state is fighting (2)
        // it loops throw, summon and boom; idle (1), failed (3) and won (4) leave the loop.
        UnityEngine.Object.Destroy(boss_045.boss_animator.gameObject);
        boss_045.boss_animator = boss_045.gameObject.AddComponent<Animator>();
        boss_045.boss_animator.states = new List<AnimatorState> { new AnimatorState { name = "throw", when_int = "game_state", int_value = 2, clip_end_event = "throw_toy", next = "summon" },
            new AnimatorState { name = "summon", clip_end_event = "destroy_toy_and_summon_fish", next = "boom" }, new AnimatorState { name = "boom", clip_end_event = "play_boom_particle", next = "throw" } };
        foreach (var (name, value) in new[] { ("idle", 1), ("fight_failed", 3), ("fight_success", 4) }) boss_045.boss_animator.states.Add(new AnimatorState { name = name, when_int = "game_state", int_value = value });
        // Job 48: the world map marks each place with a cell; its camera scrolls within the base sea, the parallel sea beyond it.
        var the_map = (map)singles[typeof(map)];
        the_map.prefab_map_place = Prefab<map_place>("map_place");
        // Job 16: the hidden treasures' markers are the map viewer's hidden cell, its icon the treasure's reward item.
        the_map.prefab_map_hidden = Prefab<editor_map_hidden>("map_hidden");
        var map_cam = Part<cam_map>("cam_map", the_map); map_cam.move_speed = 4000;
        foreach (var (sea, x, d) in new[] { ("base_sea", 0, Dimension_Type.Base), ("parallel_sea", 8000, Dimension_Type.Parallel) })
        {
            var bg = Part<map_background>(sea, map_cam.rect_parent); bg.target_Dimension = d; bg.transform.localPosition = new Vector3(x, 0, 0); bg.rectTransform.sizeDelta = new Vector2(4000, 1000);
            bg.gameObject.AddComponent<UnityEngine.UI.RawImage>();
        }
        // Job 22: the essence legend's model holds its animator and attack, which drops 5 projectiles (a prefab holding the
        // projectile) from a box above the fish; assets are cached, so it is made once.
        var essence = Resources.Load<GameObject>("Prefab/fish/fish_legend_essence");
        if (essence.GetComponent<prefab_fish_legend_essence>() == null)
        {
            essence.AddComponent<Animator>();
            var attack = essence.AddComponent<prefab_fish_legend_essence>();
            Fill(attack, essence.transform, new List<Component> { attack }, 0);
            attack.projectile_front = Prefab<prefab_fish_legend_essence_prj>("fish_legend_essence_prj");
            attack.fall_projectile_summon_range.size = new Vector3(6, 0, 0); attack.fall_projectile_summon_range.transform.localPosition = new Vector3(0, 8, 0);
            attack.fallProjectileCount = 5; attack.fallProjectSummonOffsetTime = 0.3f; attack.projectFallSpeed = new Vector2(0, -4);
            // Its controller: the fight state (the default) calls the attack every 3 to 5 s; the attack state summons the
            // projectiles and goes back to the fight at its clip's end.
            var fight = ScriptableObject.CreateInstance<fish_legend_essence_fight_state>(); fight.nextAttackTimeOffsetMin = 3; fight.nextAttackTimeOffsetMax = 5;
            essence.GetComponent<Animator>().states = new List<AnimatorState> { new AnimatorState { name = "fight", is_default = true, behaviours = { fight } },
                new AnimatorState { name = "fight_attack", next = "fight", behaviours = { ScriptableObject.CreateInstance<fish_legend_essence_fight_attack_state>() } } };
        }
        // Job 42: a mole cell's animator sits on the cell: its hide clip, entered when active goes false, calls
        // Anim_isPlaying_false at its end, which frees the cell.
        foreach (var cell in made.OfType<prefab_place_special_001_cell>())
        {
            UnityEngine.Object.Destroy(cell.myAnim.gameObject);
            cell.myAnim = cell.gameObject.AddComponent<Animator>();
            cell.myAnim.states.Add(new AnimatorState { name = "hide", when_bool = "active", value = false, clip_end_event = "Anim_isPlaying_false" });
        }

        server?.Stop();
        server = new Server.GameServer();
        int port = server.Start();
        Environment.SetEnvironmentVariable("GAME_HOSTS", hosts_given ?? string.Join(",", Server.GameServer.Hosts.Select(h => h + "=127.0.0.1:" + port)));
        foreach (var t in hubs) singles[t].gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills the serialized fields (public or [SerializeField]) of the game's own classes the way a
    /// loaded scene holds them: Object fields per Make, null arrays and lists empty, [Serializable]
    /// classes and UnityEvents made.
    /// </summary>
    static void Fill(object o, Transform at, List<Component> path, int depth)
    {
        for (var t = o.GetType(); t != null && t.Assembly == game_assembly; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsNotSerialized || !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                Type ft = f.FieldType;
                object v = f.GetValue(o);
                if (typeof(UnityEngine.Object).IsAssignableFrom(ft)) { if ((v as UnityEngine.Object) == null) f.SetValue(o, Make(ft, f.Name, at, path)); }
                else if (v != null || depth > 4) { }
                else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
                else if (ft.IsClass && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null
                         && (ft.Assembly == game_assembly && ft.IsSerializable || ft.Namespace == "UnityEngine.Events"))
                {
                    f.SetValue(o, v = Activator.CreateInstance(ft));
                    Fill(v, at, path, depth + 1);
                }
            }
    }

    /// <summary>
    /// What the scene holds in an empty field of an Object type: the hub or the enclosing component
    /// of that type, else a new child named after the field, holding that component, filled in turn;
    /// art a blank placeholder; data assets stay empty (a job that needs one sets it).
    /// </summary>
    static UnityEngine.Object Make(Type t, string name, Transform at, List<Component> path)
    {
        if (t == typeof(GameObject)) return Child(name, at);
        if (typeof(ScriptableObject).IsAssignableFrom(t)) return null;
        if (!typeof(Component).IsAssignableFrom(t)) return Resources.Load(name, t);
        var known = path.LastOrDefault(t.IsInstanceOfType) ?? singles.GetValueOrDefault(t);
        if (known != null || t.IsAbstract) return known;
        var go = Child(name, at);
        var c = t.IsInstanceOfType(go.transform) ? go.transform : go.AddComponent(t);
        made.Add(c);
        if (t.GetField("ins", BindingFlags.Public | BindingFlags.Static) != null) singles[t] = c;
        // Windows and pop-ups wait closed, as in the scene.
        if (typeof(ui_win_base).IsAssignableFrom(t) || path.LastOrDefault() is ui_popup) go.SetActive(false);
        Fill(c, go.transform, path.Append(c).ToList(), 0);
        return c;
    }

    /// <summary>A part placed under its owner, as a field of the owner would get it.</summary>
    static T Part<T>(string name, Component owner) where T : Component =>
        (T)Make(typeof(T), name, owner.transform, new List<Component> { owner });

    static T[] Slots<T>(Component owner, string name, int n) where T : Component =>
        Enumerable.Range(0, n).Select(i => Part<T>(name + i, owner)).ToArray();

    /// <summary>A prefab (outside the scene) holding one filled component, for a pool to clone.</summary>
    public static GameObject Prefab<T>(string name) where T : Component
    {
        var go = Engine.Prefab(name);
        Fill(go.AddComponent<T>(), go.transform, new List<Component>(), 0);
        return go;
    }

    static GameObject Child(string name, Transform at)
    {
        var go = new GameObject(name);
        go.transform.SetParent(at, false);
        return go;
    }

    /// <summary>
    /// Runs one typed command: "target.method args" (as the scene's button would call it), "set target value"
    /// (a Slider's value, a Toggle's isOn or an InputField's text, as a finger sets it, refused on a locked or
    /// hidden control), "touch target" (a press on that part), "touch x y" (a press and release of the screen),
    /// "drag x1 y1 x2 y2" (the pointer held and moved), "wait seconds", "key name" (a key press, as "key escape"), "screen" or "quit".
    /// A target is a path (see Resolve); an argument is a number, bool, enum name, text, "x,y,z", a data
    /// asset's name, or a path.
    /// </summary>
    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "screen")
        {
            foreach (var go in Engine.AllGameObjects())
            {
                var text = go.GetComponent<UnityEngine.UI.Text>();
                if (text != null && go.activeInHierarchy) Console.WriteLine(PathOf(go.transform) + ": " + text.text);
            }
            return;
        }
        if (words[0] == "quit") { Engine.Quit(); server?.Stop(); server = null; return; }
        if (words[0] == "key" && words.Length > 1) { Input.PressKey(words[1]); Engine.Frame(); return; }

        int dot = words[0].LastIndexOf('.');
        var target = dot > 0 ? Resolve(words[0].Substring(0, dot)) : null;
        var methods = target == null ? new MethodInfo[0] : target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == words[0].Substring(dot + 1) && !m.IsGenericMethodDefinition).ToArray();
        try
        {
            if (words[0] == "wait") Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "touch" && words.Length == 2) Press(Resolve(words[1]) as Component, line);
            else if (words[0] == "touch") { Input.HoldMouse(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0)); Engine.Frame(); Input.HoldMouse(null); Engine.Frame(); }
            else if (words[0] == "drag")
            {
                var p = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                for (int i = 0; i <= 5; i++) { Input.HoldMouse(Vector3.Lerp(new Vector3(p[0], p[1], 0), new Vector3(p[2], p[3], 0), i / 5f)); Engine.Frame(); }
                Input.HoldMouse(null); Engine.Frame();
            }
            else if (words[0] == "set" && words.Length > 2)
            {
                var control = Resolve(words[1]);
                string value = string.Join(" ", words.Skip(2));
                // A finger can't move a control that is locked or hidden.
                if (control is UnityEngine.UI.Selectable s && !(s.interactable && s.gameObject.activeInHierarchy)) Console.WriteLine("cannot be used now: " + line);
                else if (control is UnityEngine.UI.Slider slider) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
                else if (control is UnityEngine.UI.Toggle toggle) toggle.isOn = bool.Parse(value);
                else if (control is UnityEngine.UI.InputField field) field.text = value;
                else Console.WriteLine("no such command: " + line);
            }
            else if (methods.Length == 0) Console.WriteLine("no such command: " + line);
            else
            {
                object[] args = null;
                var method = methods.FirstOrDefault(m => (args = Args(m, words.Skip(1).ToArray())) != null);
                if (method == null) Console.WriteLine("bad arguments: " + line);
                else
                {
                    var result = method.Invoke(target, args);
                    if (result != null) Console.WriteLine(result);
                }
            }
        }
        // An exception from the game is printed and play goes on, as in Unity; so is a bad argument.
        catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is IndexOutOfRangeException) { Console.WriteLine("bad arguments: " + line); }
    }

    /// <summary>
    /// A finger on that part: the pointer held for a frame, then let go; pointer down, up and click reach each
    /// handler on its object (a button's click runs only while it is interactable).
    /// </summary>
    static void Press(Component part, string line)
    {
        if (part == null || !part.gameObject.activeInHierarchy) { Console.WriteLine("no such command: " + line); return; }
        var finger = new PointerEventData(null) { pointerId = 0 };
        Input.HoldMouse(Input.mousePosition);
        foreach (var h in part.GetComponents<IPointerDownHandler>()) h.OnPointerDown(finger);
        Engine.Frame();
        Input.HoldMouse(null);
        foreach (var h in part.GetComponents<IPointerUpHandler>()) h.OnPointerUp(finger);
        foreach (var h in part.GetComponents<IPointerClickHandler>()) h.OnPointerClick(finger);
        Engine.Frame();
    }

    /// <summary>
    /// The object a path names: "type" or "type#N", the first (or Nth, from 0) component of that type whose
    /// GameObject is active (what a finger can reach), then ".member" (field or property) or ".index" steps;
    /// null if there is none.
    /// </summary>
    static object Resolve(string path)
    {
        var steps = path.Split('.');
        var head = steps[0].Split('#');
        var type = game_assembly.GetType(head[0]);
        if (type == null || !typeof(Component).IsAssignableFrom(type) || head.Length > 1 && !int.TryParse(head[1], out _)) return null;
        object o = Engine.AllGameObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent(type)).Where(c => c != null).ElementAtOrDefault(head.Length > 1 ? int.Parse(head[1]) : 0);
        foreach (var step in steps.Skip(1))
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            if (o == null) return null;
            if (int.TryParse(step, out int i)) o = o is System.Collections.IList list && i >= 0 && i < list.Count ? list[i] : null;
            else if (o.GetType().GetField(step, flags) is FieldInfo f) o = f.GetValue(o);
            else o = o.GetType().GetProperty(step, flags)?.GetValue(o);
        }
        return o is UnityEngine.Object u && u == null ? null : o;
    }

    /// <summary>The method's arguments parsed from the words, a left-out optional or nullable one at its default; null if they do not fit.</summary>
    static object[] Args(MethodInfo m, string[] words)
    {
        var ps = m.GetParameters();
        if (words.Length > ps.Length || ps.Skip(words.Length).Any(p => !p.IsOptional && Nullable.GetUnderlyingType(p.ParameterType) == null)) return null;
        try { return ps.Select((p, i) => i < words.Length ? Parse(words[i], p.ParameterType) : p.HasDefaultValue ? p.DefaultValue : null).ToArray(); }
        catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is IndexOutOfRangeException || e is ArgumentException) { return null; }
    }

    static object Parse(string s, Type t)
    {
        t = Nullable.GetUnderlyingType(t) ?? t;
        if (t == typeof(string)) return s;
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(Vector3)) { var v = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray(); return new Vector3(v[0], v[1], v[2]); }
        if (t.IsPrimitive) return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        // A data asset by its name, as Resources loads it; else a path to an object.
        string file = typeof(ScriptableObject).IsAssignableFrom(t) ? System.IO.Directory.EnumerateFiles(resources, s + ".json", System.IO.SearchOption.AllDirectories).FirstOrDefault() : null;
        object o = file != null ? Resources.Load(System.IO.Path.GetRelativePath(resources, file)[..^5], t) : Resolve(s);
        return t.IsInstanceOfType(o) ? o : throw new FormatException();
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
}

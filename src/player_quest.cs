/*
 * Tracks quests: doing maps each active quest to its task progress, done lists finished ones, and
 * both are read from and written to the player JSON on the Refresher Load and Save events. Adding
 * checks duplicates and prerequisites, progress arrives through Add_Task by task asset name, and
 * finishing pays rewards, maybe after a cutscene, then adds follow-up quests. doing_place caches
 * target places of active quests and is rebuilt after each change to doing. Load creates the
 * collections, so it must run before the other methods.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Linq;
using System;

public class player_quest : MonoBehaviour
{
    public Dictionary<data_quest_element, ObscuredInt> doing { get; private set; }
    public List<data_quest_element> done { get; private set; }
    public List<data_place_element> doing_place { get; private set; }
    private void Awake()
    {
        Refresher.Save.AddListener( Save );
        Refresher.Load.AddListener( Load );
    }

    private void Load()
    {
        doing = new Dictionary<data_quest_element, ObscuredInt>();
        // Unknown codes and repeated quests are dropped instead of failing the load.
        IEnumerable<string> doing_key = player.ins.json[ "quest" ][ "doing" ].Keys;
        foreach( var code in doing_key )
        {
            data_quest_element element = data.ins.quest.Get_Quest_Element( code, false );
            if( element != null && !doing.ContainsKey(element) )
                doing.Add( element, (ObscuredInt)player.ins.json[ "quest" ][ "doing" ][code].AsInt );
        }

        done = new List<data_quest_element>();
        for ( int i = 0, maxi = player.ins.json[ "quest" ][ "done" ].Count; i < maxi; i++ )
        {
            // Done quests are kept as a JSON array of unprefixed names; names not found are
            // skipped.
            data_quest_element element = data.ins.quest.Get_Quest_Element( player.ins.json[ "quest" ][ "done" ][i].Value, false );
            if ( element != null )
                done.Add( element );
        }

        Set_Doing_Place();
    }

    private void Save()
    {
        // Each active quest's count is written under its unprefixed name.
        foreach( var pair in doing )
            player.ins.json[ "quest" ][ "doing" ][pair.Key.name_withoutPrefix].AsInt = pair.Value;

        SimpleJSON_Ex.JSONNode done_array = new SimpleJSON_Ex.JSONArray();
        foreach( var q_name in done )
            done_array.Add( q_name.name_withoutPrefix );

        // The done array is replaced whole on every save.
        player.ins.json[ "quest" ][ "done" ] = done_array;
    }

    private void Set_Doing_Place()
    {
        doing_place = new List<data_place_element>();
        List<data_quest_element> doing_quests = doing.Keys.ToList();
        for ( int i = 0, maxi = doing_quests.Count; i < maxi; i++ )
        {
            // A quest adds its current target only when it has one and the player is in its
            // dimension, so the list follows both progress and dimension.
            data_place_element place = doing_quests[i].target_now;
            if ( place != null && doing_quests[i].player_in_target_dimension )
                doing_place.Add( place );
        }
    }
    #region Get Function
    public bool Is_Completed_Quest(data_quest_element quest)
    {
        return done.Contains( quest );
    }

    public int Get_task_num(data_quest_element quest)
    {
        // Done quests report a full count; inactive ones and those without a task report 0.
        if( done.Contains( quest ) )
            return quest.task.num;
        if ( !doing.ContainsKey( quest ) )
            return 0;
        if ( !quest.task.isExist )
            return 0;
        // Skin tasks count as full only while that skin is selected for its type, so switching
        // skins drops progress back to 0.
        if ( quest.task.so is data_skin_element )
        {
            data_skin_element skin = quest.task.so as data_skin_element;
            if ( player.ins.skin.selected[skin.type] == skin )
                return quest.task.num;
            else
                return 0;
        }
        return doing[ quest ];
    }
    public float Get_task_Finish_rate( data_quest_element quest )
    {
        if ( !doing.ContainsKey( quest ) )
            return 0.0f;
        if (quest.task.isExist)
            return Mathf.Clamp01((float)Get_task_num(quest) / (float)quest.task.num);


        return 1;
    }
    public bool Get_task_Finished( data_quest_element quest )
    {
        if( done.Contains(quest) )
            return true;
        if( !doing.ContainsKey( quest ) )
            return false;
        if ( !quest.task.isExist )
            return true;
        if ( Get_task_num(quest) < quest.task.num )
            return false;
        return true;
    }

    public bool Get_Can_Reward(data_quest_element quest)
    {
        if ( done.Contains( quest ) )
            return false;
        // Needs a finished, not yet done quest with rewards enabled and, if it names a reward
        // place, the player there in the right dimension.
        if ( !Get_task_Finished( quest ) )
            return false;

        if ( quest.reward_disabled )
            return false;

        return Player_At_Quest_Reward_Place( quest );
    }
    public bool Player_At_Quest_Reward_Place( data_quest_element quest )
    {
        // Done quests and quests without a reward place always pass.
        if ( !done.Contains( quest ) )
        {
            if( quest.reward_place != null )
            {
                if ( !player.ins.ship.isPlace( quest.reward_place ) || !quest.player_in_target_dimension )
                   return false;
            }
        }
        return true;
    }
    #endregion
    #region Add
    public void Add_Quest_List(List<data_quest_element> quest_list)
    {
        foreach( data_quest_element quest in quest_list )
            Add_Quest( quest );
    }

    public void Add_Quest(data_quest_element quest)
    {
        // Ignores quests already active or done, and those whose previous quest is not done yet.
        if ( doing.ContainsKey( quest ) )
            return;
        if ( done.Contains( quest ) )
            return;

        if ( quest.init_condition.init_type == QuestInitCondition.QuestInitType.Prev_Quest && quest.init_condition.init_quest != null )
        {
            if ( !done.Contains(quest.init_condition.init_quest) )
                return;
        }

        // Journal quests are finished right after being added, since Finish_Quest skips the reward
        // check for them; the popup is told afterwards.
        doing.Add( quest, 0 );
        if ( quest.info_type == data_quest.Type.journal )
            Finish_Quest( quest, ui.ins.popup.transform.position );
        ui.ins.popup.Add_Quest( quest, ui_popup.State.isNew );

        Set_Doing_Place();
    }

    public void Add_Encount_Quest()
    {
        // At most one encounter quest is active; otherwise one eligible random-encounter quest is
        // picked uniformly.
        var keys = doing.Keys;
        foreach ( data_quest_element element in keys )
            if ( element.info_type == data_quest.Type.encount )
                return;

        List<data_quest_element> encount_quest_list = data.ins.quest.quest_list.Where( que => que.init_condition.init_type == QuestInitCondition.QuestInitType.Random_Encount && que.init_condition.checkCondition() ).ToList();
        int maxi = encount_quest_list.Count;
        if ( maxi > 0 )
        {
            // The int overload excludes maxi, so with 3 candidates the index is 0, 1 or 2.
            int rand_quest = UnityEngine.Random.Range(0, maxi);
            Add_Quest( encount_quest_list[rand_quest] );
        }
    }

    #endregion
    #region Progress
    public void Finish_Quest( data_quest_element quest, Vector3 effect_pos)
    {
        // Journal quests skip the reward check; all others must pass Get_Can_Reward.
        if ( quest.info_type != data_quest.Type.journal )
        {
            if ( !Get_Can_Reward( quest ) )
                return;
        }

        // The rest is wrapped so it can run at once or when a cutscene ends.
        Action end = () =>
        {
            player.ins.currency.Adds( quest.reward, effect_pos, false);
            player.ins.skin.Adds( quest.reward_skin, Vector3.zero, true );
            doing.Remove( quest );
            // Encounter quests are not recorded as done, so they can be rolled again.
            if ( quest.info_type != data_quest.Type.encount )
                done.Add( quest );
            // Follow-ups are added only after this quest is in done, because Add_Quest checks the
            // previous-quest condition against done.
            Add_Quest_List( data.ins.quest.Get_Next_Quest_list( quest ) );
            Set_Doing_Place();
            player.ins.quest_group.Refresh_Quest_List();
            if ( ui_win_rewards_quest.ins != null )
                ui_win_rewards_quest.ins.Refresh_Target_UI(quest);
            //tutorial
            if ( quest.tutorial_after_quest_done != null )
                ui.ins.popup.Add_tutorial( quest.tutorial_after_quest_done.name );
            //UI refresh
            Refresher.UI.Invoke();
            Refresher.Skin.Invoke();
        };

        // The cutscene plays only if it is not yet in the player's cutscene list; otherwise
        // rewards are given at once.
        if( quest.reward_cutscene != null && !player.ins.cutscene.list.Contains( quest.reward_cutscene ) )
            player.ins.cutscene.Show( quest.reward_cutscene, end );
        else
            end();
    }

    public void Add_Task(string code, int num)
    {
        var keys = doing.Keys;
        // Progress goes to every active quest whose task asset name equals code and whose task
        // dimension check passes.
        List<data_quest_element> keys_filtered = keys.Where( key => key.task.so != null && key.task.so.name == code && key.task.player_in_target_dimension == true ).ToList();
        int maxi = keys_filtered.Count;
        for( int i = 0; i < maxi; i++ )
            doing[keys_filtered[i]] = Mathf.Clamp( doing[keys_filtered[i]] + num, 0, keys_filtered[i].task.num );
        Set_Doing_Place();
    }

    public bool Has_Task(string code, out bool allDone)
    {
        var keys = doing.Keys;
        List<data_quest_element> keys_filtered = keys.Where( key => key.task.so != null && key.task.so.name == code && key.task.player_in_target_dimension == true ).ToList();

        // allDone stays true when nothing matches; the return value tells whether anything did.
        allDone = true;

        foreach( data_quest_element quest in keys_filtered )
            if ( !Get_task_Finished( quest ) )
                allDone = false;

        return keys_filtered.Count > 0;

    }

    public bool Has_Tasks( List<string> codes, out bool allDone )
    {
        var keys = doing.Keys;
        // Like Has_Task, but a quest matches if its task name is any of the codes.
        List<data_quest_element> keys_filtered = keys.Where( key => key.task.so != null && codes.Contains(key.task.so.name) && key.task.player_in_target_dimension == true ).ToList();

        allDone = true;

        foreach ( data_quest_element quest in keys_filtered )
            if ( !Get_task_Finished( quest ) )
                allDone = false;

        return keys_filtered.Count > 0;
    }
    #endregion

    #region Godmod
    public void Godmod_TaskDone( data_quest_element quest )
    {
        // Acts only in godmod and on an active quest; it fills the count but the quest still ends
        // through Finish_Quest.
        if ( !godmod.ins.isGodmod )
            return;
        if( !doing.ContainsKey(quest) )
            return;
        doing[quest] = quest.task.num;
        Set_Doing_Place();
        Refresher.UI.Invoke();
    }

    public void Godmod_QuestAll()
    {
        // Marks every quest in the data list as done and leaves none active, without paying
        // rewards.
        done.Clear();
        doing.Clear();
        done = new List<data_quest_element>(data.ins.quest.quest_list);
        Set_Doing_Place();

    }

    #endregion
}

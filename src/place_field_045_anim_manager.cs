/*
 * Maps the game's global state to a boss animation state each frame and writes it to the
 * animator's game_state integer. For boss or infinite fish, the fight phase, auto mode and success
 * flag pick fighting, failed or success. throw_toy records the types of the toys it spawns.
 * destroy_toy_and_summon_fish turns those records into pooled fish only while fighting. At fight
 * end the spawner cancels its fish and the records are dropped.
 */
using System.Collections.Generic;
using UnityEngine;

public class place_field_045_anim_manager : MonoBehaviour
{    
    public Animator boss_animator;
    public place_field_045_fish_spawner fish_spawner;

    private manager_state state;

    public List<Transform> toy_attatch_points;

    private List<int> toy_spawned_list;

    public Transform fish_spawn_position;

    public BoxCollider fish_float_box;

    public ParticleSystem boom_particle;

    void Start()
    {
        state = manager_state.sleep;
        toy_spawned_list = new List<int>();       
    }

    // Update is called once per frame
    void Update()
    {
        // Shot and wait reset the state to idle first; the fish checks below can override it
        // within the same frame.
        if (game.ins.state_now == game.state.shot || game.ins.state_now == game.state.wait)
        {
            state = manager_state.idle;
        }
        if (game.ins.fish.fish != null)
        {
            if(game.ins.fish.fish.type == data_fish.Type.boss || game.ins.fish.fish.type == data_fish.Type.infinite)
            {
                if(game.ins.state_now == game.state.initiate)
                {
                    if (!(bool)game.ins.auto)
                        state = manager_state.fighting;
                    else
                    {
                        state = manager_state.fight_failed;
                    }
                } else if(game.ins.state_now == game.state.fight)
                {
                    // The fight phase only moves the state out of sleep, so an idle, failed or
                    // successful state carries through it unchanged.
                    if(state == manager_state.sleep)
                    {
                        state = manager_state.fighting;
                    }
                    
                } else if(game.ins.state_now == game.state.fightDone)
                {
                    if ((bool)game.ins.success)
                        state = manager_state.fight_success;
                    else
                        state = manager_state.fight_failed;

                    after_fight_done();
                    
                }
            }
        }


        // The enum order is what the animator sees: sleep 0, idle 1, fighting 2, fight_failed 3,
        // fight_success 4.
        boss_animator.SetInteger("game_state", (int)state);

        MyDebug.Log("Game State : " + state);

    }

    private void OnDestroy()
    {
        Debug.Log("Destroy");
    }

    void after_fight_done()
    {
        fish_spawner.fight_done();
        toy_spawned_list.Clear();
    }

    public void throw_toy()
    {
        // Integer Random.Range excludes its maximum, so 1 to 3 toys of types 0 to 2 are thrown,
        // and toy_attatch_points needs at least three entries.
        int spawn_count = Random.Range(1, 4);

        for(int i = 0; i < spawn_count; i++)
        {

            int type = Random.Range(0, 3);
            var _obj = fish_spawner[type, toy_attatch_points[i].gameObject];
            toy_spawned_list.Add(type);

        }
    }

    public void destroy_toy_and_summon_fish()
    {
        if(state != manager_state.fighting)
        {
            toy_spawned_list.Clear();
        }
        

        for (int i=0;i < toy_spawned_list.Count; i++)
        {
            fish_spawner.get_fish_object(toy_spawned_list[i], fish_spawn_position, fish_float_box);
        }
        toy_spawned_list.Clear();
    }

    public void play_boom_particle()
    {
        boom_particle.Play();
    }

    private enum manager_state
    {
        sleep,
        idle,
        fighting,
        fight_failed,
        fight_success
    }
}

/*
 * Entering the attack animator state makes the prefab_fish_legend_essence on the same object
 * summon its projectiles.
 */
using UnityEngine;

/// <summary>
/// 유니온 비쿠기 Boss::regulus
/// </summary>
public class fish_legend_essence_fight_attack_state : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<prefab_fish_legend_essence>().SummonProjectiles();
    }
}

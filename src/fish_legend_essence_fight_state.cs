/*
 * While the animator stays in the fight state, counts time and sets the "fight_attack" trigger
 * once a random delay passes. The delay is drawn when the state is entered.
 */
using UnityEngine;

/// <summary>
/// 유니온 비쿠기 
/// </summary>
public class fish_legend_essence_fight_state : StateMachineBehaviour
{
    public float nextAttackTimeOffsetMin;
    public float nextAttackTimeOffsetMax;

    float nextAttackTime;
    float nextAttackTimeCount;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // UnityEngine.Random here. The float Range includes both bounds.
        nextAttackTime = Random.Range(nextAttackTimeOffsetMin, nextAttackTimeOffsetMax);
        nextAttackTimeCount = 0;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        nextAttackTimeCount += Time.deltaTime;

        if(nextAttackTimeCount > nextAttackTime) {
            animator.SetTrigger("fight_attack");
            // Only the counter resets, so later attacks in the same state reuse the delay drawn on
            // entry.
            nextAttackTimeCount = 0;
        }
    }
}

/*
 * Moves the boss's leg and head glow between an idle level and an attack level. The emissiveMode
 * field gates both setup calls, so each one acts only on a real switch. An attack lights one side
 * leg plus the head, and returning to idle fades all four parts. Both paths start a coroutine that
 * moves emissiveMin to the target over 0.5 seconds and keeps emissiveMax exactly emissiveRangeSize
 * above it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class boss_039_emissive_manager : MonoBehaviour
{
    public GarlicSlowEmissive leftLegEmissive;
    public GarlicSlowEmissive centerLegEmissive;
    public GarlicSlowEmissive rightLegEmissive;

    public GarlicSlowEmissive headEmissive;


    enum EmissiveMode
    {
        Idle, Attack
    }
    /// <summary>
    /// Starts as Idle in Awake, so setupIdleEmissive does nothing until setupAttackEmissive has run
    /// once.
    /// </summary>
    EmissiveMode emissiveMode;


    /// <summary>
    /// Gap between emissiveMin and emissiveMax. At the attack minimum of 0.7 the max is 0.9.
    /// </summary>
    public float emissiveRangeSize = 0.2f;

    float idleEmissiveMin = 0.1f;
    float attackEmissiveMin = 0.7f;


    void Awake()
    {
        emissiveMode = EmissiveMode.Idle;
    }

    /// <summary>
    /// 다리 발광이 공격모드에서 idle 모드로 전환되는 경우만 적용합니다.
    /// </summary>
    public void setupIdleEmissive()
    {
        if(emissiveMode == EmissiveMode.Attack) {
            emissiveMode = EmissiveMode.Idle;
            // The center leg is included even though neither attack lights it, so it fades from
            // whatever value it currently has.
            var targetEmissives = new GarlicSlowEmissive[4] { leftLegEmissive, centerLegEmissive, rightLegEmissive, headEmissive };

            StartCoroutine(lerpEmissiveValue(targetEmissives, idleEmissiveMin, 0.5f));
        }
    }

    /// <summary>
    /// 다리 발광이 idle모드에서 공격모드로 전환되는 경우만 적용합니다.
    /// </summary>
    public void setupAttackEmissive(Boss_039_Attack_Type attackType)
    {
        if(emissiveMode == EmissiveMode.Idle) {
            emissiveMode = EmissiveMode.Attack;

            GarlicSlowEmissive[] targetEmissives = null;

            switch (attackType)
            {
                case Boss_039_Attack_Type.Attack_Right:
                // Only the left and right attack types pick targets. The other legs keep their
                // current glow.
                targetEmissives = new GarlicSlowEmissive[2] { rightLegEmissive, headEmissive };
                break;

                case Boss_039_Attack_Type.Attack_Left:
                targetEmissives = new GarlicSlowEmissive[2] { leftLegEmissive, headEmissive };
                break;
            }

            StartCoroutine(lerpEmissiveValue(targetEmissives, attackEmissiveMin, 0.5f));

        }
    }

    /// <summary>
    /// Each frame sets emissiveMin to the elapsed fraction of the way from its starting value to the
    /// target. When lerpTime has elapsed, the exact target and range are set.
    /// </summary>
    IEnumerator lerpEmissiveValue(GarlicSlowEmissive[] targetEmissives, float targetMinEmissive, float lerpTime)
    {
        float lerpTimeCount = 0;
        // Start values are captured once, so each frame lerps from a fixed origin instead of from
        // the previous frame's result.
        var startEmissives = new float[targetEmissives.Length];
        for (int i = 0; i < targetEmissives.Length; i++) startEmissives[i] = targetEmissives[i].emissiveMin;

        while(true) {
            // The elapsed fraction rarely lands on exactly 1, so the final values are set directly
            // once lerpTime has passed.
            if(lerpTimeCount >= lerpTime) {
                foreach(var g in targetEmissives) {
                    g.emissiveMin = targetMinEmissive;
                    g.emissiveMax = targetMinEmissive + emissiveRangeSize;
                }
                yield break;
            }

            // Example: lerpTime 0.5 with 0.25 s elapsed gives a rate of 0.5. Going from 0.1 to
            // 0.7, min becomes 0.4 and max becomes 0.6.
            var lerpRate = lerpTimeCount / lerpTime;
            for (int i = 0; i < targetEmissives.Length; i++) {
                var currentEmissive = targetEmissives[i];
                var floatTemp = Mathf.Lerp(startEmissives[i], targetMinEmissive, lerpRate);
                currentEmissive.emissiveMin = floatTemp;
                currentEmissive.emissiveMax = floatTemp + emissiveRangeSize;
            }
            lerpTimeCount += Time.deltaTime;
            yield return null;
        }
    }

    public void prepareAttackEmissive(Boss_039_Attack_Type attackType)
    {

    }
}

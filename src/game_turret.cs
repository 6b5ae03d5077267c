/*
 * Makes one numbered turret attack on a timer during a fight, splitting each attack's damage into
 * quick hits and spreading crits through an accumulator that carries over between attacks.
 */
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class game_turret : MonoBehaviour
{
    [SerializeField] ObscuredInt no;
    public System.Action action_attack;

    void Awake()
    {
        Refresher.Initiate.AddListener(Refresh_Init);
    }

    void Refresh_Init()
    {
        crit_now = 0;
    }

    ObscuredFloat crit_now;
    IEnumerator cor;

    public void Init_Fight()
    {
        if (!player.ins.turret[no].canUse)
        {
            return;
        }

        if (cor != null)
        {
            cor = null;
        }
        cor = IE_fight();
        StartCoroutine(cor);
    }

    IEnumerator IE_fight()
    {
        float time_term = data.ins.setting.turret[no].attack_term;

        while (game.ins.state_now == game.state.fight)
        {
            yield return null;

            time_term -= Time.deltaTime;
            if (time_term <= 0)
            {
                if (action_attack != null)
                {
                    action_attack.Invoke();
                }
                anim.ins.turret[no].Anim_Play(anim_turret.State.attack);
                StartCoroutine(IE_attack());
                // Adding the term instead of resetting it keeps the overshoot, so the average rate
                // stays at one attack per attack_term.
                time_term += data.ins.setting.turret[no].attack_term;
            }
        }
    }

    IEnumerator IE_attack()
    {
        int attack_cnt = data.ins.setting.turret[no].attack_split + 1;
        // Damage is divided evenly across attack_split + 1 hits sent 0.1 seconds apart.
        double attack = player.ins.turret[no].damage / attack_cnt;

        while (attack_cnt > 0)
        {
            attack_cnt--;

            var crit = false;
            // With crit_rate 0.3 starting from zero, the value checked before each hit goes 0,
            // 0.3, 0.6, 0.9, 1.2, so the fifth hit crits and the count continues from 0.5; it
            // lasts until Refresher.Initiate clears it.
            if (crit_now > 1)
            {
                crit = true;
                crit_now--;
            }

            crit_now += player.ins.status.crit_rate;
            game.ins.Fight_Attack(attack, crit);

            yield return new WaitForSeconds(0.1f);
        }
    }
}

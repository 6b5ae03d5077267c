/*
 * Runs a bonus balloon that floats across the screen. A looping coroutine waits for the player to
 * load, the game to start and the base rank to reach lv3. After COOLTIME seconds it shows a gold
 * or mana balloon that roams for a while and then drifts off. A click, or the auto meter filling
 * in Update, calls Reward, which pays out and sets the state to disabled. The coroutine watches
 * that state to cut the flight short and begin the next wait, and the state_now setter keeps the
 * animator flag and icon in step.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;

public class game_balloon : MonoBehaviour, IPointerDownHandler
{
    public Animator myAnim;
    public GameObject[] icons;
    public Transform pos_effect;
    public BoxCollider myCollider;

    Vector3 pos_target;
    public float pos_start;
    public float pos_end;
    public float pos_roam_min;
    public float pos_roam_max;
    public bool pause;

    /// <summary>
    /// The running spawn loop, kept so Refresh_init can stop it before starting a new one.
    /// </summary>
    IEnumerator cor;

    public enum State
    {
        gold = 0,
        mana = 1,
        disabled = 2,
    }

    State _state_now = State.disabled;

    /// <summary>
    /// World units per second used by MoveTo.
    /// </summary>
    float speed = 0.5f;

    public const float COOLTIME = 40;

    void Awake()
    {
        pos_target = transform.position;
        Refresher.Initiate.AddListener(Refresh_init);
    }

    /// <summary>
    /// Takes down a balloon that is up, restarts the spawn loop from scratch and empties the auto
    /// meter on every Refresher.Initiate.
    /// </summary>
    void Refresh_init()
    {
        Reset();
        state_now = State.disabled;

        if (cor != null)
        {
            StopCoroutine(cor);
        }

        cor = IE_Play();
        StartCoroutine(cor);

        cooltime_auto = 0;
    }

    void Set_Icon(State state)
    {
        int cnt = icons.Length;
        for (int i = 0; i < cnt; i++)
        {
            // The icon whose index equals the state's enum value is shown and the rest are hidden,
            // so the icons array has to follow the enum order.
            icons[i].SetActive((int)state == i);
        }
    }

    State state_now
    {
        get
        {
            return _state_now;
        }
        set
        {
            myAnim.SetBool("activated", value != State.disabled);
            Set_Icon(value);
            _state_now = value;
        }
    }

    void Reset()
    {
        pos_target.x = pos_start;
        transform.position = pos_target;
        // Re-enabled here because Reward turns the collider off after a click.
        myCollider.enabled = true;
    }

    bool MoveTo()
    {
        float delta = speed * Time.deltaTime;
        // Only the x distance is checked; once it is within one frame's step, the position snaps
        // to the target. Example: speed 0.5 at 0.02 s per frame gives a step of 0.01.
        if (Mathf.Abs(pos_target.x - transform.position.x) <= delta)
        {
            transform.position = pos_target;
            return true;
        }
        else
        {
            transform.position += Vector3.Normalize(pos_target - transform.position) * delta;
            return false;
        }
    }

    public const float TIME_ROAM = 60;
    IEnumerator IE_Play()
    {
        while (true)
        {
            while (!player.isLoaded)
            {
                yield return null;
            }

            while (game.ins.started == false)
            {
                yield return null;
            }

            while (player.ins.character.base_rank < CHARACTER.rank.lv3)
            {
                yield return null;
            }

            yield return new WaitForSeconds(COOLTIME);

            Reset();

            // Gold is always possible, and mana is added only once the character's rank reaches
            // the mana currency's rank; one option is then picked at random with equal odds.
            List<State> possibles = new List<State>();
            possibles.Add(State.gold);
            if (player.ins.character.rank >= player.ins.currency.mana.element.rank)
            {
                possibles.Add(State.mana);
            }

            state_now = possibles[Random.Range(0, possibles.Count)];

            float time = 0;

            // Roam time advances only on frames spent moving, and each time a random x between the
            // roam bounds is reached a new one is picked.
            while (time < TIME_ROAM)
            {
                // Reward sets the state to disabled, which ends roaming early and skips the exit
                // flight below.
                if (state_now == State.disabled)
                {
                    break;
                }

                pos_target.x = Random.Range(pos_roam_min, pos_roam_max);
                while (MoveTo() == false)
                {
                    if (state_now == State.disabled)
                    {
                        break;
                    }

                    yield return null;
                    time += Time.deltaTime;
                }
            }

            if (state_now != State.disabled)
            {
                pos_target.x = pos_end;
                while (true)
                {
                    if (MoveTo())
                    {
                        break;
                    }
                    else if (state_now == State.disabled)
                    {
                        break;
                    }

                    yield return null;
                }

                state_now = State.disabled;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Reward();
    }

    public void Reward()
    {
        if (state_now == State.disabled)
        {
            return;
        }

        double num = 0;
        var mult = player.ins.status.balloon_mult;
        switch (state_now)
        {
            case State.mana:
                // Integer Random.Range excludes its upper bound, so this gives 1 to 10 mana before
                // the balloon multiplier.
                var mana_rand = UnityEngine.Random.Range(1, 11);
                num = mana_rand * mult;
                player.ins.currency.mana.Add(num, pos_effect.position, true);
                break;
                case State.gold:
                // Gold and exp are each half of the amount for the best fish record, scaled by
                // their own multiplier and by the balloon multiplier.
                num = data.ins.setting.Get_gold(player.ins.fish.bestRecord) * player.ins.status.gold_mult * mult / 2;
                player.ins.currency.gold.Add(num, pos_effect.position, true);
                var exp = data.ins.setting.Get_exp(player.ins.fish.bestRecord, player.ins.character.lv) * player.ins.status.exp_mult * mult / 2;
                player.ins.character.Add_Exp(exp);
                break;
        }

        player.ins.record.Add_num("record_balloon", 1);
        state_now = State.disabled;
        myCollider.enabled = false;
        Refresher.UI.Invoke();
    }

    public float cooltime_auto { get; private set; }

    void Update()
    {
        if (!player.isLoaded)
        {
            return;
        }

        // The meter fills at the relic_003 stat divided by TIME_ROAM per second, so a stat of 2
        // fills it in 30 seconds.
        cooltime_auto += (Time.deltaTime * player.ins.relic.Get_stat_now("relic_003") / TIME_ROAM);
        if (cooltime_auto >= 1)
        {
            // A full meter stays at or above 1 until a balloon is up, then collects it and
            // restarts from zero.
            if (state_now != State.disabled)
            {
                Reward();
                cooltime_auto = 0;
                OnAutoActivated.Invoke();
            }
        }
    }

    public UnityEngine.Events.UnityEvent OnAutoActivated;
}

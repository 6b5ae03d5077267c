/*
 * Plays flying icons from where a reward appears to its place on screen. Each Play overload picks
 * a target transform and a count, then starts one IE_Play coroutine per icon. IE_Play moves a
 * ui_effect_cell from the idle pool built in Awake into cell_using, and the cell hands itself back
 * through Set_using_to_pool when its flight ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ui_effect : MonoBehaviour
{
    /// <summary>
    /// The most icons one currency or relic Play call starts.
    /// </summary>
    public int play_max;
    /// <summary>
    /// The number of cells created in Awake, and the most the idle pool keeps; extra cells that
    /// come back are destroyed.
    /// </summary>
    public int pool_max;
    public GameObject prefab;
    public RectTransform canvasRect;
    public Transform pos_currency;
    public Transform pos_gold;
    public Transform pos_gem;
    public Transform pos_mana;
    public Transform pos_item;
    public Transform pos_skin;
    public Transform pos_mastery;
    public Transform pos_amber;
    public Transform pos_trace;
    public Transform pos_event;
    public Transform pos_shop;
    public Transform pos_junk;
    public Transform pos_dimension;
    public Transform pos_automove;

    /// <summary>
    /// Set while an IE_Play is claiming a cell, so that claims happen one at a time.
    /// </summary>
    private bool doing = false;

    private List<ui_effect_cell> cell_pool = new List<ui_effect_cell>();
    private List<ui_effect_cell> cell_using = new List<ui_effect_cell>();

    #region Type
    public enum Type
    {
        currency,
        item,
    }
    #endregion

    #region Unity function
    void Awake()
    {
        for (int i = 0; i < pool_max; i++)
        {
            GameObject obj_pool = Instantiate(prefab);
            obj_pool.transform.SetParent(transform, false);
            cell_pool.Add(obj_pool.GetComponent<ui_effect_cell>());
        }
    }
    #endregion

    public void Play(data_currency_element currency, double num, Vector3 pos_start, bool isWorldPos)
    {
        Vector3 pos_end = pos_currency.position;

        // The first match wins. Any currency with event_need goes to pos_event even if a later
        // name check would match, essence shares the amber target, junk names are checked last,
        // and anything else stays at pos_currency.
        if (currency.name == "cur_potion" || currency.name == "cur_mana")
        {
            pos_end = pos_mana.position;
        }
        else if (currency.event_need != null)
        {
            pos_end = pos_event.position;
        }
        else if (currency.name == "cur_gold")
        {
            pos_end = pos_gold.position;
        }
        else if (currency.name == "cur_gem")
        {
            pos_end = pos_gem.position;
        }
        else if (currency.name == "cur_mastery")
        {
            pos_end = pos_mastery.position;
        }
        else if (currency.name == "cur_amber")
        {
            pos_end = pos_amber.position;
        }
        else if (currency.name == "cur_essence")
        {
            pos_end = pos_amber.position;
        }
        else if (currency.name == "cur_trace")
        {
            pos_end = pos_trace.position;
        }
        else if (currency.name == "cur_diamond")
        {
            pos_end = pos_shop.position;
        }
        else if (currency.name == "cur_dimension")
        {
            pos_end = pos_dimension.position;
        }
        else if (currency.name == "cur_autosell")
        {
            pos_end = pos_automove.position;
        }
        else if (currency.name.Contains("junk"))
        {
            pos_end = pos_junk.position;
        }

        num = System.Math.Floor(num);

        // Gold is scaled against Get_gold for the character's level: 250 gold with Get_gold at 100
        // gives Ceiling(250 / 100 * 10) = 25 icons before the cap.
        if (currency == player.ins.currency.gold.element)
        {
            num = System.Math.Ceiling(num / data.ins.setting.Get_gold(player.ins.character.lv) * 10);
        }
        if (num > play_max) { num = play_max; }
        for (int i = 0; i < num; i++) { StartCoroutine(IE_Play(currency.icon, pos_start, pos_end, isWorldPos)); }
    }

    public void Play(data_item_element item, Vector3 pos_start, bool isWorldPos)
    {
        Vector3 pos_end = pos_item.position;
        StartCoroutine(IE_Play(item.icon, pos_start, pos_end, isWorldPos));
    }

    public void Play(data_skin_element skin, Vector3 pos_start, bool isWorldPos)
    {
        Vector3 pos_end = pos_skin.position;
        StartCoroutine(IE_Play(skin.icon, pos_start, pos_end, isWorldPos));
    }

    public void Play(data_relic_element relic, int num, Vector3 pos_start, bool isWorldPos)
    {
        if (num > play_max) { num = play_max; }
        Vector3 pos_end = pos_gem.position;
        for (int i = 0; i < num; i++) { StartCoroutine(IE_Play(relic.icon, pos_start, pos_end, isWorldPos)); }
    }

    public void Play(Sprite icon, Vector3 pos_start, Vector3 pos_end, bool isWorldPos)
    {
        StartCoroutine(IE_Play(icon, pos_start, pos_end, isWorldPos));
    }

    #region mini
    IEnumerator IE_Play(Sprite icon, Vector3 pos_start, Vector3 pos_end, bool isWorldPos)
    {
        // With item_effect off, the coroutine ends at once and no icon is shown.
        if (addon.ins.setting.item_effect)
        {
            //쿨타임
            while (doing) { yield return null; }
            doing = true;
            yield return null;

            // While this waits for a free cell, doing stays true, so every other pending IE_Play
            // waits as well.
            while (cell_pool.Count == 0) { yield return null; }

            //월드>UI 좌표 변환
            if (isWorldPos)
            {
                pos_start = Get_WorldToPos(pos_start);
            }

            cell_pool[0].gameObject.SetActive(true);
            cell_pool[0].Play(icon, pos_start, pos_end);
            cell_using.Add(cell_pool[0]);
            cell_pool.RemoveAt(0);

            doing = false;
        }
    }

    Vector3 Get_WorldToPos(Vector3 pos_world)
    {
        // Viewport coordinates run from 0 to 1, so they are scaled by the canvas size and then by
        // its x scale. Viewport 0.5, 0.5 on a 1080 by 1920 canvas at scale 0.01 gives 5.4, 9.6,
        // and then this object's position is added.
        pos_world = Camera.main.WorldToViewportPoint(pos_world);
        pos_world.x *= canvasRect.rect.width;
        pos_world.y *= canvasRect.rect.height;
        pos_world *= canvasRect.localScale.x;
        pos_world += transform.position;

        return pos_world;
    }

    public void Set_using_to_pool(ui_effect_cell cell)
    {
        // When the idle pool is already full, the returning cell is destroyed instead of kept.
        if (cell_pool.Count >= pool_max)
        {
            Destroy(cell.gameObject);
        }
        else
        {
            cell.gameObject.SetActive(false);

            // A cell not tracked in cell_using is only hidden and never added to the pool, so no
            // cell is listed twice.
            if (!cell_using.Contains(cell)) { return; }
            cell_using.Remove(cell);
            cell_pool.Add(cell);
        }
    }
    #endregion
}

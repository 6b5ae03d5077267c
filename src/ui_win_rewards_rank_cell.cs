/*
 * Shows one rank row whose pooled Data is a rank number: its label, one icon per unlock listed for
 * that rank, and a highlight state. Ranks above the player's base_rank lose their outlines and
 * fade to alpha 0.3, while reached ranks keep their outlines at full alpha. Icons come from an
 * inner pool that is built lazily and cleared whenever the row is disabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ui_win_rewards_rank_cell : SimplePool_element<int>
{
    SimplePool<Sprite> pool_icons;
    public GameObject icons_prefab;
    public Transform icons_parent;

    Outline[] _outlines;
    Outline[] outlines
    {
        get
        {
            // Includes inactive children; searched once, then cached.
            if (_outlines == null)
            {
                _outlines = GetComponentsInChildren<Outline>(true);
            }

            return _outlines;
        }
    }

    public CanvasGroup canvasGroup;

    float target_alpha
    {
        get
        {
            // Example: with base_rank 4, row 5 gets 0.3 and row 4 gets 1.
            return (int)player.ins.character.base_rank < this.Data ? 0.3f : 1f;
        }
    }

    void OnDisable()
    {
        if(pool_icons != null)
        {
            pool_icons.Destroy_All();
        }
    }

    public override void Instantiate()
    {
        Refresh();
    }

    public void Refresh_Manual()
    {
        Refresh();
    }

    void Refresh()
    {
        if(pool_icons == null)
        {
            // Built on the first refresh; OnDisable clears it only if it exists.
            this.pool_icons = new SimplePool<Sprite>(icons_prefab, icons_parent, false);
        }

        this.text_rank.text = this.Data.ToString();

        List<Sprite> icons = new List<Sprite>();
        List<RankUnlockObject> contents;
        int max;

        // A rank with no entry leaves the list empty, so no icons are added.
        if (data.ins.rank_unlock_info.rank_contents_pair.ContainsKey(Data))
        {
            contents = data.ins.rank_unlock_info.rank_contents_pair[Data];

            max = contents.Count;

            for(int i =0; i< max; i++)
            {
                icons.Add(contents[i].icon);
            }
        }

        int icon_count = icons.Count;

        for (int i = 0; i < icon_count; i++)
        {
            // A sprite is added only when Get_Element returns null for it, so refreshing again
            // skips icons already pooled.
            if (pool_icons.Get_Element(icons[i]) == null)
            {
                pool_icons.Add_Use(icons[i]);
            }
        }

        if ((int)player.ins.character.base_rank >= this.Data)
        {
            foreach (var element in outlines)
            {
                element.enabled = true;
            }

            canvasGroup.alpha = target_alpha;
        }
        else
        {
            foreach (var element in outlines)
            {
                element.enabled = false;
            }

            canvasGroup.alpha = target_alpha;
        }
    }

    public Text text_rank;
}

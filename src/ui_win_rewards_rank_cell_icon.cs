/*
 * Pooled icon under a rank row that shows its sprite Data in img_icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_rewards_rank_cell_icon : SimplePool_element<Sprite>
{
    public Image img_icon;

    public override void Instantiate()
    {
        this.img_icon.sprite = this.Data;
    }
}

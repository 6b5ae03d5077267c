/*
 * Shop entry for one product. It shows the product name, localized price and reward slots, enables
 * its button from isPurchasable, and starts a purchase on click. It refreshes on enable once the
 * player is loaded, and on each global UI refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class ui_win_shop_cell : MonoBehaviour
{
    public data_iap_element product;

    ui_button _button;
    public ui_button button
    {
        get
        {
            // First access clears the ui_button's existing click listeners and wires OnClick.
            // Refresh_UI's use of button ensures this happens.
            if(_button == null)
            {
                _button = this.GetComponent<ui_button>();
                _button.OnClick.RemoveAllListeners();
                _button.OnClick.AddListener(OnClick);
            }

            return _button;
        }
    }

    public Text text_name;
    public Text text_price;

    public List<Reward_UI> rewards;

    bool isPurchased = false;

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded)
        {
            Refresh_UI();
        }
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    public void Refresh_UI()
    {
        if(this.text_name != null)
        {
            this.text_name.text = this.product.name.get_language();
        }

        if(this.text_price != null)
        {
            this.text_price.text = product.localizedPriceString;
        }

        var rewards_count = this.rewards.Count;
        var product_rewards_count = product.reward.Count;

        // Slots beyond the product's reward count keep their old content, and product rewards
        // beyond the slot count are not shown. Each text is wrapped in a tag named by the
        // currency's name_withoutPrefix.
        for (int i = 0; i < rewards_count; i++)
        {
            if(product_rewards_count > i)
            {
                if(this.rewards[i].img != null)
                {
                    this.rewards[i].img.sprite = product.reward[i].currency.icon;
                }

                this.rewards[i].text.text = string.Format("<{1}>{0}</{1}>", product.reward[i].currency.toStringFormat(product.reward[i].num, false), product.reward[i].currency.name_withoutPrefix);
            }
        }

        button.interactable = product.isPurchasable;
    }

    public void OnClick()
    {
        addon.ins.iap.Purchase(product);
    }

    [Serializable]
    public struct Reward_UI
    {
        public Image img;
        public Text text;
    }
}

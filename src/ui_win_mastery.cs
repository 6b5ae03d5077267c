using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One mastery: its level list (a ui_win_mastery_cell per level) and the button that buys the
/// next level.
/// </summary>
public class ui_win_mastery : ui_win_base
{
    /// <summary>
    /// A struct, so a cell refreshed before the pool hands it a row sees a null mastery and skips.
    /// </summary>
    [System.Serializable]
    public struct MasteryLvPair
    {
        public data_mastery_element mastery;
        public int lv;
    }

    public SimplePool<MasteryLvPair> pool;
    public GameObject prefab;
    public Transform parent;

    public Text text_name;
    public Text text_lv;
    public Text text_price;
    public Button button_buy;

    data_mastery_element mastery;

    private void Awake()
    {
        pool = new SimplePool<MasteryLvPair>(prefab, parent, false);
    }

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded && mastery != null) { Refresh_UI(); }
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    public void Open(data_mastery_element mastery)
    {
        this.mastery = mastery;
        gameObject.SetActive(true);

        var rows = new List<MasteryLvPair>();
        for (int lv = 0; lv < mastery.lv_max; lv++)
        {
            rows.Add(new MasteryLvPair { mastery = mastery, lv = lv });
        }
        pool.Use_withList(rows);

        Refresh_UI();
    }

    void Refresh_UI()
    {
        if (mastery == null) return;

        int lv = player.ins.mastery.dic[mastery.name];
        text_name.text = stringFormat.get_language(mastery.name);
        text_lv.text = stringFormat.compare_now_max(lv, mastery.lv_max, false);

        // At the last level there is no next price.
        bool canBuy = lv < mastery.lv_max;
        button_buy.interactable = canBuy;
        text_price.text = canBuy ? data.ins.currecny.mastery.toStringFormat((int)mastery.levels[lv].price, true) : string.Empty;
    }

    /// <summary>
    /// player_mastery checks the cap and the mastery points, and refreshes the UI.
    /// </summary>
    public void OnClick_Buy()
    {
        if (mastery == null) return;
        player.ins.mastery.Add(mastery);
    }
}

/*
 * Prices an upgrade level in one currency by geometric growth from initial_cost. getUpgradeCost
 * wraps the price in a CurNumPair. getRefundCost pays back a fraction of the previous level's
 * price.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[System.Serializable]
public class UpgradeCostFormular : GarlicFormularInterface<double>
{
    public UpgradeCostFormular(data_currency_element currency_type, int initial_cost, float multiplier, bool refundable, float refund_rate)
    {
        this.currency_type = currency_type;
        this.initial_cost = initial_cost;
        this.multiplier = multiplier;
        this.refundable = refundable;
        this.refund_rate = refund_rate;
    }

    public data_currency_element currency_type;

    public ObscuredInt initial_cost;
    public ObscuredFloat multiplier;

    public bool refundable;
    [ConditionalHideAttribute("refundable", true)]
    public float refund_rate;

    public double Calculate(int level)
    {
        // Rounds up, so level 0 costs exactly initial_cost. For example, initial_cost 100 and
        // multiplier 1.5 at level 2 give 225.
        return Math.Ceiling((int) initial_cost * Math.Pow(multiplier, level));
    }

    public CurNumPair getUpgradeCost(int level)
    {
        return new CurNumPair(currency_type, Calculate(level));
    }

    public CurNumPair getRefundCost(int level)
    {
        double refund_value = 0;
        if (level >= 1)
        {
            // Refunds a share of the price paid to reach this level, which is the cost of level -
            // 1, truncated to int. With the example above, level 3 and rate 0.5 give cost(2) 225 ×
            // 0.5, which truncates to 112. Level 0 refunds nothing.
            refund_value = (int) ( Calculate(level - 1) * refund_rate);
        }
        return new CurNumPair(currency_type, refund_value);
    }
}

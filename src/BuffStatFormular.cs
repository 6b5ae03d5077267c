/*
 * Computes a float buff value for an upgrade level in one of two ways, chosen by op_type. The
 * starting value and factor are kept as ObscuredFloat.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[System.Serializable]
public class BuffStatFormular : GarlicFormularInterface<float>
{
    public enum OperationType
    {
        sum,
        pow
    }

    public BuffStatFormular(OperationType op_type, float initial_value, float factor)
    {
        this.op_type = op_type;
        this.initial_value = initial_value;
        this.factor = factor;
    }

    public OperationType op_type;

    public ObscuredFloat initial_value;
    public ObscuredFloat factor;

    public float Calculate(int level)
    {
        switch (op_type)
        {
            case OperationType.pow:
                // The base grows with level, but the exponent is the player's character lv. For
                // example, factor 0.1, level 2 and character lv 3 give 1.2^3 = 1.728 plus
                // initial_value. Level 0 or below yields 1.
                return level > 0 ? Mathf.Pow(1 + factor * level, player.ins.character.lv) + initial_value : 1;
            case OperationType.sum:
                // The value grows linearly, and level 0 or below yields 0.
                return level > 0 ? initial_value + factor * level : 0;
        }
        return 0;
    }
}

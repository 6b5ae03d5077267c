/*
 * Serializable pair of a difficulty number and a dimensional condition checker.
 */
using UnityEngine;
using SimpleJSON_Ex;
using System;

[Serializable]
public class Dimension_Difficulty_Unlock_Pair
{
    public int difficulty;
    public DimensionalConditionChecker conditionChecker;
}

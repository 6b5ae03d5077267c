/*
 * Decides whether a gate on game state passes. The checker's mode either fixes the answer or hands
 * it to its condition list, which passes only when the list is non-empty and every entry holds.
 * Each Condition reads the player singleton live (rank, dimension state, difficulty, finished
 * quests, ship place), so the result can change between calls and nothing is cached. Add_Condition
 * builds entries in code and creates the list on first use.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class DimensionalConditionChecker
{
    public enum Check_Mode
    {
        Always_Valid,
        Always_Invalid,
        Check_Conditions,
    }
    [Serializable]
    public class Condition
    {
        public enum Condition_Type
        {
            Rank_Over,
            Rank_Base_Over,
            Reach_Rank,
            Reach_Rank_Base,
            Base_Dimension,
            Parallel_Dimension,
            Parallel_Difficulty,
            /// <summary>
            /// Values from here on are explicit, so Parallel_Difficulty is 6, Clear_Quest 7,
            /// Arrive_Place 8, Parallel_Difficulty_Is_Not 9 and Highest_Cleared_Dimension 10.
            /// Serialized conditions store the number, so renumbering changes what existing assets
            /// mean.
            /// </summary>
            Parallel_Difficulty_Is_Not = 9,
            Clear_Quest = 7,
            Arrive_Place = 8,
            Highest_Cleared_Dimension = 10,
        }

        public Condition_Type type;
        /// <summary>
        /// When true, the rank lookup in the Fake_Base state uses base_rank instead of
        /// parallel_rank. It is also passed to is_base_dimension for the two dimension types.
        /// </summary>
        public bool deceived_by_fake_base = false;

        #region Condition-Specific Properties
        public int target_rank = 0;
        public int target_dimension = 0;
        public int target_difficulty = 0;
        public data_quest_element target_quest;
        public data_place_element target_place;
        #endregion

        /// <summary>
        /// The rank that Rank_Over and Reach_Rank compare against. In the Fake_Base state the flag
        /// picks base or parallel rank; in every other state it is the character's plain rank, cast
        /// to int.
        /// </summary>
        private int current_dimension_rank
        {
            get
            {
                switch (player.ins.dimension.dimension_state)
                {
                    case player_dimension.Dimension_State.Fake_Base:
                        return (int)(deceived_by_fake_base ? player.ins.character.base_rank : player.ins.character.parallel_rank);
                    default:
                        return (int)player.ins.character.rank;
                }
            }
        }

        public bool check_condition()
        {
            // Read once before the switch, even for types that never use it.
            int rank = current_dimension_rank;
            switch (type)
            {
                case Condition_Type.Rank_Over:
                    return rank >= target_rank;
                case Condition_Type.Rank_Base_Over:
                    // The base-rank types ignore the fake-base flag and always read base_rank
                    // directly.
                    return ((int)player.ins.character.base_rank) >= target_rank;
                case Condition_Type.Reach_Rank:
                    return rank == target_rank;
                case Condition_Type.Reach_Rank_Base:
                    return ((int)player.ins.character.base_rank) == target_rank;
                case Condition_Type.Base_Dimension:
                    return player.ins.dimension.is_base_dimension(deceived_by_fake_base);
                case Condition_Type.Parallel_Dimension:
                    return !player.ins.dimension.is_base_dimension(deceived_by_fake_base);
                case Condition_Type.Parallel_Difficulty:
                    return player.ins.dimension.current_dimension_difficulty == target_difficulty;
                case Condition_Type.Clear_Quest:
                    return player.ins.quest.done.Contains(target_quest);
                case Condition_Type.Arrive_Place:
                    return player.ins.ship.place == target_place;
                case Condition_Type.Parallel_Difficulty_Is_Not:
                    return !(player.ins.dimension.current_dimension_difficulty == target_difficulty);
                case Condition_Type.Highest_Cleared_Dimension:
                    // Compares against target_difficulty, not target_dimension. For example,
                    // highest cleared 5 with target 3 passes, and target 6 fails.
                    return player.ins.dimension.highest_cleared_dimension >= target_difficulty;
                // Any numeric value outside the listed types fails.
                default:
                    return false;
            }
        }
    }
    public Check_Mode check_mode;
    [Tooltip("각종 컨디션 체크리스트, AND 체크")]
    public List<Condition> conditions;

    /// <summary>
    /// target_difficulty and deceived_by_fake_base can't be set here, so they keep 0 and false.
    /// </summary>
    public void Add_Condition(Condition.Condition_Type type, int target_rank = 0, int target_dimension = 0, data_quest_element target_quest = null, data_place_element target_place = null)
    {
        var condition = new Condition();
        condition.type = type;
        condition.target_rank = target_rank;
        condition.target_dimension = target_dimension;
        condition.target_quest = target_quest;
        condition.target_place = target_place;

        if (this.conditions == null)
            this.conditions = new List<Condition>();
        this.conditions.Add(condition);
    }

    /// <summary>
    /// A mode value outside the three named ones falls through to false.
    /// </summary>
    public bool check_condition()
    {
        switch (check_mode)
        {
            case Check_Mode.Always_Valid:
                return true;
            case Check_Mode.Always_Invalid:
                return false;
            case Check_Mode.Check_Conditions:
                return check_condition_internal();
        }
        return false;
    }
    /// <summary>
    /// A null or empty list gives false, so Check_Conditions with no entries never passes.
    /// Evaluation stops at the first false entry, so later conditions are not read.
    /// </summary>
    bool check_condition_internal()
    {
        if (conditions != null && conditions.Count > 0)
        {
            // AND 체크이므로, 하나라도 거짓이면 거짓.            
            foreach (var condition in conditions)
            {
                if (!condition.check_condition())
                    return false;
            }
            return true;
        }
        return false;
    }
}

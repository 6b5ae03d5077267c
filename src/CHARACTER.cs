/// <summary>
/// Named steps of the character's rank scale, the int that player_character.rank and base_rank
/// hold.
/// </summary>
public static class CHARACTER
{
    public static class rank
    {
        /// <summary>The balloon starts roaming from this base rank.</summary>
        public const int lv3 = 3;
        /// <summary>The live-ops popup shows on load from this base rank on.</summary>
        public const int A = 5;
    }
}

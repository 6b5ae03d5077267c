using SimpleJSON_Ex;

/// <summary>
/// Turns the stored save text back into the tree that player.Load reads.
/// </summary>
public static class player_refiner
{
    public static JSONNode Refine(string data)
    {
        // Text that does not parse to a tree counts as an empty record.
        try { return JSONNode.Parse(data) ?? new JSONClass(); }
        catch (System.FormatException) { return new JSONClass(); }
    }
}

/// <summary>
/// Dimension a quest, tutorial, fish or map background belongs to.
/// </summary>
public enum Dimension_Type
{
    Base,
    Parallel,
    Both
}

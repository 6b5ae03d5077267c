/// <summary>
/// What a cut waits for after its line is typed. None (the default) moves straight on.
/// </summary>
public enum GarlicNextScriptConditionType
{
    None,
    AnyKeyDown,
    WaitForEvent,
}

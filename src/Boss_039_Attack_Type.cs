/// <summary>
/// Side of the boss 039 leg attack, picking which leg glows.
/// </summary>
public enum Boss_039_Attack_Type
{
    Attack_Left,
    Attack_Right
}

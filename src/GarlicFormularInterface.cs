/// <summary>
/// A formula that gives a value for an upgrade level.
/// </summary>
public interface GarlicFormularInterface<T>
{
    T Calculate(int level);
}

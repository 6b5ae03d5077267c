/// <summary>
/// Turns a string code into the text shown for it.
/// </summary>
public interface GarlicStringAdapterInterface
{
    string this[string code] { get; }
}

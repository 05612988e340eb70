/// <summary>
/// Mutable holder for two strings, First and Second.
/// </summary>
internal sealed class StringPair
{
    public string First;
    public string Second;
}

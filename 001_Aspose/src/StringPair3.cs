/// <summary>
/// Holds two strings as a pair of mutable fields, First and Second.
/// </summary>
sealed class StringPair3
{
    internal string First;
    internal string Second;
    internal StringPair3(string first, string second)
    {
        this.First = first;
        this.Second = second;
    }
}

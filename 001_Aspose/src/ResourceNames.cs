/// <summary>
/// Holds a pair of strings, First and Second, fixed at construction.
/// </summary>
internal sealed class ResourceNames
{
    internal readonly string First;

    internal readonly string Second;

    internal ResourceNames(string first, string second)
    {
        First = first;
        Second = second;
    }
}

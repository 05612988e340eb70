/// <summary>
/// AlwaysEqual ignores both arguments and returns true for any pair, nulls included.
/// </summary>
internal sealed class StringComparers
{
    public static bool AlwaysEqual(string _, string __)
    {
        return true;
    }
}

/// <summary>
/// Static holder for a kks token array and a separator character array.
/// </summary>
internal static class TokenTable
{
    public static readonly kks[] Tokens;

    internal static readonly char[] Separators;
}

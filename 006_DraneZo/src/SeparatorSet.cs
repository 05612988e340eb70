/// <summary>
/// Pairs a separator character with a character buffer.
/// </summary>
internal struct SeparatorSet
{
    public char Separator;

    public char[] Buffer;
}

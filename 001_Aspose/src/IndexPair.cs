/// <summary>
/// Mutable holder for a start index and an end index.
/// </summary>
internal sealed class IndexPair
{
    internal int StartIndex;

    internal int EndIndex;
}

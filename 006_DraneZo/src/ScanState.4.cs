/// <summary>
/// Stream segment extended with start and end indexes and an array of integer indices.
/// </summary>
internal sealed class ScanState : StreamSegment
{
    public int StartIndex;

    public int EndIndex;

    public int[] Indices;
}

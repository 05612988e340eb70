/// <summary>
/// Holds a page parser with a start index and an end index.
/// </summary>
internal sealed class ScanState2
{
    public PageParser Source;
    public int StartIndex;
    public int EndIndex;
}

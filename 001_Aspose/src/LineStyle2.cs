/// <summary>
/// Holds a LineCapKind with start and end offsets, plus a name that is set after construction; the
/// two-argument constructor leaves the end at −1.
/// </summary>
internal sealed class LineStyle2
{
    private int startOffset = -1;

    private int endOffset = -1;

    private LineCapKind sourceFile;

    private string sourceName;

    public LineStyle2(LineCapKind kind, int start, int end)
    {
        sourceFile = kind;
        startOffset = start;
        endOffset = end;
    }

    public LineStyle2(LineCapKind kind, int start)
        : this(kind, start, -1)
    {
    }

    public int GetStartOffset()
    {
        return startOffset;
    }

    public int GetEndOffset()
    {
        return endOffset;
    }

    public LineCapKind GetSourceFile()
    {
        return sourceFile;
    }

    public string GetSourceName()
    {
        return sourceName;
    }

    /// <summary>
    /// The name is the only value that can change after construction.
    /// </summary>
    public void SetSourceName(string name)
    {
        sourceName = name;
    }
}

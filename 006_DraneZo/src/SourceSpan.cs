/// <summary>
/// Parse error covering a range of the source
/// </summary>
internal sealed class SourceSpan : ParseException
{
    private int start;
    private int end;

    /// <summary>
    /// Initializes a new instance of this class
    /// </summary>
    /// <param name="start">Start of the range</param>
    /// <param name="end">End of the range</param>
    /// <param name="cursor">Cursor the error was found at</param>
    public SourceSpan(int start, int end, IBufferCursor cursor)
        : base(cursor)
    {
        // Both bounds are stored as given with no ordering check, and either can change later
        // through the setters.
        this.start = start;
        this.end = end;
    }

    public int GetStart()
    {
        return this.start;
    }

    public void SetStart(int value)
    {
        this.start = value;
    }

    public int GetEnd()
    {
        return this.end;
    }

    public void SetEnd(int value)
    {
        this.end = value;
    }

    public override string ToString()
    {
        // The output places the description first, then the start bound, then the end bound, each
        // separated by lookup strings.
        return string.Concat(new object[]
        {
            StringTable5.Lookup(-844754937),
            GetDescription(),
            StringTable5.Lookup(-844754899),
            this.start,
            StringTable5.Lookup(-844753871),
            this.end,
            StringTable5.Lookup(-844754883)
        });
    }
}

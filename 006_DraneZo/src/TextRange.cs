/// <summary>
/// Holds a start index and an end index on top of an ErrorBase2 built from a cursor. ToString
/// combines them with looked-up text.
/// </summary>
internal sealed class TextRange : ErrorBase2
{

    public TextRange(int start, int end, IIndexCursor cursor) : base(cursor)
    {
        this.start = start;
        this.end = end;
    }

    internal int GetStart() => start;

    /// <summary>
    /// The setters do no checks, so start can end up past end.
    /// </summary>
    internal void SetStart(int value)
    {
        start = value;
    }

    internal int GetEnd() => end;

    internal void SetEnd(int value)
    {
        end = value;
    }

    public override string ToString()
    {
        return StringTable5.Lookup(-844754937) + __nad3d2b4c3bd7d116b939d13d() +
			   StringTable5.Lookup(-844754899) + start +
			   StringTable5.Lookup(-844753871) + end +
			   StringTable5.Lookup(-844754883);
    }

	private int start;
	private int end;
}

/// <summary>
/// Forward-only cursor whose position starts at -1, so MoveNext must run before the first read.
/// MoveNext stops at GetLength() - 1 and returns false at once on an empty source.
/// </summary>
internal class SequenceCursor
{
    protected ISequenceSource source;
    protected int position;

    public SequenceCursor(ISequenceSource source)
    {
        this.source = source;
        position = -1;
    }

    public bool MoveNext()
    {
        if (position < source.GetLength() - 1L)
        {
            position++;
            return true;
        }

        return false;
    }

    public int GetPosition()
    {
        return position;
    }

    public long GetCount()
    {
        return source.GetLength();
    }

    public ISequenceSource GetSource()
    {
        return source;
    }
}

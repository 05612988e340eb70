/// <summary>
/// Walks an index across the entry count given by source.ltj(), starting at -1, so MoveNext must
/// succeed before GetIndex is valid. Once the index reaches ltj() minus one, MoveNext returns false
/// and the index stays on the last entry.
/// </summary>
internal class IndexCursor
{
    protected ByteSegment source;

    protected int index;

    public IndexCursor(ByteSegment source)
    {
        this.source = source;
        index = -1;
    }

    public bool MoveNext()
    {
        if ((long)index < source.ltj() - 1)
        {
            index++;
            return true;
        }
        return false;
    }

    public int GetIndex()
    {
        return index;
    }

    public long GetCount()
    {
        return source.ltj();
    }

    public ByteSegment GetSource()
    {
        return source;
    }
}

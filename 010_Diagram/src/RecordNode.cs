/// <summary>
/// Wraps one record of a binary stream. The constructor stores the header, and Load builds a reader
/// over the record's byte range, or an empty reader when that range does not fit inside the data.
/// Children sit in a list and are found by comparing each child header's format code with a
/// VisioStreamRecord value. The lookups return the first match, its index or every match.
/// </summary>
internal class RecordNode
{
    private ByteBuffer reader;

    private BinaryFormatHeader header;

    private ChunkCollection children = new ChunkCollection();

    private ShapeList4 attributes = new ShapeList4();

    internal RecordNode(BinaryFormatHeader header, byte[] data)
    {
        this.header = header;
        // Load is virtual and called from the constructor, so a subclass override runs before the
        // subclass constructor body does.
        Load(data);
    }

    public ByteBuffer GetReader()
    {
        return reader;
    }

    public ChunkCollection GetChildren()
    {
        return children;
    }

    public ShapeList4 GetAttributes()
    {
        return attributes;
    }

    public virtual int GetFieldSize()
    {
        return 4;
    }

    internal BinaryFormatHeader GetHeader()
    {
        return header;
    }

    public VisioStreamRecord GetTypedHeader()
    {
        return (VisioStreamRecord)header.GetFormatCode();
    }

    public RecordNode FindChild(VisioStreamRecord type)
    {
        for (int index = 0; index < GetChildren().Count; index++)
        {
            if (GetChildren()[index].GetHeader().GetFormatCode() == (int)type)
            {
                return GetChildren()[index];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns -1 when no child has that format code.
    /// </summary>
    public int IndexOfChild(VisioStreamRecord type)
    {
        for (int index = 0; index < GetChildren().Count; index++)
        {
            if (GetChildren()[index].GetHeader().GetFormatCode() == (int)type)
            {
                return index;
            }
        }

        return -1;
    }

    public ChunkCollection FindChildren(VisioStreamRecord type)
    {
        ChunkCollection result = new ChunkCollection();
        for (int index = 0; index < GetChildren().Count; index++)
        {
            if (GetChildren()[index].GetHeader().GetFormatCode() == (int)type)
            {
                result.mmf(GetChildren()[index]);
            }
        }

        return result;
    }

    public virtual void Load(byte[] data)
    {
        // The range is rejected when the start is zero, negative or past the end, when the size
        // alone reaches the data length, or when start plus size runs past the end. For example,
        // start 10 and size 8 in 16 bytes fails.
        if (header.GetStartOffset() >= data.Length || header.GetStartOffset() <= 0 || header.GetSectorSize() >= data.Length || header.GetSectorSize() + header.GetStartOffset() > data.Length)
        {
            reader = new ByteBuffer(data, 0, 0);
        }
        else
        {
            // Binary-format headers get a PayloadReader; all others get a plain ByteBuffer over
            // the same range.
            reader = header.IsBinaryFormat() ? new PayloadReader(data, header.GetSectorSize(), header.GetStartOffset()) : new ByteBuffer(data, header.GetSectorSize(), header.GetStartOffset());
        }
    }
}

/// <summary>
/// Wraps a byte buffer and changes only how tokens are made: a request of kind 3 goes to the base
/// buffer, and any other kind returns a ByteBlockRecord over this buffer's atmm field, using start
/// 0 and length 3 or the caller's start and length. Every constructor forwards to the base, and the
/// WritableContent one first turns the content into bytes with TryToBytes, read from offset 0.
/// </summary>
internal class ByteChartData : ByteBuffer4
{
    public ByteChartData(byte value, int count) : base(value, count)
    {
    }

    public ByteChartData(byte[] data) : this(data, 0)
    {
    }

    public ByteChartData(byte[] data, int offset) : base(data, offset)
    {
    }

    public ByteChartData(int capacity) : base(capacity)
    {
    }

    public ByteChartData(WritableContent content) : this(content.TryToBytes(), 0)
    {
    }

    internal ByteChartData(byte[] data, bool flag) : base(data, flag)
    {
    }

    internal override IAppendable GetToken(int kind)
    {
        if (3 == kind)
        {
            return base.GetToken(kind);
        }
        return new ByteBlockRecord(0, 3, this.atmm);
    }

    internal override IAppendable GetToken(int kind, int start, int length)
    {
        if (3 == kind)
        {
            return base.GetToken(kind, start, length);
        }
        return new ByteBlockRecord(start, length, this.atmm);
    }
}

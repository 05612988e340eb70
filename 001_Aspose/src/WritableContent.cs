/// <summary>
/// A base for content that exposes its data through Open(). Writing, byte conversion, hashing and
/// equality all delegate to the BinaryObject that Open returns, and Open runs again on each call.
/// ToBytes and ToBytesOf request offset 0 and length 0, and TryToBytes turns an IOException into
/// null. Equals holds for the same reference, for opened objects that are the same reference, or
/// when IsEqualTo reports them equal, and any IStreamBase counts as comparable.
/// </summary>
internal abstract class WritableContent : IStreamBase
{
    protected WritableContent()
    {
    }

    public virtual void WriteToStream(System.IO.Stream stream)
    {
        this.Open().WriteToStream(stream);
    }

    public virtual void WriteToStreamAs(System.IO.Stream stream, string filter)
    {
        Open().WriteToStreamAs(stream, filter);
    }

    public byte[] ToBytes()
    {
        return this.WriteRange(StringTable.xjd(-301979463), 0, 0);
    }

    public byte[] ToBytesOf(string filter)
    {
        return WriteRange(filter, 0, 0);
    }

    internal virtual byte[] WriteRange(string format, int offset, int length)
    {
        return Open().WriteRange(format, offset, length);
    }

    public byte[] TryToBytes()
    {
        try
        {
            return this.ToBytesOf(StringTable.xjd(-301979465));
        }
        catch (System.IO.IOException)
        {
            return null;
        }
    }

    public abstract BinaryObject Open();

    public sealed override int GetHashCode()
    {
        return this.Open().HashValue();
    }

    public sealed override bool Equals(object value)
    {
        if (value == this)
        {
            return true;
        }

        IStreamBase other = value as IStreamBase;
        if (other == null)
        {
            return false;
        }

        BinaryObject own = this.Open();
        BinaryObject otherContent = other.Open();
        if (own != otherContent && (otherContent == null || !own.IsEqualTo(otherContent)))
        {
            return false;
        }

        return true;
    }
}

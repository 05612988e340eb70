using System;
using System.IO;

internal sealed class ByteBuffer2 : ByteSource, IByteBuffer3, IByteBuffer2
{
    /// <summary>
    /// The array is stored, not copied, so writes through the indexer or ReadFrom are visible to
    /// whoever supplied it. Null is rejected here.
    /// </summary>
    public ByteBuffer2(byte[] bytes)
    {
        if (bytes == null)
        {
            throw new ArgumentNullException(StringTable2.GetString2(-1499898295));
        }
        this.data = bytes;
    }

    /// <summary>
    /// Returns the live array. Resize may later replace it.
    /// </summary>
    internal byte[] GetBytes()
    {
        var _ = this;
        return _.data;
    }

    public int GetLength()
    {
        var _ = this;
        return _.data.Length;
    }

    public long GetLongLength()
    {
        var _ = this;
        return (long)_.data.Length;
    }

    public byte this[int index]
    {
        get
        {
            var _ = this;
            byte[] buffer = _.data;
            int position = index;
            return buffer[position];
        }
        set
        {
            var _ = this;
            byte[] buffer = _.data;
            int position = index;
            byte propValue = value;
            buffer[position] = propValue;
        }
    }

    public byte this[long index]
    {
        get
        {
            var _ = this;
            byte[] buffer = _.data;
            long position = index;
            return buffer[position];
        }
    }

    public void __nede52e884a1a7e039eaa322c(Stream stream)
    {
        this.__nede52e884a1a7e039eaa322c(stream, 0L, (long)
            this.GetLength());
    }

    /// <summary>
    /// offset and count are cast to int, so both must fit in int and stay within the array.
    /// </summary>
    public void __nede52e884a1a7e039eaa322c(Stream stream, long offset, long count)
    {
        var _ = this;
        Stream target = stream;
        byte[] buffer = _.data;
        long start = offset;
        target.Write(buffer, (int)start, (int)count);
    }

    /// <summary>
    /// Returns the number of bytes actually read. This can be fewer than count, and it is 0 at end
    /// of stream.
    /// </summary>
    public int ReadFrom(Stream stream, long offset, long count)
    {
        var _ = this;
        Stream source = stream;
        byte[] buffer = _.data;
        long start = offset;
        return source.Read(buffer, (int)start, (int)count);
    }

    /// <summary>
    /// An equal size keeps the same array. Otherwise a new array replaces it: growing from 4 to 6
    /// keeps the 4 bytes and appends two zeros, and arrays returned earlier by GetBytes no longer
    /// track the buffer.
    /// </summary>
    public void Resize(int size)
    {
        if (size == this.data.Length)
        {
            return;
        }
        Array.Resize<byte>(ref this.data, size);
    }

    /// <summary>
    /// After this, any member that dereferences data throws NullReferenceException.
    /// </summary>
    protected override void Dispose()
    {
        this.data = null;
        base.Dispose();
    }

    private byte[] data;
}

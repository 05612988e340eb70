/*
 * Wraps a ByteBuffer5 as a read-only stream that callers fill with AppendBytes or AppendRange and
 * empty through Read, ReadByte, SkipBytes or DrainTo. Read, SkipBytes and DrainTo cap their count
 * at the length the buffer reports, so asking for more than is held returns fewer bytes instead of
 * failing.
 */
using System;

internal sealed class ByteBufferStream : ReadOnlyStreamBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ByteBuffer5 data;

    public ByteBufferStream()
    {
        this.data = new ByteBuffer5();
    }

    public void AppendBytes(byte[] bytes)
    {
        data.Append(bytes, 0, bytes.Length);
    }

    public void AppendRange(byte[] bytes, int offset, int count)
    {
        data.Append(bytes, offset, count);
    }

    public int DrainTo(byte[] target)
    {
        // With 10 bytes held and a 4-byte target, count is 4 and only the first 4 target slots are
        // written; an empty buffer gives 0.
        int count = System.Math.Min(data.GetLength(), target.Length);
        data.CopyTo(target, 0, count, 0);
        return count;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        StreamUtil.axgd(buffer, offset, count);
        int read = System.Math.Min(data.GetLength(), count);
        data.ReadInto(buffer, offset, read, 0);
        return read;
    }

    public override int ReadByte()
    {
        if (data.GetLength() == 0)
        {
            return -1;
        }
        else
        {
            // The mask keeps the result in 0–255, so -1 comes only from the empty-buffer branch
            // above.
            return data.ReadBytes(1, 0)[0] & 0xFF;
        }
    }

    public long SkipBytes(long count)
    {
        int skipped = System.Math.Min((int)count, data.GetLength());
        data.Skip(skipped);
        return skipped;
    }

    public int AvailableBytes()
    {
        return data.GetLength();
    }
}

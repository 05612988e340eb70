/*
 * Backs a ByteBufferBase with a caller's byte array: single bytes and spans are copied in and out
 * with Array.Copy, and ranges are written straight to a writer's underlying stream.
 */
using System;
using System.IO;

internal sealed class ByteArrayBuffer : ByteBufferBase
{
    private byte[] data;

    /// <summary>
    /// The array is kept by reference, not copied, so the caller's changes show through.
    /// </summary>
    public ByteArrayBuffer(byte[] buf, int offset)
        : base(offset, buf.Length)
    {
        data = buf;
    }

    protected override void SetByte(int pos, byte value)
    {
        data[pos] = value;
    }

    protected override int WriteSpan(int pos, byte[] buffer, int offset, int size)
    {
        Array.Copy(buffer, offset, data, pos, size);
        return size;
    }

    protected override int GetByte(int pos)
    {
        byte t = data[pos];
        return t;
    }

    protected override int ReadSpan(int pos, byte[] buffer, int offset, int size)
    {
        Array.Copy(data, pos, buffer, offset, size);
        return size;
    }

    public override void Flush()
    {
        // Drops the array reference; the buffer cannot be used afterwards.
        data = null;
    }

    public override int WriteTo(System.IO.StreamWriter stream, int offset, int size)
    {
        // Buffered writer output is flushed first so the raw bytes land after it.
        stream.Flush();
        stream.BaseStream.Write(data, offset, size);
        return size;
    }
}

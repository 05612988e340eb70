/*
 * Keeps written bytes in a private array that starts at InitialCapacity, 256 bytes, and grows on
 * demand. Writes extend the array through EnsureCapacity, reads copy straight out of it without
 * growing, and WriteToStream copies a span of it to a writer's base stream. Once ReleaseBuffer
 * nulls the array, any later read or write fails with a null reference.
 */
using System;
using System.IO;

internal sealed class GrowableByteStream : StreamBase {
    public GrowableByteStream() : base(0, unchecked(2147483647), true)
    {
        buffer = new byte[InitialCapacity];
    }

    private static int InitialCapacity = 256;
    private byte[] buffer;

    protected override void WriteByte(int position, byte value)
    {
        EnsureCapacity(position + 1);
        buffer[position] = value;
    }

    protected override int WriteBytes(int position, byte[] source, int offset, int count)
    {
        EnsureCapacity(position + count);
        Array.Copy(source, offset, buffer, position, count);
        return count;
    }

    protected override int ReadByte(int position)
    {
        return buffer[position];
    }

    protected override int ReadBytes(int position, byte[] target, int offset, int count)
    {
        Array.Copy(buffer, position, target, offset, count);
        return count;
    }

    public override void ReleaseBuffer()
    {
        buffer = null;
    }

    public override int WriteToStream(StreamWriter writer, int offset, int count)
    {
        // Flushes first so that text still buffered in the writer reaches the base stream ahead of
        // these raw bytes.
        writer.Flush();
        writer.BaseStream.Write(buffer, offset, count);
        return count;
    }

    private void EnsureCapacity(int size)
    {
        if (size <= buffer.Length) {
            return;
        }
        // Grows to at least double the current size. With 256 bytes, a write needing 300 allocates
        // 512, while one needing 1000 allocates exactly 1000; the existing bytes are copied
        // across.
        size = Math.Max(size, buffer.Length * 2);
        byte[] larger = new byte[size];
        Array.Copy(buffer, 0, larger, 0, buffer.Length);
        buffer = larger;
    }
}

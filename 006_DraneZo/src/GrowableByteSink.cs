/*
 * Byte sink that keeps its data in one in-memory array, which starts at 256 bytes and grows
 * whenever a write reaches past its end. Reads copy straight out of that array. The stream method
 * flushes the writer first, so text still buffered in it is written ahead of the raw slice of the
 * array.
 */
using System;
using System.IO;

internal sealed class GrowableByteSink : ByteSinkBase
{
    public GrowableByteSink()
        : base(0, int.MaxValue, true)
    {
        this.buffer = new byte[GrowableByteSink.InitialCapacity];
    }

    protected override void WriteByte(int a, byte b)
    {
        this.EnsureCapacity(a + 1);
        this.buffer[a] = b;
    }

    protected override int WriteBytes(int a, byte[] b, int c, int d)
    {
        this.EnsureCapacity(a + d);
        Array.Copy(b, c, this.buffer, a, d);
        return d;
    }

    protected override int ReadByte(int a)
    {
        return this.buffer[a];
    }

    protected override int ReadBytes(int a, byte[] b, int c, int d)
    {
        Array.Copy(this.buffer, a, b, c, d);
        return d;
    }

    public override void Release()
    {
        this.buffer = null;
    }

    public override int __necec618e418108d8b394319e(StreamWriter a, int b, int c)
    {
        a.Flush();
        a.BaseStream.Write(this.buffer, b, c);
        return c;
    }

    private void EnsureCapacity(int a)
    {
        if (a <= this.buffer.Length)
        {
            return;
        }
        // Grows to at least double the current size: with 256 bytes and a write needing 301, the
        // new size is max(301, 512) = 512.
        a = System.Math.Max(a, this.buffer.Length * 2);
        byte[] array = new byte[a];
        Array.Copy(this.buffer, 0, array, 0, this.buffer.Length);
        this.buffer = array;
    }

    private byte[] buffer;

    private static int InitialCapacity = 256;
}

/*
 * Wraps a Stream with big-endian writers, position queries and absolute seeking. Disposal closes
 * the underlying stream only when do_close was set at construction.
 */
using System;
using System.IO;

internal sealed class StreamWrapper : IDisposable
{

    private System.IO.Stream target;
    private bool do_close;

    public StreamWrapper(System.IO.Stream target, bool do_close)
    {
        this.target = target;
        this.do_close = do_close;
    }

    public long GetPosition()
    {
        return this.target.Position;
    }

    public long GetLength()
    {
        return this.target.Length;
    }

    public bool IsAtEnd()
    {
        // True once the position reaches the length: with length 10, position 9 gives false and 10
        // gives true, and an empty stream is always at end.
        return this.GetPosition() > this.GetLength() - 1;
    }

    public void SeekTo(long position)
    {
        System.IO.Stream target = this.target;
        target.Seek(position, SeekOrigin.Begin);
    }

    public void WriteUInt8(byte value)
    {
        this.target.WriteByte(value);
    }

    public void WriteUInt16Bytes(ushort value)
    {
        // High byte first: 0x1234 is written as 0x12 then 0x34.
        this.target.WriteByte((byte)(value >> 8));
        this.target.WriteByte((byte)value);
    }

    public void WriteUInt16Pair(ushort value)
    {
        this.target.WriteByte((byte)(value >> 8));
        this.target.WriteByte((byte)value);
    }

    public void WriteByteValue(byte value)
    {
        this.target.WriteByte(value);
    }

    public void WriteBigEndianInt(int nbytes, int value)
    {
        for (var i = nbytes; i > 0; --i)
        {
            // Writes the low nbytes bytes, most significant first: nbytes 3 with 0x0A0B0C gives 0A
            // 0B 0C. Higher bytes are dropped, and nbytes 0 writes nothing.
            var b = (byte)(value >> ((i - 1) * 8));
            target.WriteByte(b);
        }
    }

    public void WriteBytes(byte[] piece)
    {
        this.target.Write(piece, 0, piece.Length);
    }

    public void WriteByteRange(byte[] array, int offset, int nelems)
    {
        this.target.Write(array, offset, nelems);
    }

    /// <summary>
    /// Implemented explicitly, so it is reached only through IDisposable, for example by a using
    /// block.
    /// </summary>
    void IDisposable.Dispose()
    {
        if (this.do_close)
            this.target.Close();
    }
}

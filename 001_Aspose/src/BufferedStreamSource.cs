/*
 * Exposes ByteSource3's byte-array and stream constructors unchanged; each overload forwards its
 * arguments straight to the base.
 */
using System.IO;

internal sealed class BufferedStreamSource : ByteSource3
{
    public BufferedStreamSource(byte[] data) : base(data) { }
    public BufferedStreamSource(Stream stream) : base(stream) { }
    public BufferedStreamSource(Stream stream, int size) : base(stream, size) { }
    public BufferedStreamSource(Stream stream, int size, bool flag) : base(stream, size, flag) { }
}

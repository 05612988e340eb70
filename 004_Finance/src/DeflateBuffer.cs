/*
 * Groups an input buffer, a larger output buffer and a ZlibStream wired to both arrays, with
 * public fields for length, level, position, checksum and status.
 */
using System.Runtime.CompilerServices;

internal sealed class DeflateBuffer
{
    public DeflateBuffer(int size, ByteSource source, CompressionSettings settings, int level)
    {
        this.InputBuffer = new byte[size];
        // Adds ten bytes per started 32768-byte block of input, so a 65536-byte input gets 65536 +
        // 3 * 10 = 65566 bytes.
        int num = size + (size / 32768 + 1) * 5 * 2;
        this.OutputBuffer = new byte[num];
        this.Encoder = new ZlibStream();
        this.Encoder.Initialize(source, false);
        this.Encoder.OutputBuffer = this.OutputBuffer;
        this.Encoder.InputBuffer = this.InputBuffer;
        this.Level = level;
    }

    public byte[] InputBuffer;

    public byte[] OutputBuffer;

    public int InputLength;

    public int Level;

    public int Position;

    public int Checksum;

    public int Status;

    public ZlibStream Encoder;
}

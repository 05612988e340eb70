/*
 * Encodes the mapper's even-indexed mapped values as 16-bit differences from the previous value,
 * starting from 0, into an in-memory buffer that ToByteArray copies out, after a two-byte
 * big-endian count.
 */
using System.IO;
internal sealed class DeltaEncoder
{
    private StreamWriter writer;
    public DeltaEncoder()
    {
        writer = new StreamWriter(new MemoryStream());
        writer.AutoFlush = true;
    }
    /// <summary>
    /// Each constant derives from the one above, so the declaration order must stay: 255, 248, 247,
    /// 240, 239, 238, with Range also 238.
    /// </summary>
    private static int MaxCode = 255;
    private static int PositiveBase = MaxCode - 7;
    private static int NegativeMax = PositiveBase - 1;
    private static int NegativeLimit = NegativeMax - 7;
    private static int NegativeBase = NegativeLimit - 1;
    private static int EscapeCode = NegativeBase - 1;
    private static int Range = EscapeCode;
    public void WriteDeltas(IndexMapper mapper)
    {
        int quotient,
            i,
            delta;
        int count = mapper.GetHalfCount();
        writer.BaseStream.WriteByte((byte)(count >> 8));
        writer.BaseStream.WriteByte((byte)count);
        int magnitude;
        int previous = 0;
        for (i = 0; i < count; i++)
        {
            int current = mapper.GetMappedIndex(i * 2);
            delta = (short)(current - previous);
            magnitude = System.Math.Abs(delta);
            quotient = magnitude / Range;
            // Small deltas write a remainder byte 0..237, preceded by 248..255 for a positive
            // quotient of 1..8, or by 239..247 for any negative delta; for example, 500 gives 249,
            // 24 and -5 gives 239, 5.
            if (quotient <= 8)
            {
                if (delta < 0)
                {
                    writer.BaseStream.WriteByte((byte)(NegativeBase + quotient));
                    writer.BaseStream.WriteByte((byte)(magnitude - quotient * Range));
                }
                else
                {
                    if (quotient > 0)
                    {
                        writer.BaseStream.WriteByte((byte)(PositiveBase + quotient - 1));
                    }
                    writer.BaseStream.WriteByte((byte)(magnitude - quotient * Range));
                }
            }
            else
            {
                // Magnitudes above 2141 write the escape byte 238, then the delta as two
                // big-endian bytes; for example, 3000 gives 238, 0x0B, 0xB8.
                writer.BaseStream.WriteByte((byte)EscapeCode);
                writer.BaseStream.WriteByte((byte)(delta >> 8));
                writer.BaseStream.WriteByte((byte)delta);
            }
            previous = current;
        }
    }
    public byte[] ToByteArray()
    {
        return ((MemoryStream)writer.BaseStream).ToArray();
    }
}

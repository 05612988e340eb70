internal sealed class VersionHeader
{
    public string Signature;
    internal int Major;
    public int Minor;
    internal int Revision;

    public VersionHeader(BinaryStreamReader reader)
    {
        Signature = new string(reader.ReadAsciiChars(4));
        Major = reader.ReadInt32();
        Minor = reader.ReadInt32();
        Revision = reader.ReadInt32();
    }

    /// <summary>
    /// Each char is cast to one byte, so only ASCII signatures round-trip with the reader's
    /// four-char read.
    /// </summary>
    internal void Write(BinaryPrimitiveWriter writer)
    {
        for (int i = 0; i < Signature.Length; i++)
        {
            writer.WriteByte((byte)Signature[i]);
        }
        writer.WriteInt32(Major);
        writer.WriteInt32(Minor);
        writer.WriteInt32(Revision);
    }

    /// <summary>
    /// Sums big-endian 32-bit words, wrapping on overflow. A tail of one to three bytes is padded
    /// with zeros, so bytes 01 02 03 04 05 give 0x01020304 + 0x05000000. With length 4k the tail
    /// adds 0.
    /// </summary>
    internal static int ComputeChecksum(byte[] data, int offset, int length)
    {
        int sum = 0;
        int position = offset;
        int end = offset + length;
        int b0, b1, b2, b3;
        int words = length / 4;
        for (int i = 0; i < words; i++)
        {
            b0 = data[position++];
            b1 = data[position++];
            b2 = data[position++];
            b3 = data[position++];
            sum += b3 | b2 << 8 | b1 << 16 | b0 << 24;
        }

        b0 = position >= end ? 0 : data[position++];
        b1 = position >= end ? 0 : data[position++];
        b2 = position >= end ? 0 : data[position++];
        // Only three tail bytes can remain, so the lowest byte is always zero here.
        sum += b2 << 8 | b1 << 16 | b0 << 24;
        return sum;
    }
}

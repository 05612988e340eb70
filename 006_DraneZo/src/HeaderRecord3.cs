/// <summary>
/// Header record with a four-character signature and three values.
/// </summary>
internal sealed class HeaderRecord3
{
    /// <summary>
    /// The signature
    /// </summary>
    public string Signature;
    /// <summary>
    /// The first value
    /// </summary>
    internal int FirstValue;
    /// <summary>
    /// The second value
    /// </summary>
    public int SecondValue;
    /// <summary>
    /// The third value
    /// </summary>
    internal int ThirdValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="HeaderRecord3"/> class.
    /// </summary>
    /// <param name="reader">The reader.</param>
    public HeaderRecord3(ReaderAdapter reader)
    {
        // The signature is exactly four ASCII characters, and WriteTo writes back one byte per
        // character.
        this.Signature = new string(reader.ReadAsciiChars(4));
        this.FirstValue = reader.ReadBigEndianInt32();
        this.SecondValue = reader.ReadBigEndianInt32();
        this.ThirdValue = reader.ReadBigEndianInt32();
    }

    /// <summary>
    /// Writes the record to the specified writer.
    /// </summary>
    /// <param name="writer">The writer.</param>
    internal void WriteTo(BinaryPacker writer)
    {
        for (int j = 0; j < this.Signature.Length; j++)
        {
            writer.WriteByte((byte)this.Signature[j]);
        }

        // These are written in whatever byte order the packer uses, and they were read as
        // big-endian.
        writer.WriteInt32(this.FirstValue);
        writer.WriteInt32(this.SecondValue);
        writer.WriteInt32(this.ThirdValue);
    }

    /// <summary>
    /// Computes the checksum.
    /// </summary>
    /// <param name="bytes">The bytes.</param>
    /// <param name="offset">The offset.</param>
    /// <param name="length">The length.</param>
    /// <returns>System.Int32.</returns>
    internal static int ComputeChecksum(byte[] bytes, int offset, int length)
    {
        int sum = 0;
        int i = offset;
        int l;
        // The bytes are summed as big-endian 32-bit words, and overflow wraps around without any
        // error.
        int j = length / 4;
        for (l = 0; l < j; l++)
        {
            byte c0 = bytes[i++];
            byte c1 = bytes[i++];
            byte c2 = bytes[i++];
            byte c3 = bytes[i++];
            int n = c3 & 0xFF | ((c2 & 0xFF) << 8) | ((c1 & 0xFF) << 16) |
                    ((c0 & 0xFF) << 24);
            sum += n;
        }

        int c;
        // The tail is compared against offset + length, the end of the range.
        if (i >= offset + length)
        {
            c = 0;
        }
        else
        {
            c = bytes[i++];
        }

        int d;
        if (i >= offset + length)
        {
            d = 0;
        }
        else
        {
            d = bytes[i++];
        }

        int e;
        if (i >= offset + length)
        {
            e = 0;
        }
        else
        {
            e = bytes[i++];
        }

        // Up to three leftover bytes are padded with zeros on the right into one last word. For
        // example, a tail of 01 02 adds 0x01020000.
        int n1 = 0 | ((e & 0xFF) << 8) | ((d & 0xFF) << 16) |
                 ((c & 0xFF) << 24);
        sum += n1;
        return sum;
    }
}

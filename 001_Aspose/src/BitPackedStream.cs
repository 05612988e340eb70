/// <summary>
/// Reads and writes the Coefficients array as bytes, packing four coefficients of 14 bits each into
/// every 7 bytes. ToBytes reduces each coefficient by Parameters.GetModulus() before packing it.
/// FromBytes reverses the same bit layout, then sets the slot at Parameters.GetLength() - 1 to
/// zero. The shifts and masks in the two methods mirror each other, so a change to one must be made
/// in both. Only a remainder of two coefficients gets a tail.
/// </summary>
internal sealed class BitPackedStream : Packed13BitCodec
{
    internal BitPackedStream(DoubledSizeBase ban) : base(ban)
	{
	}

    private static readonly int blockSize = 1376;
    private static readonly int quarterBlockSize = blockSize / 4;
    private static readonly int sixteenthBlockSize = blockSize / 16;

    public override byte[] ToBytes(int block)
    {
        // The caller sets the buffer size. It must hold 7 bytes per full group of four, plus 4
        // more when the count leaves two over.
        byte[] data = new byte[block];
        short[] ir = new short[4];
        int i;

        for (i = 0; i < Parameters.GetCount() / 4; i++)
        {
            for (int j = 0; j < 4; j++)
                ir[j] = (short)BitPackerBase.ModUnsigned(((uint)(this.Coefficients[(4 * i) + j]) & 0xffff), (uint)Parameters.GetModulus());

            // ir[0] fills byte 0 and the low 6 bits of byte 1. ir[1] fills the top 2 bits of byte
            // 1, byte 2 and the low nibble of byte 3. ir[2] and ir[3] continue the same way.
            // Example: ir[0] = 0x1234 and ir[1] = 3 give byte 0 = 0x34 and byte 1 = 0x12 | 0xC0 =
            // 0xD2.
            data[7 * i] = (byte)(ir[0]);
            data[7 * i + 1] = (byte)((ir[0] >> 8) | ((ir[1] & 0x03) << 6));
            data[7 * i + 2] = (byte)(ir[1] >> 2);
            data[7 * i + 3] = (byte)((ir[1] >> 10) | ((ir[2] & 0x0F) << 4));
            data[7 * i + 4] = (byte)(ir[2] >> 4);
            data[7 * i + 5] = (byte)((ir[2] >> 12) | ((ir[3] & 0x3F) << 2));
            data[7 * i + 6] = (byte)((ir[3] >> 6));
        }
        // After the loop, i equals count / 4, so the two leftover coefficients go directly after
        // the last full group.
        if (Parameters.GetCount() % 4 == 2)
        {
            ir[0] = (short)BitPackerBase.ModUnsigned(((uint)(Coefficients[Parameters.GetCount() - 2])) & 0xffff, (uint)Parameters.GetModulus());
            ir[1] = (short)BitPackerBase.ModUnsigned(((uint)(Coefficients[Parameters.GetCount() - 1])) & 0xffff, (uint)Parameters.GetModulus());
            data[7 * i] = (byte)(ir[0]);
            data[7 * i + 1] = (byte)((ir[0] >> 8) | ((ir[1] & 0x03) << 6));
            data[7 * i + 2] = (byte)(ir[1] >> 2);
            data[7 * i + 3] = (byte)(ir[1] >> 10);
        }

        return data;
    }

    public override void FromBytes(byte[] data)
    {
        int i;
        for (i = 0; i < Parameters.GetCount() / 4; i++)
        {
            // Decoding the bytes from the example, 0x34 | (0xD2 & 0x3F) << 8, gives back 0x1234.
            Coefficients[4 * i] = (ushort)((data[7 * i] & 0x000000ff) | (((((uint)(data[7 * i + 1]) & 0x000000ff)) & 0x3f)) << 8);
            Coefficients[4 * i + 1] = (ushort)(((((uint)(data[7 * i + 1]) & 0x000000ff)) >> 6) | (((uint)(data[7 * i + 2]) & 0x000000ff)) << 2 | (((uint)(data[7 * i + 3]) & 0x0f)) << 10);
            Coefficients[4 * i + 2] = (ushort)(((((uint)(data[7 * i + 3]) & 0x000000ff)) >> 4) | (((((uint)(data[7 * i + 4]) & 0x000000ff)) & 0x000000ff) << 4) | (((uint)(data[7 * i + 5]) & 0x03) << 12));
            Coefficients[4 * i + 3] = (ushort)(((((uint)(data[7 * i + 5]) & 0x000000ff)) >> 2) | (((uint)(data[7 * i + 6]) & 0x000000ff) << 6));
        }

        if (Parameters.GetCount() % 4 == 2)
        {
            Coefficients[4 * i] = (ushort)((data[7 * i]) | ((data[7 * i + 1]) & 0x3f) << 8);
            Coefficients[4 * i + 1] = (ushort)((data[7 * i + 1] >> 6) | (data[7 * i + 2] << 2) | ((data[7 * i + 3]) & 0x0f) << 10);
        }
        // This slot is cleared after decoding, whatever the bytes held.
        Coefficients[Parameters.GetLength() - 1] = 0;
    }
}

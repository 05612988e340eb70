/// <summary>
/// Packs arrays of small integers into byte buffers and unpacks them again, at widths of 3, 4, 6,
/// 10, 12 or 13 bits, and also one bit per value. The layout parameters are copied once from a
/// KeyedCipher at construction: width values per row, height rows, bitsPerComponent, bytesPerRow
/// and pixelsPerByte for row offsets, components for bit expansion, and badSize. Within each group,
/// values are laid out least significant bit first, earlier values in lower bytes. Each pack method
/// has an unpack counterpart with the same layout. The row methods call the per-row helpers once
/// per row at a computed offset.
/// </summary>
internal sealed class BitReader
{
    private readonly int width;
    private readonly int height;
    /// <summary>
    /// Selects the 3, 4 or 6-bit path in PackValues and UnpackValues; any other value makes both
    /// methods do nothing.
    /// </summary>
    private readonly int bitsPerComponent;
    private readonly int components;
    private readonly int pixelsPerByte;
    private readonly int bytesPerRow;
    /// <summary>
    /// When true, the 13-bit row helpers use 12 bits per value (2 values in 3 bytes) instead of 13
    /// (8 values in 13 bytes).
    /// </summary>
    private readonly bool badSize;
    internal BitReader(KeyedCipher pool)
    {
        width = pool.GetTableSize();
        height = pool.GetDegree();
        bitsPerComponent = pool.GetParamB();
        components = pool.GetHeaderSize();
        pixelsPerByte = pool.GetRoundCount();
        bytesPerRow = pool.GetBlockBytes();
        badSize = pool.IsFastMode();
    }

    /// <summary>
    /// Writes width/8, width/2 or width/4 groups starting at data[from]. Values past the last full
    /// group are ignored, and each value is masked to its width, so higher bits are dropped.
    /// </summary>
    public void PackValues(byte[] data, int from, short[] values)
    {
        if (bitsPerComponent == 3)
        {
            int i = 0;
            for (; i < width / 8; i++)
            {
                int num2 = 3 * i;
                int num3 = 8 * i;
                // Eight 3-bit values go into 3 bytes: value 2 straddles bytes 0 and 1 (2 bits + 1
                // bit), and value 5 straddles bytes 1 and 2 (1 bit + 2 bits).
                data[from + num2] = (byte)((values[num3] & 7) | ((values[num3 + 1] & 7) << 3) | ((values[num3 + 2] & 3) << 6));
                data[from + num2 + 1] = (byte)(((values[num3 + 2] >> 2) & 1) | ((values[num3 + 3] & 7) << 1) | ((values[num3 + 4] & 7) << 4) | ((values[num3 + 5] & 1) << 7));
                data[from + num2 + 2] = (byte)(((values[num3 + 5] >> 1) & 3) | ((values[num3 + 6] & 7) << 2) | ((values[num3 + 7] & 7) << 5));
            }
            return;
        }
        if (bitsPerComponent == 4)
        {
            int i = 0;
            for (; i < width / 2; i++)
            {
                int num2 = i;
                int num3 = 2 * i;
                // For example, values 3 and 10 give 3 | 10 << 4 = 163.
                data[from + num2] = (byte)((values[num3] & 15) | ((values[num3 + 1] & 15) << 4));
            }
            return;
        }
        if (bitsPerComponent == 6)
        {
            int i = 0;
            for (; i < width / 4; i++)
            {
                int num2 = 3 * i;
                int num3 = 4 * i;
                // Four 6-bit values go into 3 bytes: value 1 splits 2 + 4 bits over bytes 0 and 1,
                // and value 2 splits 4 + 2 bits over bytes 1 and 2.
                data[from + num2] = (byte)((values[num3] & 0x3F) | ((values[num3 + 1] & 3) << 6));
                data[from + num2 + 1] = (byte)(((values[num3 + 1] >> 2) & 15) | ((values[num3 + 2] & 15) << 4));
                data[from + num2 + 2] = (byte)(((values[num3 + 2] >> 4) & 3) | ((values[num3 + 3] & 0x3F) << 2));
            }
        }
    }

    /// <summary>
    /// Inverse of PackValues for the same bitsPerComponent; results are non-negative and fill only
    /// the slots of complete groups.
    /// </summary>
    public void UnpackValues(byte[] data, int from, short[] to)
    {
        if (bitsPerComponent == 3)
        {
            int i = 0;
            for (; i < width / 8; i++)
            {
                int num2 = 3 * i;
                int num3 = 8 * i;
                to[num3] = (short)(data[from + num2] & 7);
                to[num3 + 1] = (short)((data[from + num2] >> 3) & 7);
                // Value 2 is rebuilt from the top two bits of byte 0 plus bit 0 of byte 1.
                to[num3 + 2] = (short)(((data[from + num2] >> 6) & 3) | ((data[from + num2 + 1] & 1) << 2));
                to[num3 + 3] = (short)((data[from + num2 + 1] >> 1) & 7);
                to[num3 + 4] = (short)((data[from + num2 + 1] >> 4) & 7);
                to[num3 + 5] = (short)(((data[from + num2 + 1] >> 7) & 1) | ((data[from + num2 + 2] & 3) << 1));
                to[num3 + 6] = (short)((data[from + num2 + 2] >> 2) & 7);
                to[num3 + 7] = (short)((data[from + num2 + 2] >> 5) & 7);
            }
            return;
        }
        if (bitsPerComponent == 4)
        {
            int i = 0;
            for (; i < width / 2; i++)
            {
                int num2 = i;
                int num3 = 2 * i;
                to[num3] = (short)(data[from + num2] & 15);
                to[num3 + 1] = (short)((data[from + num2] >> 4) & 15);
            }
            return;
        }
        if (bitsPerComponent == 6)
        {
            int i = 0;
            for (; i < width / 4; i++)
            {
                int num2 = 3 * i;
                int num3 = 4 * i;
                to[num3] = (short)(data[from + num2] & 0x3F);
                to[num3 + 1] = (short)(((data[from + num2] >> 6) & 3) | ((data[from + num2 + 1] & 15) << 2));
                to[num3 + 2] = (short)(((data[from + num2 + 1] & 0xFF) >> 4) | ((data[from + num2 + 2] & 3) << 4));
                to[num3 + 3] = (short)((data[from + num2 + 2] & 0xFF) >> 2);
            }
        }
    }
    /// <summary>
    /// On the 13-bit path, each group puts 8 values into 13 bytes, width/8 groups in all. With
    /// badSize, each group puts 2 values into 3 bytes, width/2 groups in all. Bits above the width
    /// are discarded.
    /// </summary>
    private void Update(byte[] data, int from, short[] to)
    {
        if (!badSize)
        {
            int i = 0;
            for (; i < width / 8; i++)
            {
                int num2 = 13 * i;
                int num3 = 8 * i;
                data[from + num2] = (byte)to[num3];
                // For example, value 0 = 5000 gives byte 0 = 136 and 19 in the low five bits of
                // byte 1.
                data[from + num2 + 1] = (byte)((to[num3] >> 8) & 0x1F | ((to[num3 + 1] & 7) << 5));
                data[from + num2 + 2] = (byte)(to[num3 + 1] >> 3);
                data[from + num2 + 3] = (byte)(((to[num3 + 1] >> 11) & 3) | ((to[num3 + 2] & 0x3F) << 2));
                data[from + num2 + 4] = (byte)(((to[num3 + 2] >> 6) & 0x7F) | ((to[num3 + 3] & 1) << 7));
                data[from + num2 + 5] = (byte)(to[num3 + 3] >> 1);
                data[from + num2 + 6] = (byte)(((to[num3 + 3] >> 9) & 0xF) | ((to[num3 + 4] & 0xF) << 4));
                data[from + num2 + 7] = (byte)(to[num3 + 4] >> 4);
                data[from + num2 + 8] = (byte)(((to[num3 + 4] >> 12) & 1) | ((to[num3 + 5] & 0x7F) << 1));
                data[from + num2 + 9] = (byte)(((to[num3 + 5] >> 7) & 0x3F) | ((to[num3 + 6] & 3) << 6));
                data[from + num2 + 10] = (byte)(to[num3 + 6] >> 2);
                data[from + num2 + 11] = (byte)(((to[num3 + 6] >> 10) & 7) | ((to[num3 + 7] & 0x1F) << 3));
                data[from + num2 + 12] = (byte)(to[num3 + 7] >> 5);
            }
            return;
        }
        int j = 0;
        for (; j < width / 2; j++)
        {
            int num2 = 3 * j;
            int num3 = 2 * j;
            data[from + num2] = (byte)to[num3];
            data[from + num2 + 1] = (byte)(((to[num3] >> 8) & 15) | ((to[num3 + 1] & 15) << 4));
            data[from + num2 + 2] = (byte)(to[num3 + 1] >> 4);
        }
    }
    /// <summary>
    /// Reverses Update under the same badSize choice, giving values in 0..8191 or 0..4095.
    /// </summary>
    private void Cast(byte[] data, int from, short[] to)
    {
        if (!badSize)
        {
            int i = 0;
            for (; i < width / 8; i++)
            {
                int num2 = 13 * i;
                int num3 = 8 * i;
                to[num3] = (short)((data[from + num2] & 255) | ((data[from + num2 + 1] & 0x1F) << 8));
                to[num3 + 1] = (short)(((data[from + num2 + 1] >> 5) & 7) | ((data[from + num2 + 2] & 255) << 3) | ((data[from + num2 + 3] & 3) << 11));
                to[num3 + 2] = (short)(((data[from + num2 + 3] >> 2) & 0x3F) | ((data[from + num2 + 4] & 0x7F) << 6));
                to[num3 + 3] = (short)(((data[from + num2 + 4] >> 7) & 1) | ((data[from + num2 + 5] & 255) << 1) | ((data[from + num2 + 6] & 15) << 9));
                to[num3 + 4] = (short)(((data[from + num2 + 6] >> 4) & 15) | ((data[from + num2 + 7] & 255) << 4) | ((data[from + num2 + 8] & 1) << 12));
                to[num3 + 5] = (short)(((data[from + num2 + 8] >> 1) & 0x7F) | ((data[from + num2 + 9] & 0x3F) << 7));
                to[num3 + 6] = (short)(((data[from + num2 + 9] >> 6) & 3) | ((data[from + num2 + 10] & 255) << 2) | ((data[from + num2 + 11] & 7) << 10));
                to[num3 + 7] = (short)(((data[from + num2 + 11] >> 3) & 0x1F) | ((data[from + num2 + 12] & 255) << 5));
            }
            return;
        }
        int j = 0;
        for (; j < width / 2; j++)
        {
            int num2 = 3 * j;
            int num3 = 2 * j;
            to[num3] = (short)((data[from + num2] & 255) | ((data[from + num2 + 1] & 15) << 8));
            to[num3 + 1] = (short)(((data[from + num2 + 1] >> 4) & 15) | ((data[from + num2 + 2] & 255) << 4));
        }
    }
    /// <summary>
    /// 10-bit packing puts 4 values into 5 bytes per group, width/4 groups in all; byte 4 holds the
    /// top 8 bits of value 3.
    /// </summary>
    private void Execute(byte[] data, int from, short[] to)
    {
        for (short value = 0; value < width / 4; value++)
        {
            int num2 = 5 * value;
            int num3 = 4 * value;
            data[from + num2] = (byte)to[num3];
            data[from + num2 + 1] = (byte)((to[num3] >> 8) & 3 | ((to[num3 + 1] & 0x3F) << 2));
            data[from + num2 + 2] = (byte)(((to[num3 + 1] >> 6) & 15) | ((to[num3 + 2] & 15) << 4));
            data[from + num2 + 3] = (byte)(((to[num3 + 2] >> 4) & 0x3F) | ((to[num3 + 3] & 3) << 6));
            data[from + num2 + 4] = (byte)(to[num3 + 3] >> 2);
        }
    }
    public void Unpack10Bit(byte[] data, int from, short[] to)
    {
        for (short value = 0; value < width / 4; value++)
        {
            int num2 = 5 * value;
            int num3 = 4 * value;
            // For example, bytes 255 and 3 give value 0 = 255 | 3 << 8 = 1023.
            to[num3] = (short)((data[from + num2] & 255) | ((data[from + num2 + 1] & 3) << 8));
            to[num3 + 1] = (short)(((data[from + num2 + 1] >> 2) & 0x3F) | ((data[from + num2 + 2] & 15) << 6));
            to[num3 + 2] = (short)(((data[from + num2 + 2] >> 4) & 15) | ((data[from + num2 + 3] & 0x3F) << 4));
            to[num3 + 3] = (short)(((data[from + num2 + 3] >> 6) & 3) | ((data[from + num2 + 4] & 255) << 2));
        }
    }
    /// <summary>
    /// Row r is written at r * bytesPerRow from the start of data, and code must hold height rows.
    /// UnpackRows13 adds a from offset; this method does not.
    /// </summary>
    public void PackRows13(byte[] data, short[][] code)
    {
        for (byte value = 0; value < height; value++)
        {
            Update(data, value * bytesPerRow, code[value]);
        }
    }
    public void UnpackRows13(byte[] data, int from, short[][] code)
    {
        for (byte value = 0; value < height; value++)
        {
            Cast(data, from + value * bytesPerRow, code[value]);
        }
    }

    public void PackRows10(byte[] data, short[][] code)
    {
        for (byte value = 0; value < height; value++)
        {
            // The row stride is pixelsPerByte * width / 8 bytes; for example, width 256 and
            // pixelsPerByte 10 give 320 bytes per row.
            Execute(data, value * (pixelsPerByte * width / 8), code[value]);
        }
    }

    public void UnpackRows10(byte[] data, short[][] code)
    {
        for (byte value = 0; value < height; value++)
        {
            Unpack10Bit(data, value * (pixelsPerByte * width / 8), code[value]);
        }
    }

    /// <summary>
    /// Turns each of the first components bytes into 8 values of 0 or 1, least significant bit
    /// first, so 5 becomes 1,0,1,0,0,0,0,0.
    /// </summary>
    public void ExpandBits(byte[] data, short[] code)
    {
        byte j;
        for (j = 0; j < components; j++)
        {
            for (byte value = 0; value < 8; value++)
            {
                code[j * 8 + value] = (short)((data[j] >> value) & 1);
            }
        }
    }

    /// <summary>
    /// Inverse of ExpandBits, but it ORs bits into data without clearing it first, so data must
    /// start at zero to get the original bytes back.
    /// </summary>
    public void PackBits(byte[] data, short[] code)
    {
        for (byte value = 0; value < components; value++)
        {
            for (byte value2 = 0; value2 < 8; value2++)
            {
                data[value] = (byte)(data[value] | ((code[value * 8 + value2] & 1) << value2));
            }
        }
    }
}

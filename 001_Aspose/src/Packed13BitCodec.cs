/*
 * Packs a coefficient array into bytes at 13 bits per value and unpacks it again, eight values to
 * every 13 bytes, with a shorter tail when the packed count leaves 2 or 4 values over. The
 * coefficient array, Parameters and helpers such as ModUnsigned, FoldLastCoefficient and
 * RestoreSign come from BitPackerBase. CopyFrom, Assign, Combine and Reduce build new coefficients
 * from another codec; the last three only allocate four scratch codecs with the same parameters
 * and pass them to base-class routines.
 */
using System.Drawing.Drawing2D;
using System.Runtime.Versioning;

internal class Packed13BitCodec : BitPackerBase
{
    internal Packed13BitCodec(BitPackerContext context)
        : base(context)
    {
    }

    /// <summary>
    /// Each value is first reduced modulo the parameter modulus, and the bit layout assumes the
    /// result fits in 13 bits. Example: values[0] = 6844 (0x1ABC) gives byte 0 = 0xBC and the low 5
    /// bits of byte 1 = 0x1A, while the low 3 bits of values[1] fill the top 3 bits of byte 1.
    /// </summary>
    public override byte[] ToBytes(int length)
    {
        byte[] bytes = new byte[length];
        short[] values = new short[8];
        int i = 0;
        int j;
        // Each full group of eight values fills bytes 13*i through 13*i+12; after the loop, i
        // indexes the tail group.
        for (; i < Parameters.GetPackedCount() / 8; i++)
        {
            j = 0;
            for (; j < 8; j++)
            {
                values[j] = (short)BitPackerBase.ModUnsigned((uint)(Coefficients[8 * i + j] & 65535), (uint)Parameters.GetModulus());
            }

            bytes[13 * i] = (byte)values[0];
            bytes[13 * i + 1] = (byte)((values[0] >> 8) | ((values[1] & 7) << 5));
            bytes[13 * i + 2] = (byte)(values[1] >> 3);
            bytes[13 * i + 3] = (byte)((values[1] >> 11) | ((values[2] & 63) << 2));
            bytes[13 * i + 4] = (byte)((values[2] >> 6) | ((values[3] & 1) << 7));
            bytes[13 * i + 5] = (byte)(values[3] >> 1);
            bytes[13 * i + 6] = (byte)((values[3] >> 9) | ((values[4] & 15) << 4));
            bytes[13 * i + 7] = (byte)(values[4] >> 4);
            bytes[13 * i + 8] = (byte)((values[4] >> 12) | ((values[5] & 127) << 1));
            bytes[13 * i + 9] = (byte)((values[5] >> 7) | ((values[6] & 3) << 6));
            bytes[13 * i + 10] = (byte)(values[6] >> 2);
            bytes[13 * i + 11] = (byte)((values[6] >> 10) | ((values[7] & 31) << 3));
            bytes[13 * i + 12] = (byte)(values[7] >> 5);
        }

        // Tail slots past the packed count are zeroed so the partial bytes carry no leftover bits
        // from the previous group.
        j = 0;
        for (; j < Parameters.GetPackedCount() - 8 * i; j++)
        {
            values[j] = (short)BitPackerBase.ModUnsigned((uint)(Coefficients[8 * i + j] & 65535), (uint)Parameters.GetModulus());
        }

        for (; j < 8; j++)
        {
            values[j] = 0;
        }

        // Only tails of 2 or 4 values are written: two values need 26 bits, so 4 bytes, and four
        // values need 52 bits, so 7 bytes. For any other remainder nothing is written after the
        // full groups.
        int remainder = Parameters.GetPackedCount() - 8 * (Parameters.GetPackedCount() / 8);
        if (remainder != 2)
        {
            if (remainder == 4)
            {
                bytes[13 * i] = (byte)values[0];
                bytes[13 * i + 1] = (byte)((values[0] >> 8) | ((values[1] & 7) << 5));
                bytes[13 * i + 2] = (byte)(values[1] >> 3);
                bytes[13 * i + 3] = (byte)((values[1] >> 11) | ((values[2] & 63) << 2));
                bytes[13 * i + 4] = (byte)((values[2] >> 6) | ((values[3] & 1) << 7));
                bytes[13 * i + 5] = (byte)(values[3] >> 1);
                bytes[13 * i + 6] = (byte)((values[3] >> 9) | ((values[4] & 15) << 4));
            }
        }
        else
        {
            bytes[13 * i] = (byte)values[0];
            bytes[13 * i + 1] = (byte)((values[0] >> 8) | ((values[1] & 7) << 5));
            bytes[13 * i + 2] = (byte)(values[1] >> 3);
            bytes[13 * i + 3] = (byte)((values[1] >> 11) | ((values[2] & 63) << 2));
        }

        return bytes;
    }

    /// <summary>
    /// Reverses ToBytes: each coefficient takes 13 bits spread over two or three bytes, low bits
    /// first, so the buffer must hold 13 bytes per full group plus the tail bytes.
    /// </summary>
    public override void FromBytes(byte[] data)
    {
        int i = 0;
        for (; i < Parameters.GetPackedCount() / 8; i++)
        {
            Coefficients[8 * i] = (ushort)((data[13 * i] & 255) | (((data[13 * i + 1] & 255) & 31) << 8));
            Coefficients[8 * i + 1] = (ushort)(((data[13 * i + 1] & 255) >> 5) | ((data[13 * i + 2] & 255) << 3) | (((data[13 * i + 3] & 255) & 3) << 11));
            Coefficients[8 * i + 2] = (ushort)(((data[13 * i + 3] & 255) >> 2) | (((data[13 * i + 4] & 255) & 127) << 6));
            Coefficients[8 * i + 3] = (ushort)(((data[13 * i + 4] & 255) >> 7) | ((data[13 * i + 5] & 255) << 1) | (((data[13 * i + 6] & 255) & 15) << 9));
            Coefficients[8 * i + 4] = (ushort)(((data[13 * i + 6] & 255) >> 4) | ((data[13 * i + 7] & 255) << 4) | (((data[13 * i + 8] & 255) & 1) << 12));
            Coefficients[8 * i + 5] = (ushort)(((data[13 * i + 8] & 255) >> 1) | (((data[13 * i + 9] & 255) & 63) << 7));
            Coefficients[8 * i + 6] = (ushort)(((data[13 * i + 9] & 255) >> 6) | ((data[13 * i + 10] & 255) << 2) | (((data[13 * i + 11] & 255) & 7) << 10));
            Coefficients[8 * i + 7] = (ushort)(((data[13 * i + 11] & 255) >> 3) | ((data[13 * i + 12] & 255) << 5));
        }

        // Same tail rule as ToBytes, with & 7 giving the remainder modulo 8.
        int remainder = Parameters.GetPackedCount() & 7;
        if (remainder != 2)
        {
            if (remainder == 4)
            {
                Coefficients[8 * i] = (ushort)((data[13 * i] & 255) | (((data[13 * i + 1] & 255) & 31) << 8));
                Coefficients[8 * i + 1] = (ushort)(((data[13 * i + 1] & 255) >> 5) | ((data[13 * i + 2] & 255) << 3) | (((data[13 * i + 3] & 255) & 3) << 11));
                Coefficients[8 * i + 2] = (ushort)(((data[13 * i + 3] & 255) >> 2) | (((data[13 * i + 4] & 255) & 127) << 6));
                Coefficients[8 * i + 3] = (ushort)(((data[13 * i + 4] & 255) >> 7) | ((data[13 * i + 5] & 255) << 1) | (((data[13 * i + 6] & 255) & 15) << 9));
            }
        }
        else
        {
            Coefficients[8 * i] = (ushort)((data[13 * i] & 255) | (((data[13 * i + 1] & 255) & 31) << 8));
            Coefficients[8 * i + 1] = (ushort)(((data[13 * i + 1] & 255) >> 5) | ((data[13 * i + 2] & 255) << 3) | (((data[13 * i + 3] & 255) & 3) << 11));
        }

        // The last coefficient of the full array is cleared after unpacking, whatever the packed
        // count was.
        Coefficients[Parameters.GetCount() - 1] = 0;
    }

    /// <summary>
    /// Builds the result in a scratch codec and writes it back only at the end. step is 3 - count %
    /// 3, so count 7 gives step 2 and a factor 2 - step of 0. phase then cycles 0, 2, 1 as each
    /// coefficient from index 3 onward adds into the first three sums. All arithmetic wraps at 16
    /// bits through the ushort casts.
    /// </summary>
    public override void CopyFrom(BitPackerBase source)
    {
        int k;
        Packed13BitCodec temp;
        ushort step, phase;
        int count = Coefficients.Length;
        temp = new Packed13BitCodec(Parameters);
        step = (ushort)(3 - (count % 3));
        temp.Coefficients[0] = (ushort)((source.Coefficients[0] * (2 - step)) + (source.Coefficients[2] * step));
        temp.Coefficients[1] = (ushort)(source.Coefficients[1] * (2 - step));
        temp.Coefficients[2] = (ushort)(source.Coefficients[2] * (2 - step));
        phase = 0;
        for (k = 3; k < count; k++)
        {
            temp.Coefficients[0] += (ushort)(source.Coefficients[k] * (phase + (2 * step)));
            temp.Coefficients[1] += (ushort)(source.Coefficients[k] * (phase + step));
            temp.Coefficients[2] += (ushort)(source.Coefficients[k] * phase);
            phase = (ushort)((phase + step) % 3);
        }

        temp.Coefficients[1] += (ushort)(source.Coefficients[0] * (phase + step));
        temp.Coefficients[2] += (ushort)(source.Coefficients[0] * phase);
        temp.Coefficients[2] += (ushort)(source.Coefficients[1] * (phase + step));
        // Each later entry is the entry three places back plus twice the sum of three consecutive
        // source coefficients.
        for (k = 3; k < count; k++)
        {
            temp.Coefficients[k] = (ushort)(temp.Coefficients[k - 3] + (2 * (source.Coefficients[k] + source.Coefficients[k - 1] + source.Coefficients[k - 2])));
        }

        temp.FoldLastCoefficient();
        temp.RestoreSign();
        // The output is the negated first scratch entry followed by the differences of
        // neighbouring scratch entries.
        Coefficients[0] = (ushort)(-temp.Coefficients[0]);
        for (k = 0; k < count - 1; k++)
        {
            Coefficients[k + 1] = (ushort)(temp.Coefficients[k] - temp.Coefficients[k + 1]);
        }
    }

    /// <summary>
    /// Scratch codecs are created fresh on each call, so no working state is kept between calls.
    /// </summary>
    public override void Assign(BitPackerBase source)
    {
        Packed13BitCodec work1 = new Packed13BitCodec(Parameters);
        Packed13BitCodec work2 = new Packed13BitCodec(Parameters);
        Packed13BitCodec work3 = new Packed13BitCodec(Parameters);
        Packed13BitCodec work4 = new Packed13BitCodec(Parameters);
        this.ComputeInverse(source, work1, work2, work3, work4);
    }

    public override void Combine(BitPackerBase source)
    {
        Packed13BitCodec work1 = new Packed13BitCodec(Parameters);
        Packed13BitCodec work2 = new Packed13BitCodec(Parameters);
        Packed13BitCodec work3 = new Packed13BitCodec(Parameters);
        Packed13BitCodec work4 = new Packed13BitCodec(Parameters);
        InvertFrom(source, work1, work2, work3, work4);
    }

    public override void Reduce(BitPackerBase source)
    {
        Packed13BitCodec work1 = new Packed13BitCodec(Parameters);
        Packed13BitCodec work2 = new Packed13BitCodec(Parameters);
        Packed13BitCodec work3 = new Packed13BitCodec(Parameters);
        Packed13BitCodec work4 = new Packed13BitCodec(Parameters);
        InverseMod3(source, work1, work2, work3, work4);
    }
}

/*
 * Holds a fixed-length array of Polynomial objects and applies per-polynomial operations across
 * the whole array. BaseMultiply sums element-wise products of two such arrays into one Polynomial,
 * while the other methods change each element in place. EncodeBytes and DecodeBytes pack 256
 * coefficients per polynomial, scaled against 3329, at 11 bits each when there are four
 * polynomials and at 10 bits otherwise. ToBytes, FromBytes and ValidateAll instead work on
 * 384-byte blocks, one per polynomial.
 */
#pragma warning disable CS1591, CS0419, CS1574, CS1580, CS0618
namespace Aspose.Cells;
internal sealed class ByteComparer
{
    /// <summary>
    /// Filled in the constructor with one Polynomial per slot. Methods taking a second instance
    /// index it by the same positions, so the other instance needs at least as many entries.
    /// </summary>
    internal readonly Polynomial[] Polynomials;
    internal ByteComparer(int count)
    {
        Polynomials = new Polynomial[count];
        for (int index = 0; index < count; index++)
        {
            Polynomials[index] = new Polynomial();
        }
    }
    internal void ForwardTransform()
    {
        for (int index = 0; index < Polynomials.Length; index++)
        {
            Polynomials[index].bgun();
        }
    }
    internal void InverseTransform()
    {
        for (int index = 0; index < Polynomials.Length; index++)
        {
            Polynomials[index].bguo();
        }
    }
    /// <summary>
    /// Element 0's product goes straight into result. Each later product is built in the scratch
    /// polynomial and added with the same bgun call that Add uses, and one bguq at the end matches
    /// what Reduce calls. left must hold at least one polynomial.
    /// </summary>
    internal static void BaseMultiply(Polynomial result, ByteComparer left, ByteComparer right)
    {
        Polynomial product = new Polynomial();
        Polynomial.bgun(result, left.Polynomials[0], right.Polynomials[0]);
        for (int index = 1; index < left.Polynomials.Length; index++)
        {
            Polynomial.bgun(product, left.Polynomials[index], right.Polynomials[index]);
            result.bgun(product);
        }
        result.bguq();
    }
    internal void Add(ByteComparer other)
    {
        for (int index = 0; index < Polynomials.Length; index++)
        {
            Polynomials[index].bgun(other.Polynomials[index]);
        }
    }
    internal void Reduce()
    {
        for (int index = 0; index < Polynomials.Length; index++)
        {
            Polynomials[index].bguq();
        }
    }
    /// <summary>
    /// Writes 1408 bytes for four polynomials (4 × 32 groups × 11 bytes) and 320 bytes per
    /// polynomial otherwise (64 groups × 5 bytes); output must have that much room from offset.
    /// </summary>
    internal void EncodeBytes(byte[] output, int offset)
    {
        int position = offset;
        // Runs first so the packing arithmetic sees each polynomial's coefficients after bgur.
        NormalizeCoefficients();
        if (Polynomials.Length == 4)
        {
            short[] packed = new short[8];
            for (int polyIndex = 0; polyIndex < Polynomials.Length; polyIndex++)
            {
                short[] coefficients = Polynomials[polyIndex].bgul;
                for (int group = 0; group < 32; group++)
                {
                    for (int k = 0; k < 8; k++)
                    {
                        int coefficient = coefficients[8 * group + k];
                        // Multiplying by 165141429 and shifting by 32 divides by about 26.0078,
                        // which is 3329/128, so this rounds c·2048/3329, with the added 13 giving
                        // the half. Example: c 1665 gives 26653, which becomes 1024, and the
                        // 11-bit mask keeps the result in 0..2047.
                        packed[k] = (short)(((coefficient << 4) + 13) * 165141429L >> 32 & 0x7FF);
                    }
                    // Eight 11-bit values make 88 bits, written low bits first across 11 bytes.
                    output[position] = (byte)packed[0];
                    output[position + 1] = (byte)(packed[0] >> 8 | (packed[1] << 3));
                    output[position + 2] = (byte)(packed[1] >> 5 | (packed[2] << 6));
                    output[position + 3] = (byte)(packed[2] >> 2);
                    output[position + 4] = (byte)(packed[2] >> 10 | (packed[3] << 1));
                    output[position + 5] = (byte)(packed[3] >> 7 | (packed[4] << 4));
                    output[position + 6] = (byte)(packed[4] >> 4 | (packed[5] << 7));
                    output[position + 7] = (byte)(packed[5] >> 1);
                    output[position + 8] = (byte)(packed[5] >> 9 | (packed[6] << 2));
                    output[position + 9] = (byte)(packed[6] >> 6 | (packed[7] << 5));
                    output[position + 10] = (byte)(packed[7] >> 3);
                    position += 11;
                }
            }
        }
        else
        {
            short[] packed = new short[4];
            for (int polyIndex = 0; polyIndex < Polynomials.Length; polyIndex++)
            {
                short[] coefficients = Polynomials[polyIndex].bgul;
                for (int group = 0; group < 64; group++)
                {
                    for (int k = 0; k < 4; k++)
                    {
                        int coefficient = coefficients[4 * group + k];
                        // Same rounding at 10 bits, computing c·1024/3329, so c 1665 gives 13333,
                        // which becomes 512; four 10-bit values fill 5 bytes.
                        packed[k] = (short)(((coefficient << 3) + 13) * 165141429L >> 32 & 0x3FF);
                    }
                    output[position] = (byte)packed[0];
                    output[position + 1] = (byte)(packed[0] >> 8 | (packed[1] << 2));
                    output[position + 2] = (byte)(packed[1] >> 6 | (packed[2] << 4));
                    output[position + 3] = (byte)(packed[2] >> 4 | (packed[3] << 6));
                    output[position + 4] = (byte)(packed[3] >> 2);
                    position += 5;
                }
            }
        }
    }
    /// <summary>
    /// The input must have the layout EncodeBytes wrote for the same polynomial count, since the
    /// bit width is chosen from Polynomials.Length and not from the data.
    /// </summary>
    internal void DecodeBytes(byte[] input, int offset)
    {
        int position = offset;
        if (Polynomials.Length == 4)
        {
            for (int polyIndex = 0; polyIndex < Polynomials.Length; polyIndex++)
            {
                short[] coefficients = Polynomials[polyIndex].bgul;
                for (int k = 0; k < 256; k += 8)
                {
                    byte b0 = input[position];
                    int b1 = input[position + 1];
                    int b2 = input[position + 2];
                    int b3 = input[position + 3];
                    int b4 = input[position + 4];
                    int b5 = input[position + 5];
                    int b6 = input[position + 6];
                    int b7 = input[position + 7];
                    int b8 = input[position + 8];
                    int b9 = input[position + 9];
                    int b10 = input[position + 10];
                    position += 11;
                    // Each mask drops the bits that belong to the neighbouring value sharing a
                    // byte.
                    short t0 = (short)((b0 | (b1 << 8)) & 0x7FF);
                    short t1 = (short)(((b1 >> 3) | (b2 << 5)) & 0x7FF);
                    short t2 = (short)(((b2 >> 6) | (b3 << 2) | (b4 << 10)) & 0x7FF);
                    short t3 = (short)(((b4 >> 1) | (b5 << 7)) & 0x7FF);
                    short t4 = (short)(((b5 >> 4) | (b6 << 4)) & 0x7FF);
                    short t5 = (short)(((b6 >> 7) | (b7 << 1) | (b8 << 9)) & 0x7FF);
                    short t6 = (short)(((b8 >> 2) | (b9 << 6)) & 0x7FF);
                    short t7 = (short)(((b9 >> 5) | (b10 << 3)) & 0x7FF);
                    // Scales back by 3329/2048 with rounding: 1024 gives (3408896 + 1024) >> 11 =
                    // 1665, undoing the encode example.
                    coefficients[k] = (short)((t0 * 3329 + 1024) >> 11);
                    coefficients[k + 1] = (short)((t1 * 3329 + 1024) >> 11);
                    coefficients[k + 2] = (short)((t2 * 3329 + 1024) >> 11);
                    coefficients[k + 3] = (short)((t3 * 3329 + 1024) >> 11);
                    coefficients[k + 4] = (short)((t4 * 3329 + 1024) >> 11);
                    coefficients[k + 5] = (short)((t5 * 3329 + 1024) >> 11);
                    coefficients[k + 6] = (short)((t6 * 3329 + 1024) >> 11);
                    coefficients[k + 7] = (short)((t7 * 3329 + 1024) >> 11);
                }
            }
            return;
        }
        for (int polyIndex = 0; polyIndex < Polynomials.Length; polyIndex++)
        {
            short[] coefficients = Polynomials[polyIndex].bgul;
            for (int k = 0; k < 256; k += 4)
            {
                byte b0 = input[position];
                int b1 = input[position + 1];
                int b2 = input[position + 2];
                int b3 = input[position + 3];
                int b4 = input[position + 4];
                position += 5;
                short t0 = (short)((b0 | (b1 << 8)) & 0x3FF);
                short t1 = (short)(((b1 >> 2) | (b2 << 6)) & 0x3FF);
                short t2 = (short)(((b2 >> 4) | (b3 << 4)) & 0x3FF);
                short t3 = (short)(((b3 >> 6) | (b4 << 2)) & 0x3FF);
                // 10-bit inverse: 512 gives (1704448 + 512) >> 10 = 1665.
                coefficients[k] = (short)((t0 * 3329 + 512) >> 10);
                coefficients[k + 1] = (short)((t1 * 3329 + 512) >> 10);
                coefficients[k + 2] = (short)((t2 * 3329 + 512) >> 10);
                coefficients[k + 3] = (short)((t3 * 3329 + 512) >> 10);
            }
        }
    }
    /// <summary>
    /// Polynomial i occupies bytes from offset + 384·i, so the buffer needs 384 bytes per
    /// polynomial.
    /// </summary>
    internal void ToBytes(byte[] output, int offset)
    {
        for (int index = 0; index < Polynomials.Length; index++)
        {
            Polynomials[index].bgur(output, offset + index * 384);
        }
    }
    internal void FromBytes(byte[] input, int offset)
    {
        for (int index = 0; index < Polynomials.Length; index++)
        {
            Polynomials[index].bgum(input, offset + index * 384);
        }
    }
    private void NormalizeCoefficients()
    {
        for (int index = 0; index < Polynomials.Length; index++)
        {
            Polynomials[index].bgur();
        }
    }
    /// <summary>
    /// The count comes from cipher.GetVariant(), not from any array here. Starting from -1, with
    /// every bit set, the result is the bitwise AND of each block's bgut value, so a bit cleared in
    /// any block stays cleared; a count of zero returns -1.
    /// </summary>
    internal static int ValidateAll(SecretBoxCipher cipher, byte[] data)
    {
        int result = -1;
        for (int index = 0, count = cipher.GetVariant(); index < count; index++)
        {
            result &= Polynomial.bgut(data, index * 384);
        }
        return result;
    }
}

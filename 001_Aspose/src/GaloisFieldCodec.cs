/// <summary>
/// Does arithmetic on 12-bit words treated as carry-less (XOR) polynomials. CarrylessMultiply forms
/// a product without carries, and ReduceGf folds wider values back into 12 bits. The two table
/// methods treat arrays of count such words as polynomial coefficients: they collect unreduced
/// coefficients in the caller's buffer, fold the high ones down using taps, and only then reduce
/// each one to 12 bits into result. Invert and ReduceProduct chain EncodeWord with reduced
/// multiplications.
/// </summary>
internal struct GaloisFieldCodec : ICodec2
{
    public void ComputeSyndromeTable(int count, int[] taps, ushort[] result, ushort[] left, ushort[] right, uint[] buffer)
    {
        // Schoolbook product of left and right. Slot i+j collects the XORed products of
        // coefficient pairs, and odd slot 2i-1 is zeroed before row i adds to it. The buffer needs
        // 2*count-1 entries and stays unreduced until the end.
        buffer[0] = this.CarrylessMultiply(left[0], right[0]);
        for (int i = 1; i < count; i++)
        {
            buffer[i + i - 1] = 0U;
            ushort leftValue = left[i];
            ushort rightValue = right[i];
            for (int j = 0; j < i; j++)
            {
                buffer[i + j] ^= this.CrossMultiplyXor(leftValue, right[j], left[j], rightValue);
            }
            buffer[i + i] = this.CarrylessMultiply(leftValue, rightValue);
        }
        // Folds each high coefficient, from slot 2*count-2 down to count, into lower slots. It is
        // XORed into k-count+taps[t] for every tap except the last, and XORed shifted left one bit
        // into slot k-count.
        for (int k = (count - 1) * 2; k >= count; k--)
        {
            uint value = buffer[k];
            for (int t = 0; t < taps.Length - 1; t++)
            {
                buffer[k - count + taps[t]] ^= value;
            }
            buffer[k - count] ^= value << 1;
        }
        // Only now is each of the count low coefficients folded to 12 bits.
        for (int n = 0; n < count; n++)
        {
            result[n] = this.ReduceGf(buffer[n]);
        }
    }

    public void ComputeSyndromeTableShort(int count, int[] taps, ushort[] result, ushort[] input, uint[] buffer)
    {
        // Even slots get the ToWideWord form of each input word and odd slots are zeroed; then the
        // same folding as in ComputeSyndromeTable applies.
        buffer[0] = this.ToWideWord(input[0]);
        for (int i = 1; i < count; i++)
        {
            buffer[i + i - 1] = 0U;
            buffer[i + i] = this.ToWideWord(input[i]);
        }
        for (int k = (count - 1) * 2; k >= count; k--)
        {
            uint value = buffer[k];
            for (int t = 0; t < taps.Length - 1; t++)
            {
                buffer[k - count + taps[t]] ^= value;
            }
            buffer[k - count] ^= value << 1;
        }
        for (int n = 0; n < count; n++)
        {
            result[n] = this.ReduceGf(buffer[n]);
        }
    }

    public ushort ReduceProduct(ushort divisor, ushort value)
    {
        // The product of value with Invert(divisor), reduced to 12 bits.
        return this.CarrylessMultiplyReduced(this.Invert(divisor), value);
    }

    public ushort Invert(ushort value)
    {
        // A fixed chain of EncodeWord steps and reduced multiplications that reuses the
        // intermediate values partial and partial2. Changing the order of the steps changes the
        // result.
        ushort result = value;
        result = this.EncodeWord(result);
        ushort partial = this.CarrylessMultiplyReduced(result, value);
        result = this.EncodeWord(partial);
        result = this.EncodeWord(result);
        ushort partial2 = this.CarrylessMultiplyReduced(result, partial);
        result = this.EncodeWord(partial2);
        result = this.EncodeWord(result);
        result = this.EncodeWord(result);
        result = this.EncodeWord(result);
        result = this.CarrylessMultiplyReduced(result, partial2);
        result = this.EncodeWord(result);
        result = this.EncodeWord(result);
        result = this.CarrylessMultiplyReduced(result, partial);
        result = this.EncodeWord(result);
        result = this.CarrylessMultiplyReduced(result, value);
        return this.EncodeWord(result);
    }

    public ushort IsZeroMask(ushort value)
    {
        // Returns 0xFFFF for 0 and 0 for any other value, without a branch. value - 1 is negative
        // only for 0, and the arithmetic shift spreads its sign bit.
        return (ushort)(((int)value - 1) >> 31);
    }

    public ushort CarrylessMultiplyReduced(ushort left, ushort right)
    {
        int a = (int)left;
        int b = (int)right;
        // XORs together copies of left shifted by each set bit among the low 12 bits of right,
        // giving a carry-less product. For example, 3 times 3 gives 3 XOR 6 = 5, not 9.
        int product = a * (b & 1);
        for (int bit = 1; bit < 12; bit++)
        {
            product ^= a * (b & 1 << bit);
        }
        return this.ReduceGf((uint)product);
    }

    public uint CarrylessMultiply(ushort left, ushort right)
    {
        int a = (int)left;
        int b = (int)right;
        int product = a * (b & 1);
        for (int bit = 1; bit < 12; bit++)
        {
            product ^= a * (b & 1 << bit);
        }
        return (uint)product;
    }

    private uint CrossMultiplyXor(ushort first, ushort second, ushort third, ushort fourth)
    {
        int bit;
        int product;
        int product2;
        int a = (int)first;
        int b = (int)second;
        int c = (int)third;
        int d = (int)fourth;
        product = a * (b & 1);
        product2 = c * (d & 1);
        for (bit = 1; bit < 12; bit++)
        {
            product ^= a * (b & 1 << bit);
            product2 ^= c * (d & 1 << bit);
        }
        return (uint)(product ^ product2);
    }

    public ushort ReduceGf(uint value)
    {
        // Keeps the low 12 bits and XORs in the bits above them twice, once unshifted and once
        // moved up three places. Bits 21 to 23 are then folded once more so the result fits in 12
        // bits. Inputs are expected below 24 bits, as CarrylessMultiply produces.
        uint low = value & 4095U;
        uint high = value >> 12;
        uint part = (value & 2093056U) >> 9;
        uint part2 = (value & 14680064U) >> 18;
        uint top = value >> 21;
        return (ushort)(low ^ high ^ part ^ part2 ^ top);
    }

    public ushort EncodeWord(ushort value)
    {
        // EncodeWord is the reduced form of ShiftReducer.bfai's result. ToWideWord returns that
        // result unreduced for the table method, which reduces it later.
        uint wide = ShiftReducer.bfai(value);
        return this.ReduceGf(wide);
    }

    public uint ToWideWord(ushort value)
    {
        return ShiftReducer.bfai(value);
    }
}

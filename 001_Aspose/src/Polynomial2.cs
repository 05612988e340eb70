/// <summary>
/// Holds 256 integer coefficients and the sampling, arithmetic and packing steps applied to them.
/// Widths and ranges come from a CryptoParameterSet (eta, gamma1, gamma2, tau, vector length), and
/// a BlockBufferWriter comes from its GetDigest. Sampling methods feed a seed and a 16-bit nonce to
/// the writer, then pull byte blocks. They keep only candidates that pass a rejection test and pull
/// more blocks until 256 are accepted. Arithmetic methods update the coefficients in place, often
/// with another Polynomial2 as operand. Each Pack method writes a fixed bit layout that its Unpack
/// counterpart reads back, so both sides must use the same parameter set.
/// </summary>
internal sealed class Polynomial2
{
    private readonly CryptoParameterSet parameters;

    /// <summary>
    /// Number of primary blocks read by the first squeeze of SampleUniform.
    /// </summary>
    private readonly int uniformBlocks;

    /// <summary>
    /// Obtained once from the parameter set and used by every sampling method: primary calls serve
    /// SampleUniform, secondary calls serve eta, z and challenge sampling.
    /// </summary>
    private readonly BlockBufferWriter writer;

    /// <summary>
    /// Always exactly 256 entries; every loop here assumes that length, and other instances read
    /// this array directly.
    /// </summary>
    internal readonly int[] coefficients = new int[256];

    public Polynomial2(CryptoParameterSet parameterSet)
    {
        parameters = parameterSet;
        writer = parameterSet.GetDigest();
        // Ceiling division makes the first squeeze hold at least 768 bytes, enough for 256
        // three-byte candidates if none are rejected. For example, a 168-byte block gives (768 +
        // 167) / 168 = 5 blocks, or 840 bytes.
        uniformBlocks = (768 + writer.PrimaryBlockSize() - 1) / writer.PrimaryBlockSize();
    }

    internal void CopyFrom(Polynomial2 target)
    {
        System.Array.Copy((System.Array)coefficients, (System.Array)target.coefficients, 256);
    }

    public void SampleUniform(byte[] seed, ushort nonce)
    {
        int length = uniformBlocks * writer.PrimaryBlockSize();
        // The two spare bytes let up to two leftover bytes of a partial candidate sit in front of
        // a freshly read block.
        byte[] buffer = new byte[length + 2];
        writer.AppendPrimaryChecksum(seed, nonce);
        writer.AppendPrimaryRange(buffer, 0, length);
        // RejectUniform returns how many values it accepted from this buffer; fewer than 256 means
        // some candidates were rejected.
        int count = RejectUniform(coefficients, 0, 256, buffer, length);
        while (count < 256)
        {
            int index;
            // Bytes after the last whole 3-byte candidate move to the front, so the next candidate
            // can span old and new data. For example, length 170 leaves 2 bytes, which move to
            // indexes 0 and 1.
            int remainder = length % 3;
            for (index = 0; index < remainder; index++)
            {
                buffer[index] = buffer[length - remainder + index];
            }
            // Reads exactly one primary block right after the carried bytes, and the new length
            // covers both.
            writer.AppendPrimaryRange(buffer, remainder, writer.PrimaryBlockSize());
            length = writer.PrimaryBlockSize() + remainder;
            // Writing at offset count with limit 256 - count places new values after those already
            // accepted and stops at exactly 256.
            count += RejectUniform(coefficients, count, 256 - count, buffer, length);
        }
    }

    private static int RejectUniform(int[] target, int offset, int length, byte[] buffer, int bufferLength)
    {
        int count = 0;
        int position = 0;
        // Stops when the target is full or fewer than 3 bytes remain, so a trailing partial
        // candidate is left to the caller.
        while (count < length && position + 3 <= bufferLength)
        {
            uint value = buffer[position++];
            value |= (uint)buffer[position++] << 8;
            value |= (uint)buffer[position++] << 16;
            // Three little-endian bytes form 24 bits, and the mask keeps the low 23. For example,
            // bytes 0x01, 0x00, 0x80 give 0x800001, which masks to 1.
            value &= 8388607u;
            // Values from 8380417 to 8388607 are dropped, so accepted values lie in 0..8380416.
            if (value < 8380417u)
            {
                target[offset + count++] = (int)value;
            }
        }
        return count;
    }

    public void SampleEta(byte[] seed, ushort nonce)
    {
        int count;
        int eta = parameters.GetEta();
        byte[] buffer;
        int length, blocks;
        // eta 2 needs ceil(136 / block size) secondary blocks and eta 4 needs ceil(227 / block
        // size); any other eta throws before the writer is used.
        if (eta == 2)
        {
            blocks = (136 + writer.SecondaryBlockSize() - 1) / writer.SecondaryBlockSize();
        }
        else if (eta == 4)
        {
            blocks = (227 + writer.SecondaryBlockSize() - 1) / writer.SecondaryBlockSize();
        }
        else
        {
            throw new System.ArgumentException(StringTable.GetString(-301858121));
        }
        length = blocks * writer.SecondaryBlockSize();
        buffer = new byte[length];
        writer.AppendSecondaryChecksum(seed, nonce);
        writer.AppendSecondaryRange(buffer, 0, length);
        count = RejectEta(coefficients, 0, 256, buffer, length, eta);
        // Later rounds read one secondary block at a time into the start of the reused buffer;
        // nothing carries over because each byte is handled whole.
        while (count < 256)
        {
            writer.AppendSecondaryRange(buffer, 0, writer.SecondaryBlockSize());
            count += RejectEta(coefficients, count, 256 - count, buffer, writer.SecondaryBlockSize(), eta);
        }
    }

    private static int RejectEta(int[] target, int offset, int length, byte[] buffer, int bufferLength, int eta)
    {
        int count = 0;
        int position = 0;
        // Each byte gives up to two candidates, low nibble first; the high nibble is skipped once
        // the target is full.
        while (count < length && position < bufferLength)
        {
            byte value = buffer[position++];
            uint low = value & 15u;
            uint high = (uint)value >> 4;
            if (eta == 2)
            {
                if (low < 15u)
                {
                    // Nibble 15 was rejected, so 0..14 is reduced mod 5 here: 205 * x >> 10 equals
                    // x / 5 over that range. For example, 13 gives 2665 >> 10 = 2, then 13 - 10 =
                    // 3, and the coefficient is 2 - 3 = -1, always within -2..2.
                    low -= (205u * low >> 10) * 5u;
                    target[offset + count++] = 2 - (int)low;
                }
                if (high < 15u && count < length)
                {
                    high -= (205u * high >> 10) * 5u;
                    target[offset + count++] = 2 - (int)high;
                }
            }
            else if (eta == 4)
            {
                // For eta 4, nibbles 9..15 are rejected and 0..8 map to 4 down to -4.
                if (low < 9u)
                {
                    target[offset + count++] = 4 - (int)low;
                }
                if (high < 9u && count < length)
                {
                    target[offset + count++] = 4 - (int)high;
                }
            }
        }
        return count;
    }

    public void MultiplyPointwise(Polynomial2 left, Polynomial2 right)
    {
        for (int index = 0; index < 256; index++)
        {
            // Operands are widened to long because two values near 8380417 multiply to about 2^46,
            // which would overflow int before ModularReducer.Reduce sees the product.
            coefficients[index] = ModularReducer.Reduce((long)left.coefficients[index] * (long)right.coefficients[index]);
        }
    }

    public void InnerProduct(BlockArray left, BlockArray right)
    {
        // Scratch polynomial for the products at index 1 onward. This instance receives the
        // index-0 product directly, so its earlier coefficients are overwritten.
        Polynomial2 product = new Polynomial2(parameters);
        this.MultiplyPointwise(left[0], right[0]);
        for (int index = 1; index < parameters.GetVectorLength(); index++)
        {
            product.MultiplyPointwise(left[index], right[index]);
            // Add does not reduce, so the coefficients grow with each term of the sum.
            Add(product);
        }
    }

    public void Add(Polynomial2 other)
    {
        // Plain int addition per coefficient with no modular reduction.
        for (int index = 0; index < 256; index++)
        {
            coefficients[index] += other.coefficients[index];
        }
    }

    public void Subtract(Polynomial2 other)
    {
        // Likewise unreduced, so results may be negative.
        for (int index = 0; index < 256; index++)
        {
            coefficients[index] -= other.coefficients[index];
        }
    }

    public void Reduce()
    {
        for (int index = 0; index < 256; index++)
        {
            coefficients[index] = ModularReducer.Reduce(coefficients[index]);
        }
    }

    public void ForwardNtt()
    {
        NttTransform.Forward(coefficients);
    }

    public void InverseNtt()
    {
        NttTransform.Inverse(coefficients);
    }

    public void Normalize()
    {
        for (int index = 0; index < 256; index++)
        {
            coefficients[index] = ModularReducer.ConditionalAddQ(coefficients[index]);
        }
    }

    public void ReduceFrom(Polynomial2 other)
    {
        ModArithmetic3.Round(coefficients, other.coefficients);
    }

    /// <summary>
    /// Stores each coefficient as 4096 minus its value in 13 bits, eight per 13-byte group, in 32
    /// groups totalling 416 bytes. Values in -4095..4096 map to 8191..0 and fit the field.
    /// </summary>
    public void PackLowBits(byte[] output, int offset)
    {
        for (int block = 0; block < 32; block++)
        {
            int t0 = 4096 - coefficients[8 * block];
            int t2, t4, t7;
            int t1 = 4096 - coefficients[8 * block + 1];
            t2 = 4096 - coefficients[8 * block + 2];
            int t3 = 4096 - coefficients[8 * block + 3];
            t4 = 4096 - coefficients[8 * block + 4];
            int t5 = 4096 - coefficients[8 * block + 5];
            int t6 = 4096 - coefficients[8 * block + 6];
            t7 = 4096 - coefficients[8 * block + 7];
            // The 104 bits of a group are laid out as follows. Word 0 holds t0, t1 and the low 6
            // bits of t2. Word 1 holds the rest of t2, then t3, then the low 12 bits of t4. Word 2
            // holds the last bit of t4, then t5, t6 and the low 5 bits of t7. Byte 12 holds the
            // top 8 bits of t7.
            ByteConverter2.WriteUInt32((uint)(t0 | t1 << 13 | t2 << 26), output, offset + 13 * block);
            ByteConverter2.WriteUInt32((uint)(t2 >> 6 | t3 << 7 | t4 << 20), output, offset + 13 * block + 4);
            ByteConverter2.WriteUInt32((uint)(t4 >> 12 | t5 << 1 | t6 << 14 | t7 << 27), output, offset + 13 * block + 8);
            output[offset + 13 * block + 12] = (byte)(t7 >> 5);
        }
    }

    /// <summary>
    /// Reverses PackLowBits by masking each 13-bit field with 8191 and subtracting it from 4096, so
    /// a stored 4100 gives -4.
    /// </summary>
    public void UnpackLowBits(byte[] input, int offset)
    {
        for (int block = 0; block < 32; block++)
        {
            uint first = ByteConverter2.ReadUInt32(input, offset + 13 * block);
            uint second = ByteConverter2.ReadUInt32(input, offset + 13 * block + 4);
            uint third = ByteConverter2.ReadUInt32(input, offset + 13 * block + 8);
            uint last = input[offset + 13 * block + 12];
            coefficients[8 * block] = 4096 - ((int)first & 8191);
            coefficients[8 * block + 1] = 4096 - ((int)(first >> 13) & 8191);
            // Fields that span two words are joined by shifting the next word left before masking;
            // the same happens for fields 4 and 7.
            coefficients[8 * block + 2] = 4096 - (((int)(first >> 26) | (int)second << 6) & 8191);
            coefficients[8 * block + 3] = 4096 - ((int)(second >> 7) & 8191);
            coefficients[8 * block + 4] = 4096 - (((int)(second >> 20) | (int)third << 12) & 8191);
            coefficients[8 * block + 5] = 4096 - ((int)(third >> 1) & 8191);
            coefficients[8 * block + 6] = 4096 - ((int)(third >> 14) & 8191);
            coefficients[8 * block + 7] = 4096 - (((int)(third >> 27) | (int)last << 5) & 8191);
        }
    }

    /// <summary>
    /// Packs four 10-bit values into 5 bytes, in 64 groups totalling 320 bytes. No offset or mask
    /// is applied, so values must already lie in 0..1023.
    /// </summary>
    public void PackHighBits(byte[] output, int offset)
    {
        for (int block = 0; block < 64; block++)
        {
            int a0 = coefficients[4 * block];
            int a1 = coefficients[4 * block + 1];
            int a2 = coefficients[4 * block + 2];
            int a3 = coefficients[4 * block + 3];
            ByteConverter2.WriteUInt32((uint)(a0 | a1 << 10 | a2 << 20 | a3 << 30), output, offset + 5 * block);
            // a3 keeps its low 2 bits at the top of the word and its remaining 8 bits in the fifth
            // byte.
            output[offset + 5 * block + 4] = (byte)(a3 >> 2);
        }
    }

    public void UnpackHighBits(byte[] input, int offset)
    {
        for (int block = 0; block < 64; block++)
        {
            uint word = ByteConverter2.ReadUInt32(input, offset + 5 * block);
            uint last = input[offset + 5 * block + 4];
            // Every result is masked to 0..1023.
            coefficients[4 * block] = (int)word & 1023;
            coefficients[4 * block + 1] = (int)(word >> 10) & 1023;
            coefficients[4 * block + 2] = (int)(word >> 20) & 1023;
            coefficients[4 * block + 3] = ((int)(word >> 30) | (int)last << 2) & 1023;
        }
    }

    /// <summary>
    /// For eta 2, eight 3-bit values of eta minus the coefficient go into 3 bytes, 96 bytes in all.
    /// For eta 4, two 4-bit values go into each byte, 128 bytes in all. Any other eta throws.
    /// </summary>
    public void PackEta(byte[] output, int offset)
    {
        int eta = parameters.GetEta();
        if (eta == 2)
        {
            for (int block = 0; block < 32; block++)
            {
                // Subtracting from eta maps -2..2 to 4..0, so each value fits in 3 bits.
                byte t0 = (byte)(eta - coefficients[8 * block]);
                byte t1 = (byte)(eta - coefficients[8 * block + 1]);
                byte t2 = (byte)(eta - coefficients[8 * block + 2]);
                byte t3 = (byte)(eta - coefficients[8 * block + 3]);
                byte t4 = (byte)(eta - coefficients[8 * block + 4]);
                byte t5 = (byte)(eta - coefficients[8 * block + 5]);
                byte t6 = (byte)(eta - coefficients[8 * block + 6]);
                byte t7 = (byte)(eta - coefficients[8 * block + 7]);
                output[offset + 3 * block] = (byte)(t0 | t1 << 3 | t2 << 6);
                output[offset + 3 * block + 1] = (byte)(t2 >> 2 | t3 << 1 | t4 << 4 | t5 << 7);
                output[offset + 3 * block + 2] = (byte)(t5 >> 1 | t6 << 2 | t7 << 5);
            }
            return;
        }
        if (eta == 4)
        {
            for (int index = 0; index < 128; index++)
            {
                byte low = (byte)(eta - coefficients[2 * index]);
                byte high = (byte)(eta - coefficients[2 * index + 1]);
                output[offset + index] = (byte)(low | high << 4);
            }
            return;
        }
        throw new System.ArgumentException(StringTable.GetString(-301858145));
    }

    public void UnpackEta(byte[] input, int offset)
    {
        int eta = parameters.GetEta();
        if (eta == 2)
        {
            for (int block = 0; block < 32; block++)
            {
                // Mirrors PackEta field by field, subtracting each stored field from eta.
                coefficients[8 * block] = eta - (input[offset + 3 * block] & 7);
                coefficients[8 * block + 1] = eta - (input[offset + 3 * block] >> 3 & 7);
                // Fields 2 and 5 cross a byte boundary and take bits from two adjacent bytes.
                coefficients[8 * block + 2] = eta - ((input[offset + 3 * block] >> 6 | input[offset + 3 * block + 1] << 2) & 7);
                coefficients[8 * block + 3] = eta - (input[offset + 3 * block + 1] >> 1 & 7);
                coefficients[8 * block + 4] = eta - (input[offset + 3 * block + 1] >> 4 & 7);
                coefficients[8 * block + 5] = eta - ((input[offset + 3 * block + 1] >> 7 | input[offset + 3 * block + 2] << 1) & 7);
                coefficients[8 * block + 6] = eta - (input[offset + 3 * block + 2] >> 2 & 7);
                coefficients[8 * block + 7] = eta - (input[offset + 3 * block + 2] >> 5 & 7);
            }
            return;
        }
        if (eta == 4)
        {
            for (int index = 0; index < 128; index++)
            {
                coefficients[2 * index] = eta - (input[offset + index] & 15);
                coefficients[2 * index + 1] = eta - (input[offset + index] >> 4);
            }
        }
    }

    public void ExpandFromSeed(byte[] seed, ushort nonce)
    {
        // UnpackZ reads 576 or 640 bytes, depending on gamma1, so GetGamma1Blocks times the
        // secondary block size must cover that.
        byte[] buffer = new byte[parameters.GetGamma1Blocks() * writer.SecondaryBlockSize()];
        writer.AppendSecondaryChecksum(seed, nonce);
        writer.AppendSecondaryRange(buffer, 0, buffer.Length);
        // Each coefficient becomes gamma1 minus an 18-bit or 20-bit field of the drawn bytes.
        UnpackZ(buffer, 0);
    }

    public void PackZ(byte[] output, int offset)
    {
        // For gamma1 131072, four 18-bit values of gamma1 minus the coefficient go into 9 bytes,
        // 576 bytes in all. For gamma1 524288, two 20-bit values go into 5 bytes, 640 bytes in
        // all. Any other gamma1 throws.
        int gamma1 = parameters.GetGamma1();
        if (gamma1 == 131072)
        {
            for (int block = 0; block < 64; block++)
            {
                uint t0 = (uint)(gamma1 - coefficients[4 * block]);
                uint t1 = (uint)(gamma1 - coefficients[4 * block + 1]);
                uint t2 = (uint)(gamma1 - coefficients[4 * block + 2]);
                uint t3 = (uint)(gamma1 - coefficients[4 * block + 3]);
                // t1 is split: its low 14 bits go at the top of word 0 and its high 4 bits at the
                // bottom of word 1. t3 puts 10 bits in word 1 and 8 bits in the ninth byte.
                ByteConverter2.WriteUInt32(t0 | t1 << 18, output, offset + 9 * block);
                ByteConverter2.WriteUInt32(t1 >> 14 | t2 << 4 | t3 << 22, output, offset + 9 * block + 4);
                output[offset + 9 * block + 8] = (byte)(t3 >> 10);
            }
            return;
        }
        if (gamma1 == 524288)
        {
            for (int index = 0; index < 128; index++)
            {
                uint t0 = (uint)(gamma1 - coefficients[2 * index]);
                uint t1 = (uint)(gamma1 - coefficients[2 * index + 1]);
                ByteConverter2.WriteUInt32(t0 | t1 << 20, output, offset + 5 * index);
                output[offset + 5 * index + 4] = (byte)(t1 >> 12);
            }
            return;
        }
        throw new System.ArgumentException(StringTable.GetString(-301855414));
    }

    internal void UnpackZ(byte[] input, int offset)
    {
        // Inverse of PackZ; with gamma1 131072, a stored field of 131075 decodes to -3.
        int gamma1 = parameters.GetGamma1();
        if (gamma1 == 131072)
        {
            for (int block = 0; block < 64; block++)
            {
                uint first = ByteConverter2.ReadUInt32(input, offset + 9 * block);
                uint second = ByteConverter2.ReadUInt32(input, offset + 9 * block + 4);
                uint last = input[offset + 9 * block + 8];
                coefficients[4 * block] = gamma1 - ((int)first & 262143);
                coefficients[4 * block + 1] = gamma1 - (((int)(first >> 18) | (int)second << 14) & 262143);
                coefficients[4 * block + 2] = gamma1 - ((int)(second >> 4) & 262143);
                coefficients[4 * block + 3] = gamma1 - (((int)(second >> 22) | (int)last << 10) & 262143);
            }
            return;
        }
        if (gamma1 == 524288)
        {
            for (int index = 0; index < 128; index++)
            {
                uint word = ByteConverter2.ReadUInt32(input, offset + 5 * index);
                uint last = input[offset + 5 * index + 4];
                coefficients[2 * index] = gamma1 - ((int)word & 1048575);
                coefficients[2 * index + 1] = gamma1 - (((int)(word >> 20) | (int)last << 12) & 1048575);
            }
            return;
        }
        throw new System.ArgumentException(StringTable.GetString(-301855414));
    }

    public void ReduceModulo(Polynomial2 source)
    {
        ModArithmetic3.Round(source.coefficients, coefficients, parameters.GetGamma2());
    }

    internal void PackW1(byte[] output, int offset)
    {
        // For gamma2 95232, four 6-bit values go into 3 bytes, 192 bytes in all. For gamma2
        // 261888, two 4-bit values go into each byte, 128 bytes in all. Any other gamma2 writes
        // nothing, and values are not masked.
        int gamma2 = parameters.GetGamma2();
        if (gamma2 == 95232)
        {
            for (int block = 0; block < 64; block++)
            {
                // Byte 0 holds c0 in bits 0..5 and the low 2 bits of c1. Byte 1 holds the rest of
                // c1 and the low 4 bits of c2. Byte 2 holds the rest of c2 and c3 in bits 2..7.
                output[offset + 3 * block] = (byte)((byte)coefficients[4 * block] | coefficients[4 * block + 1] << 6);
                output[offset + 3 * block + 1] = (byte)((byte)(coefficients[4 * block + 1] >> 2) | coefficients[4 * block + 2] << 4);
                output[offset + 3 * block + 2] = (byte)((byte)(coefficients[4 * block + 2] >> 4) | coefficients[4 * block + 3] << 2);
            }
            return;
        }
        if (gamma2 == 261888)
        {
            for (int index = 0; index < 128; index++)
            {
                output[offset + index] = (byte)(coefficients[2 * index] | coefficients[2 * index + 1] << 4);
            }
        }
    }

    /// <summary>
    /// Leaves exactly tau entries of +1 or -1 and zeros elsewhere, using a shuffle driven by digest
    /// output.
    /// </summary>
    internal void SampleChallenge(byte[] seed, int offset, int length)
    {
        int index;
        byte[] block = new byte[writer.SecondaryBlockSize()];
        int position;
        // The seed slice goes into a new SizedDigest(256) rather than the shared writer; only the
        // writer's secondary block size is borrowed.
        SizedDigest digest = new SizedDigest(256);
        digest.ReadBytes(seed, offset, length);
        digest.WriteBlock(block, 0, writer.SecondaryBlockSize());
        // The first 8 bytes supply 64 sign bits, used lowest bit first, and candidate bytes start
        // at position 8.
        ulong signs = ByteConverter2.ReadUInt64(block);
        position = 8;
        ArrayCopier.Fill<int>(coefficients, 0, 256, 0);
        // The loop finishes after tau accepted picks, with index rising from 256 - tau to 255.
        index = 256 - parameters.GetTau();
        while (index < 256)
        {
            // When the block is used up, the next one is read and position restarts at 0.
            if (position >= writer.SecondaryBlockSize())
            {
                digest.WriteBlock(block, 0, writer.SecondaryBlockSize());
                position = 0;
            }
            int candidate = block[position++];
            // Bytes above the current index are rejected, so each pick stays within positions
            // 0..index.
            if (candidate > index)
            {
                continue;
            }
            // Moves the value at candidate up to index, then puts the new sign at candidate. Sign
            // bit 0 gives 1, and bit 1 gives (int)(1 - 2) = -1 through unsigned wraparound.
            coefficients[index] = coefficients[candidate];
            coefficients[candidate] = (int)(1ul - 2ul * (signs & 1ul));
            signs >>= 1;
            index++;
        }
    }

    public bool ExceedsNormBound(int bound)
    {
        // Bounds above 1047552 return true at once without looking at any coefficient.
        if (bound > 1047552)
        {
            return true;
        }
        for (int index = 0; index < 256; index++)
        {
            // Branch-free absolute value: sign is 0 or -1, and subtracting sign & 2x turns a
            // negative positive, so x = -5 gives -5 - (-10) = 5.
            int sign = coefficients[index] >> 31;
            sign = coefficients[index] - (sign & 2 * coefficients[index]);
            // Returns on the first magnitude that reaches the bound, so equality counts as
            // exceeding it.
            if (sign >= bound)
            {
                return true;
            }
        }
        return false;
    }

    public int SubtractAndSum(Polynomial2 left, Polynomial2 right)
    {
        int sum = 0;
        for (int index = 0; index < 256; index++)
        {
            coefficients[index] = ModArithmetic3.Round(left.coefficients[index], right.coefficients[index], parameters);
            // The returned total is the sum of the values just stored, computed in int.
            sum += coefficients[index];
        }
        return sum;
    }

    public void SubtractReduce(Polynomial2 left, Polynomial2 right)
    {
        int gamma2 = parameters.GetGamma2();
        for (int index = 0; index < 256; index++)
        {
            coefficients[index] = ModArithmetic3.Round(left.coefficients[index], right.coefficients[index], gamma2);
        }
    }

    public void ScaleUp()
    {
        for (int index = 0; index < 256; index++)
        {
            // Shifting left 13 bits multiplies by 8192, so 5 becomes 40960; no reduction follows.
            coefficients[index] <<= 13;
        }
    }
}

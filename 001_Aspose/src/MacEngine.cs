/// <summary>
/// Computes a 16-byte Poly1305 tag. A 32-byte key is split into a clamped multiplier r and a
/// 128-bit addend k. Input is absorbed 16 bytes at a time into an accumulator h kept as five 26-bit
/// limbs, and DoFinal reduces h modulo 2^130 - 5, adds k and writes the tag. When a 16-byte block
/// cipher is given, k is instead the encryption of a 16-byte nonce under the second half of the
/// key. Attach must run before any data is fed. ProcessByte and ProcessBytes buffer partial blocks
/// in currentBlock, and Attach and DoFinal both clear the accumulator.
/// </summary>
internal sealed class MacEngine : AlgorithmSpec
{
    private readonly BlockCipher2 cipher;
    /// <summary>
    /// r0..r4 hold the clamped multiplier r as five 26-bit limbs.
    /// </summary>
    private uint r0;
    private uint r1;
    private uint r2;
    private uint r3;
    private uint r4;
    /// <summary>
    /// s1..s4 are r1..r4 times 5. Since 2^130 is congruent to 5 modulo 2^130 - 5, a product term
    /// that lands past limb 4 folds back into a lower limb multiplied by 5.
    /// </summary>
    private uint s1;
    private uint s2;
    private uint s3;
    private uint s4;
    /// <summary>
    /// k0..k3 are the four 32-bit words added to the reduced accumulator in DoFinal.
    /// </summary>
    private uint k0;
    private uint k1;
    private uint k2;
    private uint k3;
    /// <summary>
    /// Bytes waiting in currentBlock; between calls this stays from 0 to 15.
    /// </summary>
    private int currentBlockOffset;
    private uint h0;
    private uint h1;
    private uint h2;
    private uint h3;
    private uint h4;
    private byte[] currentBlock = new byte[16];
    public MacEngine()
    {
        this.cipher = null;
    }
    public MacEngine(BlockCipher2 cipher)
    {
        // The cipher's Count() must be 16, because SetKey encrypts a 16-byte nonce with one
        // ProcessBlock call.
        if (cipher.Count() != 16)
        {
            throw new System.ArgumentException(StringTable.xjd(-301806527));
        }
        this.cipher = cipher;
    }
    public void Attach(CipherParameters parameters)
    {
        byte[] array = null;
        if (this.cipher != null)
        {
            // With a cipher, the parameters must carry a nonce together with inner key parameters;
            // both are unwrapped here.
            CipherKeyParameters keyParameters = parameters as CipherKeyParameters;
            if (keyParameters == null)
            {
                throw new System.ArgumentException(StringTable.xjd(-301806191), StringTable.xjd(-301806116));
            }
            array = keyParameters.ttr();
            parameters = keyParameters.ttt();
        }
        ByteBuffer9 key = parameters as ByteBuffer9;
        if (key == null)
        {
            throw new System.ArgumentException(StringTable.xjd(-301806135));
        }
        this.SetKey(key, array);
        // Clears the accumulator and buffer so the next message starts fresh under the new key.
        this.Flush();
    }
    private void SetKey(ByteBuffer9 key, byte[] array)
    {
        byte[] array2 = key.pjv();
        if (array2.Length != 32)
        {
            throw new System.ArgumentException(StringTable.xjd(-301806682));
        }
        if (this.cipher != null)
        {
            if (array == null || array.Length != 16)
            {
                throw new System.ArgumentException(StringTable.xjd(-301806294));
            }
        }
        uint num = ByteConverter2.bujo(array2, 0);
        uint num2 = ByteConverter2.bujo(array2, 4);
        uint num3 = ByteConverter2.bujo(array2, 8);
        uint num4 = ByteConverter2.bujo(array2, 12);
        // The masks split key bytes 0 to 15 into 26-bit limbs and clear the bits that Poly1305
        // clamping requires to be zero; r4 keeps only 20 bits.
        this.r0 = (num & 67108863u);
        this.r1 = ((num >> 26 | num2 << 6) & 67108611u);
        this.r2 = ((num2 >> 20 | num3 << 12) & 67092735u);
        this.r3 = ((num3 >> 14 | num4 << 18) & 66076671u);
        this.r4 = (num4 >> 8 & 1048575u);
        this.s1 = this.r1 * 5u;
        this.s2 = this.r2 * 5u;
        this.s3 = this.r3 * 5u;
        this.s4 = this.r4 * 5u;
        // Without a cipher, key bytes 16 to 31 are used directly as k.
        if (this.cipher == null)
        {
            this.k0 = ByteConverter2.bujo(array2, 16);
            this.k1 = ByteConverter2.bujo(array2, 20);
            this.k2 = ByteConverter2.bujo(array2, 24);
            this.k3 = ByteConverter2.bujo(array2, 28);
            return;
        }
        // With a cipher, k is the nonce encrypted under key bytes 16 to 31.
        byte[] array3 = new byte[16];
        this.cipher.Init(true, new ByteBuffer9(array2, 16, 16));
        this.cipher.ProcessBlock(array, 0, array3, 0);
        this.k0 = ByteConverter2.bujo(array3, 0);
        this.k1 = ByteConverter2.bujo(array3, 4);
        this.k2 = ByteConverter2.bujo(array3, 8);
        this.k3 = ByteConverter2.bujo(array3, 12);
    }
    public string AlgorithmName
    {
        get
        {
            if (this.cipher != null)
            {
                return StringTable.xjd(-301806324) + this.cipher.AlgorithmName;
            }
            return StringTable.xjd(-301806212);
        }
    }
    public int Length()
    {
        return 16;
    }
    public void ProcessByte(byte B)
    {
        this.currentBlock[this.currentBlockOffset++] = B;
        if (this.currentBlockOffset == 16)
        {
            this.ProcessBlock(this.currentBlock, 0);
            this.currentBlockOffset = 0;
        }
    }
    public void ProcessBytes(byte[] array, int num, int num2)
    {
        ArgumentChecks.ThrowIfOutOfRange(array, num, num2, StringTable.xjd(-301825750));
        // num3 is the number of bytes still needed to complete the buffered block.
        int num3 = 16 - this.currentBlockOffset;
        if (num2 < num3)
        {
            System.Array.Copy(array, num, this.currentBlock, this.currentBlockOffset, num2);
            this.currentBlockOffset += num2;
            return;
        }
        int num4 = 0;
        // The partial block is completed and absorbed first, then whole blocks are hashed straight
        // from the input. Example: with 10 bytes buffered and 40 bytes given, 6 bytes fill the
        // buffer, two blocks are read in place, and 2 bytes stay buffered.
        if (this.currentBlockOffset > 0)
        {
            System.Array.Copy(array, num, this.currentBlock, this.currentBlockOffset, num3);
            num4 = num3;
            this.ProcessBlock(this.currentBlock, 0);
        }
        while (num4 + 16 <= num2)
        {
            this.ProcessBlock(array, num + num4);
            num4 += 16;
        }
        int num5 = num2 - num4;
        System.Array.Copy(array, num + num4, this.currentBlock, 0, num5);
        this.currentBlockOffset = num5;
    }
    private void ProcessBlock(byte[] array, int num)
    {
        uint num2 = ByteConverter2.bujo(array, num);
        uint num3 = ByteConverter2.bujo(array, num + 4);
        uint num4 = ByteConverter2.bujo(array, num + 8);
        uint num5 = ByteConverter2.bujo(array, num + 12);
        // Adds the block to h in 26-bit limbs. The 2^24 term in limb 4 is bit 128, the padding bit
        // added to every full block.
        this.h0 += (num2 & 67108863u);
        this.h1 += ((num3 << 6 | num2 >> 26) & 67108863u);
        this.h2 += ((num4 << 12 | num3 >> 20) & 67108863u);
        this.h3 += ((num5 << 18 | num4 >> 14) & 67108863u);
        this.h4 += (16777216u | num5 >> 8);
        // num6..num10 are the five limbs of h times r; terms that wrap past limb 4 use the s
        // values.
        ulong num6 = (ulong)this.h0 * (ulong)this.r0 + (ulong)this.h1 * (ulong)this.s4 + (ulong)this.h2 * (ulong)this.s3 + (ulong)this.h3 * (ulong)this.s2 + (ulong)this.h4 * (ulong)this.s1;
        ulong num7 = (ulong)this.h0 * (ulong)this.r1 + (ulong)this.h1 * (ulong)this.r0 + (ulong)this.h2 * (ulong)this.s4 + (ulong)this.h3 * (ulong)this.s3 + (ulong)this.h4 * (ulong)this.s2;
        ulong num8 = (ulong)this.h0 * (ulong)this.r2 + (ulong)this.h1 * (ulong)this.r1 + (ulong)this.h2 * (ulong)this.r0 + (ulong)this.h3 * (ulong)this.s4 + (ulong)this.h4 * (ulong)this.s3;
        ulong num9 = (ulong)this.h0 * (ulong)this.r3 + (ulong)this.h1 * (ulong)this.r2 + (ulong)this.h2 * (ulong)this.r1 + (ulong)this.h3 * (ulong)this.r0 + (ulong)this.h4 * (ulong)this.s4;
        ulong num10 = (ulong)this.h0 * (ulong)this.r4 + (ulong)this.h1 * (ulong)this.r3 + (ulong)this.h2 * (ulong)this.r2 + (ulong)this.h3 * (ulong)this.r1 + (ulong)this.h4 * (ulong)this.r0;
        // Carries bring each limb back to 26 bits. The carry out of limb 4 is worth 2^130, so it
        // re-enters limb 0 multiplied by 5.
        this.h0 = ((uint)num6 & 67108863u);
        num7 += num6 >> 26;
        this.h1 = ((uint)num7 & 67108863u);
        num8 += num7 >> 26;
        this.h2 = ((uint)num8 & 67108863u);
        num9 += num8 >> 26;
        this.h3 = ((uint)num9 & 67108863u);
        num10 += num9 >> 26;
        this.h4 = ((uint)num10 & 67108863u);
        this.h0 += (uint)(num10 >> 26) * 5u;
        this.h1 += this.h0 >> 26;
        this.h0 &= 67108863u;
    }
    public int DoFinal(byte[] array, int num)
    {
        ArgumentChecks.ThrowIfInvalidRange(array, num, 16, StringTable.xjd(-301823028));
        if (this.currentBlockOffset > 0)
        {
            if (this.currentBlockOffset < 16)
            {
                // A trailing partial block gets a 1 byte and then zeros. Subtracting 2^24 from h4
                // cancels the bit-128 padding that ProcessBlock adds, because the 1 byte already
                // marks the end.
                this.currentBlock[this.currentBlockOffset++] = 1;
                while (this.currentBlockOffset < 16)
                {
                    this.currentBlock[this.currentBlockOffset++] = 0;
                }
                this.h4 -= 16777216u;
            }
            this.ProcessBlock(this.currentBlock, 0);
        }
        // Adding 5 and carrying computes h + 5. If h4 >> 26 becomes 1, h was at least 2^130 - 5.
        this.h0 += 5u;
        this.h1 += this.h0 >> 26;
        this.h0 &= 67108863u;
        this.h2 += this.h1 >> 26;
        this.h1 &= 67108863u;
        this.h3 += this.h2 >> 26;
        this.h2 &= 67108863u;
        this.h4 += this.h3 >> 26;
        this.h3 &= 67108863u;
        // The factor ((h4 >> 26) - 1) * 5 is 0 when h + 5 overflowed, so h - p is used; otherwise
        // it is -5, which restores h. Then k is added, and carries pass between 32-bit words
        // through the upper half of each long.
        long num2 = (int)(((long)(this.h4 >> 26) - 1L) * 5L) + (this.k0 + (long)((ulong)(this.h0 | this.h1 << 26)));
        ByteConverter2.bujk((uint)num2, array, num);
        long num3 = (num2 >> 32) + (this.k1 + (long)((ulong)this.h1 >> 6) + (long)((ulong)(this.h2 << 20)));
        ByteConverter2.bujk((uint)num3, array, num + 4);
        long num4 = (num3 >> 32) + (this.k2 + (long)((ulong)this.h2 >> 12) + (long)((ulong)(this.h3 << 14)));
        ByteConverter2.bujk((uint)num4, array, num + 8);
        ByteConverter2.bujk((uint)((num4 >> 32) + (this.k3 + (long)((ulong)this.h3 >> 18) + (long)((ulong)(this.h4 << 8)))), array, num + 12);
        // Resetting here lets the next message be hashed under the same key.
        this.Flush();
        return 16;
    }
    public void Flush()
    {
        this.currentBlockOffset = 0;
        this.h0 = (this.h1 = (this.h2 = (this.h3 = (this.h4 = 0u))));
    }
}

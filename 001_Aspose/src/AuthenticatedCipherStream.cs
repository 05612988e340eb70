/*
 * Adds OAEP-style padding around an inner block cipher. Encoding right-aligns the message after a
 * 0x01 byte and puts the parameter hash after a random seed. It then masks the data part from the
 * seed, masks the seed from the masked data, and encrypts the block. Decoding undoes both masks in
 * reverse order, then checks the hash and the separator. Initialize must run first, because it
 * sets the direction and the random source.
 */
using System;

internal sealed class AuthenticatedCipherStream : CipherBase5
{
    private readonly CipherBase5 cipher;
    private readonly IByteStream digest;
    private readonly int cloneThreshold;
    /// <summary>
    /// Digest of the optional parameter bytes; its length also sets the seed length.
    /// </summary>
    private readonly byte[] paramHash;
    private RandomSource3 random;
    private bool forEncryption;

    public AuthenticatedCipherStream(CipherBase5 c)
        : this(c, new CipherThree())
    {
    }

    public AuthenticatedCipherStream(CipherBase5 c, IByteStream e)
        : this(c, e, null)
    {
    }

    public AuthenticatedCipherStream(CipherBase5 c, IByteStream e, byte[] g)
        : this(c, e, e, g)
    {
    }

    public AuthenticatedCipherStream(CipherBase5 c, IByteStream e, IByteStream g, byte[] i)
    {
        cipher = c;
        digest = g;
        cloneThreshold = GetThreshold(g);
        // paramHash is sized from e.Position(); e is then reset, fed the optional bytes and read
        // out into it.
        paramHash = new byte[e.Position()];
        e.Flush();
        if (i != null)
        {
            e.WriteBytes(i, 0, i.Length);
        }

        e.ReadBytes(paramHash, 0);
    }

    private static int GetThreshold(IByteStream a)
    {
        // Only a CounterModeCipher mask digest gets a finite threshold, which enables the
        // saved-state path in MaskGenerateCounter.
        if (a is CounterModeCipher)
        {
            return a.Length() - 1;
        }

        return 2147483647;
    }

    public string AlgorithmName()
    {
        return cipher.AlgorithmName() + StringTable.xjd(-301818375);
    }

    public CipherBase5 GetInner()
    {
        return cipher;
    }

    public void Initialize(bool a, CipherParameters a_1)
    {
        KeyConverter2.akhe(a_1, out var parameters);
        random = a ? QueryFactory.Create(parameters) : null;
        forEncryption = a;
        cipher.Initialize(a, a_1);
    }

    public int Offset()
    {
        int num = cipher.Offset();
        if (!forEncryption)
        {
            return num;
        }

        return GetMaxMessageLength(num);
    }

    public int Length()
    {
        int num = cipher.Length();
        if (!forEncryption)
        {
            return GetMaxMessageLength(num);
        }

        return num;
    }

    private int GetMaxMessageLength(int blockLength)
    {
        // The overhead is one separator byte plus two hash lengths: a 256-byte block with a
        // 32-byte hash leaves 256 - 1 - 64 = 191 message bytes.
        return (((blockLength - 1) - (2 * paramHash.Length)));
    }

    public byte[] ProcessBlock(byte[] a, int a_1, int a_2)
    {
        if (!forEncryption)
        {
            return DecodeBlock(a, a_1, a_2);
        }

        return EncodeBlock(a, a_1, a_2);
    }

    private byte[] EncodeBlock(byte[] input, int inOff, int inLen)
    {
        int num = cipher.Offset();
        ArgumentChecks.bmux((inLen > GetMaxMessageLength(num)), StringTable.xjd(-301818386));
        byte[] array = new byte[num];
        // Bytes between the parameter hash and the 0x01 separator stay zero from the allocation.
        Array.Copy(input, inOff, array, array.Length - inLen, inLen);
        array[array.Length - inLen - 1] = 1;
        Array.Copy(paramHash, 0, array, paramHash.Length, paramHash.Length);
        random.alhr(array, 0, paramHash.Length);
        digest.Flush();
        MaskGenerate(array, 0, paramHash.Length, array, paramHash.Length, array.Length - paramHash.Length);
        MaskGenerate(array, paramHash.Length, array.Length - paramHash.Length, array, 0, paramHash.Length);
        return cipher.ProcessBlock(array, 0, array.Length);
    }

    private byte[] DecodeBlock(byte[] input, int inOff, int inLen)
    {
        int num1 = cipher.Length();
        // Failures are ORed into num2 as -1 rather than returned early: first a block too small
        // for the overhead, then an inner output longer than the block.
        int num2 = GetMaxMessageLength(num1) >> 31;
        byte[] array = new byte[num1];
        byte[] a = cipher.ProcessBlock(input, inOff, inLen);
        num2 |= array.Length - a.Length >> 31;
        int num4 = Math.Min(array.Length, a.Length);
        Array.Copy(a, 0, array, array.Length - num4, num4);
        Array.Clear(a, 0, a.Length);
        digest.Flush();
        MaskGenerate(array, paramHash.Length, array.Length - paramHash.Length, array, 0, paramHash.Length);
        MaskGenerate(array, 0, paramHash.Length, array, paramHash.Length, array.Length - paramHash.Length);
        for (int num5 = 0; num5 != paramHash.Length; num5 += 1)
        {
            num2 |= paramHash[num5] ^ array[paramHash.Length + num5];
        }

        // Finds the first nonzero byte after the hash. mask is -1 only while index is still -1 and
        // the byte is nonzero, so index becomes that position minus one and then stays. Example:
        // with a 32-byte hash, zeros at 64 and 65 and 01 at 66 give index 65 and num8 66.
        int index = -1;
        for (int num7 = 2 * paramHash.Length; num7 != array.Length; num7 += 1)
        {
            int mask = ((-array[num7]) & index) >> 31;
            index += (num7 & mask);
        }

        // If no nonzero byte is found, index stays -1 and the check fails; the byte found must be
        // exactly 1.
        num2 |= index >> 31;
        int num8 = index + 1;
        num2 |= array[num8] ^ 1;
        if (num2 != 0)
        {
            // The block is cleared before the single combined failure is thrown.
            Array.Clear(array, 0, array.Length);
            throw new PaddingException(StringTable.xjd(-301818412));
        }

        int num9 = num8 + 1;
        byte[] array2 = new byte[array.Length - num9];
        Array.Copy(array, num9, array2, 0, array2.Length);
        Array.Clear(array, 0, array.Length);
        return array2;
    }

    private void MaskGenerate(byte[] input, int inOff, int inLen, byte[] output, int outOff, int outLen)
    {
        if (digest is IBlockStream blockStream)
        {
            ((IByteStream) blockStream).WriteBytes(input, inOff, inLen);
            byte[] array = new byte[outLen];
            blockStream.ReadBlock(array, 0, outLen);
            BlockCrypto.bxfo(outLen, array, 0, output, outOff);
        }
        else
        {
            MaskGenerateCounter(input, inOff, inLen, output, outOff, outLen);
        }
    }

    private void MaskGenerateCounter(byte[] input, int inOff, int inLen, byte[] output, int outOff, int outLen)
    {
        // Writes full digest-size blocks for counters 0, 1, ... and then one partial block.
        // Example: outLen 223 with a 32-byte digest gives six full blocks (192 bytes) and 31 bytes
        // from counter 6.
        int i = digest.Position();
        byte[] array = new byte[i];
        byte[] counterBytes = new byte[4];
        int num = 0;
        int num2 = outOff + outLen;
        int num3 = num2 - i;
        int j = outOff;
        digest.WriteBytes(input, inOff, inLen);
        // For long input, the digest state after absorbing the input is saved and restored after
        // each block, so the input is not fed again.
        if (inLen > cloneThreshold)
        {
            CounterModeCipher h = (CounterModeCipher) (object) digest;
            CounterModeCipher saved = h.mvv();
            while (j < num3)
            {
                ByteConverter2.bujl((uint) num++, counterBytes);
                digest.WriteBytes(counterBytes, 0, counterBytes.Length);
                digest.ReadBytes(array, 0);
                h.mvv(saved);
                BlockCrypto.bxfo(i, array, 0, output, j);
                j += i;
            }
        }

        while (j < num3)
        {
            ByteConverter2.bujl((uint) num++, counterBytes);
            digest.WriteBytes(counterBytes, 0, counterBytes.Length);
            digest.ReadBytes(array, 0);
            // On this path the input is fed again after each read-out, ready for the next counter.
            digest.WriteBytes(input, inOff, inLen);
            BlockCrypto.bxfo(i, array, 0, output, j);
            j += i;
        }

        ByteConverter2.bujl((uint) num, counterBytes);
        digest.WriteBytes(counterBytes, 0, counterBytes.Length);
        digest.ReadBytes(array, 0);
        BlockCrypto.bxfo(num2 - j, array, 0, output, j);
    }
}

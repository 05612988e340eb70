/*
 * Wraps an inner CipherBase5 with PKCS#1 v1.5 block padding. Encryption builds a type 1 block
 * filled with 0xFF for private keys, or a type 2 block filled with random nonzero bytes otherwise,
 * and then runs the engine. Decryption runs the engine and strips the padding. Initialize must run
 * before ProcessBlock, because it sets the direction, the key kind, the working buffer and the
 * random source. The padding checks build sign-bit masks instead of branching on each byte, and
 * the fixed-length mode returns replacement bytes rather than throwing when the padding is bad.
 */
using System;

internal sealed class BlockCipher : CipherBase5
{
    // Fields
    private static long legacyFlag;

    private RandomSource3 random;

    private CipherBase5 engine;

    private bool forEncryption;

    private bool forPrivateKey;

    private readonly bool useStrictLength;

    private int expectedLength = -1;

    private byte[] fallback;

    private byte[] blockBuffer;

    // Constructors
    static BlockCipher()
    {
        // A missing value, or "true" in any letter case, stores 1 and any other value stores 0.
        // The flag is kept as a long so that Interlocked can read and replace it atomically.
        string rawValue = StringHelpers.GetEnvironmentValue("icssp.useStrictPkcs1Validation");
        legacyFlag = Convert.ToInt64(((rawValue == null) || StringHelpers.EqualsIgnoreCase("true", rawValue)));
    }

    public BlockCipher(CipherBase5 cipher)
    {
        this.engine = cipher;
        // Fixed once per instance from the negated helper result, so a later SetLegacyFlag call
        // only affects ciphers constructed afterwards.
        this.useStrictLength = !UseStrictLength();
    }

    public BlockCipher(CipherBase5 cipher, int length)
    {
        this.engine = cipher;
        this.useStrictLength = !UseStrictLength();
        this.expectedLength = length;
    }

    public BlockCipher(CipherBase5 cipher, byte[] fallbackData)
    {
        this.engine = cipher;
        this.useStrictLength = !UseStrictLength();
        this.fallback = fallbackData;
        this.expectedLength = fallbackData.Length;
    }

    private static bool UseStrictLength()
    {
        // A boolean configured under CipherModes.LookupString19 takes precedence, and the static
        // flag is consulted only when none is set.
        if (CipherModes.TryGetBool(CipherModes.LookupString19, out var value))
        {
            return value;
        }

        return !GetLegacyFlag();
    }

    public static bool GetLegacyFlag()
    {
        return Convert.ToBoolean(System.Threading.Interlocked.Read(ref legacyFlag));
    }

    public static void SetLegacyFlag(bool value)
    {
        System.Threading.Interlocked.Exchange(ref legacyFlag, Convert.ToInt64(value));
    }

    // Methods
    public string AlgorithmName()
    {
        return engine.AlgorithmName() + CipherBase5.blcc;
    }

    /// <summary>
    /// Gets the underlying cipher.
    /// </summary>
    /// <returns>The underlying cipher.</returns>
    public CipherBase5 GetInnerEngine()
    {
        return engine;
    }

    public void Initialize(bool forEncryption, CipherParameters parameters)
    {
        engine.Initialize(forEncryption, parameters);
        RandomSource3 source;
        parameters = KeyConverter2.akhe(parameters, out source);
        FlagOperand key = (FlagOperand)(object)parameters;
        this.forPrivateKey = key.GetFlag();
        this.forEncryption = forEncryption;
        blockBuffer = new byte[engine.Length()];
        // Randomness is needed for public-key encryption (the type 2 fill) and for fixed-length
        // decryption without fallback (the replacement bytes); every other case leaves random
        // null, and type 1 encoding never uses it.
        bool needsRandom = this.forPrivateKey ? expectedLength != -1 && fallback == null : forEncryption;
        random = needsRandom ? QueryFactory.Create(source) : null;
    }

    public int Offset()
    {
        int size = engine.Offset();
        if (!forEncryption)
        {
            return size;
        }

        // The 10 bytes cover the type byte, at least eight padding bytes and the zero separator,
        // so the input size shrinks when encrypting and the output size shrinks when decrypting.
        return ReduceByPadding(size);
    }

    public int Length()
    {
        int size = engine.Length();
        if (!forEncryption)
        {
            return ReduceByPadding(size);
        }

        return size;
    }

    private static int ReduceByPadding(int size)
    {
        return size - 10;
    }

    public byte[] ProcessBlock(byte[] input, int inOff, int inLen)
    {
        if (!forEncryption)
        {
            return DecodeBlock(input, inOff, inLen);
        }

        return this.EncodeBlock(input, inOff, inLen);
    }

    private byte[] EncodeBlock(byte[] input, int inOff, int inLen)
    {
        int blockSize = engine.Offset();
        // Example: blockSize 127 and inLen 117 gives separator 127-1-117 = 9, which leaves padding
        // at indexes 1 to 8 (the minimum of eight bytes). An inLen of 118 is rejected.
        if (inLen > ReduceByPadding(blockSize))
        {
            throw new ArgumentException("input data too long", "data");
        }

        byte[] block = new byte[blockSize];
        int separator = block.Length - 1 - inLen;
        if (forPrivateKey)
        {
            block[0] = 1;
            for (int i = 1; i < separator; i++)
            {
                block[i] = byte.MaxValue;
            }
        }
        else
        {
            // NextBytes fills the whole block, and the type byte, the separator and the message
            // tail are then overwritten.
            random.NextBytes(block);
            block[0] = 2;
            for (int i = 1; i < separator; i++)
            {
                // Any zero before the separator is redrawn, since the decoder treats the first
                // zero as the separator.
                while (block[i] == 0)
                {
                    block[i] = (byte)random.NextRawInt();
                }
            }
        }

        block[separator] = 0;
        Array.Copy(input, inOff, block, block.Length - inLen, inLen);
        return engine.ProcessBlock(block, 0, block.Length);
    }

    private static int CheckType1Padding(byte[] block)
    {
        int found = 0;
        int padLength = 0;
        // Starts at 0 only when block[0] is 1 and is negative otherwise; from here on a set sign
        // bit means failure.
        int bad = -(block[0] ^ 1);
        for (int i = 1; i < block.Length; i++)
        {
            byte value = block[i];
            // (value-1)>>31 is -1 only for a zero byte, and the isFull expression is -1 only for
            // 0xFF. padLength takes the index of the first zero only, because found masks out
            // every later zero. A non-0xFF byte before that zero sets bad.
            int isZero = value - 1 >> 31;
            int isFull = (value ^ 0xFF) - 1 >> 31;
            padLength ^= i & ~found & isZero;
            found |= isZero;
            bad |= ~(found | isFull);
        }

        // A separator index below 9 (fewer than eight pad bytes, or no zero at all, which leaves
        // padLength 0) makes bad negative. Example: block length 128 with the first zero at index
        // 10 returns 117.
        bad |= padLength - 9;
        // ORing with bad>>31 turns any failure into -1, which is negative.
        return block.Length - 1 - padLength | (bad >> 31);
    }

    private static int CheckType2Padding(byte[] block)
    {
        int found = 0;
        int padLength = 0;
        int bad = -(block[0] ^ 2);
        for (int i = 1; i < block.Length; i++)
        {
            // The type 2 fill is random, so only the position of the first zero is checked here,
            // not the byte values.
            int isZero = block[i] - 1 >> 31;
            padLength ^= i & ~found & isZero;
            found |= isZero;
        }

        bad |= padLength - 9;
        return block.Length - 1 - padLength | (bad >> 31);
    }

    private static int CheckFixedLengthPadding(byte[] block, int length)
    {
        int bad = -(block[0] ^ 2);
        int separator = block.Length - 1 - length;
        // Requires the separator at index 9 or later, nonzero bytes from index 1 up to it, and a
        // zero byte at the separator; the result is 0 if all hold and -1 otherwise.
        bad |= separator - 9;
        for (int i = 1; i < separator; i++)
        {
            bad |= block[i] - 1;
        }

        bad |= -block[separator];
        return bad >> 31;
    }

    private byte[] DecodeFixedLength(byte[] input, int inOff, int inLen)
    {
        if (!forPrivateKey)
        {
            throw new PaddingException("sorry, this method is only for decryption");
        }

        int length = expectedLength;
        byte[] replacement = fallback;
        if (fallback == null)
        {
            replacement = RandomSource3.FillBytes(random, length);
        }

        int bad = 0;
        int blockSize = engine.Length();
        byte[] block = engine.ProcessBlock(input, inOff, inLen);
        byte[] data = block;
        // A decrypted block of the wrong length is swapped for blockBuffer and checked in its
        // place.
        if (block.Length != blockSize && (useStrictLength || block.Length < blockSize))
        {
            data = blockBuffer;
        }

        bad |= CheckFixedLengthPadding(data, length);
        byte[] result = new byte[length];
        int start = data.Length - length;
        for (int i = 0; i < length; i++)
        {
            // The mask picks each byte without branching: a bad value of 0 keeps the decrypted
            // tail, and -1 takes replacement[i]. For example, a failed check with a 16-byte
            // fallback returns that fallback.
            result[i] = (byte)((data[start + i] & ~bad) | (replacement[i] & bad));
        }

        ArrayCopier.acrp(block, (byte)0);
        ArrayCopier.acro(blockBuffer, 0, Math.Max(0, blockBuffer.Length - block.Length), (byte)0);
        return result;
    }

    private byte[] DecodeBlock(byte[] input, int inOff, int inLen)
    {
        // With a private key and an expected length, decryption never throws for bad padding and
        // returns the fallback or random bytes instead.
        if (forPrivateKey && expectedLength != -1)
        {
            return DecodeFixedLength(input, inOff, inLen);
        }

        int blockSize = engine.Length();
        byte[] block = engine.ProcessBlock(input, inOff, inLen);
        bool badSize = useStrictLength && block.Length != blockSize;
        byte[] data = block;
        if (block.Length < blockSize)
        {
            data = blockBuffer;
        }

        // The padding length is computed in full before either exception is thrown. The finally
        // block runs the ArrayCopier calls on block and blockBuffer whether the method returns or
        // throws.
        int length = (forPrivateKey ? CheckType2Padding(data) : CheckType1Padding(data));
        try
        {
            if (length < 0)
            {
                throw new PaddingException("block incorrect");
            }

            if (badSize)
            {
                throw new PaddingException("block incorrect size");
            }

            byte[] result = new byte[length];
            Array.Copy(data, data.Length - length, result, 0, length);
            return result;
        }
        finally
        {
            ArrayCopier.acrp(block, (byte)0);
            ArrayCopier.acro(blockBuffer, 0, Math.Max(0, blockBuffer.Length - block.Length), (byte)0);
        }
    }
}

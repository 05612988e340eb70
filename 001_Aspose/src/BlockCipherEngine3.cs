/*
 * Encrypts or decrypts single 16-byte blocks under a 16-byte key, treating each as four 32-bit
 * words. Init loads the key words and, for decryption, first passes them through the same linear
 * mixing each round applies. ProcessBlock then dispatches to EncryptBlock or DecryptBlock, which
 * run 17 key-mixing steps with 16 nonlinear steps between them. Encryption uses round constants 0
 * to 16, XORed before each mixing step; decryption uses them from 16 down to 0, XORed after each
 * mixing step.
 */
using System;

internal sealed class BlockCipherEngine3 : BlockCipher2
{
    /// <summary>
    /// False until Init succeeds; ProcessBlock throws while it is false.
    /// </summary>
    private bool initialised;

    private bool forEncryption;

    private readonly uint[] keyWords = new uint[4];

    /// <summary>
    /// One constant per key-mixing step, 17 in all, indexed 0 to 16 by the round counter.
    /// </summary>
    private static readonly byte[] RoundConstants = new byte[] { 128, 27, 54, 108, 216, 171, 77, 154, 47, 94, 188, 99, 198, 151, 53, 106, 212 };

    public BlockCipherEngine3()
    {
        initialised = false;
    }

    public string AlgorithmName()
    {
        return StringTable.xjd(-301800619);
    }

    public int Count()
    {
        return 16;
    }

    public void Init(bool encrypting, CipherParameters parameters)
    {
        if (!(parameters is ByteBuffer9))
        {
            throw new ArgumentException(StringTable.xjd(-301800633) + StringHelpers.GetTypeName(parameters), StringTable.xjd(-301801324));
        }
        byte[] key = ((ByteBuffer9)parameters).pjv();
        if (key.Length != 16)
        {
            throw new ArgumentException(StringTable.xjd(-301801343));
        }
        ByteConverter2.bujj(key, 0, keyWords, 0, 4);
        if (!encrypting)
        {
            // The decryption key is the key run through the t/u mixing step with no key XOR, the
            // same mixing DecryptBlock applies in each round.
            uint w0 = keyWords[0];
            uint w1 = keyWords[1];
            uint w2 = keyWords[2];
            uint w3 = keyWords[3];
            uint t = w0 ^ w2;
            t ^= BitOperations.RotateLeft(t, 8) ^ BitOperations.RotateLeft(t, 24);
            uint u = w1 ^ w3;
            u ^= BitOperations.RotateLeft(u, 8) ^ BitOperations.RotateLeft(u, 24);
            w0 ^= u;
            w1 ^= t;
            w2 ^= u;
            w3 ^= t;
            keyWords[0] = w0;
            keyWords[1] = w1;
            keyWords[2] = w2;
            keyWords[3] = w3;
        }
        forEncryption = encrypting;
        initialised = true;
    }

    public int ProcessBlock(byte[] input, int inOff, byte[] output, int outOff)
    {
        if (!initialised)
        {
            throw new InvalidOperationException(AlgorithmName() + StringTable.xjd(-301820386));
        }
        // Both buffers are checked for 16 bytes from their offsets before any word is read or
        // written.
        ArgumentChecks.bmux(input, inOff, 16, StringTable.xjd(-301825750));
        ArgumentChecks.bmuy(output, outOff, 16, StringTable.xjd(-301823028));
        if (!forEncryption)
        {
            return DecryptBlock(input, inOff, output, outOff);
        }
        return EncryptBlock(input, inOff, output, outOff);
    }

    private int EncryptBlock(byte[] input, int inOff, byte[] output, int outOff)
    {
        uint w0 = ByteConverter2.bujm(input, inOff);
        uint w1 = ByteConverter2.bujm(input, inOff + 4);
        uint w2 = ByteConverter2.bujm(input, inOff + 8);
        uint w3 = ByteConverter2.bujm(input, inOff + 12);
        uint k0 = keyWords[0];
        uint k1 = keyWords[1];
        uint k2 = keyWords[2];
        uint k3 = keyWords[3];
        int round = 0;
        while (true)
        {
            w0 ^= RoundConstants[round];
            // t and u each XOR a value with its rotations by 8 and 24 bits. t is taken from w0 and
            // w2 before the key XOR, and u from w1 and w3 after it.
            uint t = w0 ^ w2;
            t ^= BitOperations.RotateLeft(t, 8) ^ BitOperations.RotateLeft(t, 24);
            w0 ^= k0;
            w1 ^= k1;
            w2 ^= k2;
            w3 ^= k3;
            uint u = w1 ^ w3;
            u ^= BitOperations.RotateLeft(u, 8) ^ BitOperations.RotateLeft(u, 24);
            w0 ^= u;
            w1 ^= t;
            w2 ^= u;
            w3 ^= t;
            // The counter reaches 1 to 17 here, so breaking after round 16's mixing leaves 17
            // mixing steps and 16 nonlinear steps.
            if ((round = round + 1) > 16)
            {
                break;
            }
            // Rotates w1 to w3 left by 1, 5 and 2 bits. The rotations by 31, 27 and 30 below are
            // right rotations by those same amounts, which undo these.
            w1 = BitOperations.RotateLeft(w1, 1);
            w2 = BitOperations.RotateLeft(w2, 5);
            w3 = BitOperations.RotateLeft(w3, 2);
            // C# binds & tighter than ^, so w0 ^ w2 & ~w1 means w0 ^ (w2 & ~w1). temp keeps the
            // old w3, which ends up combined into the new w0, while the new w3 is built from the
            // old w0.
            uint temp = w3;
            w1 ^= w3 | w2;
            w3 = w0 ^ w2 & ~w1;
            w2 = temp ^ ~w1 ^ w2 ^ w3;
            w1 ^= w3 | w2;
            w0 = temp ^ w2 & w1;
            w1 = BitOperations.RotateLeft(w1, 31);
            w2 = BitOperations.RotateLeft(w2, 27);
            w3 = BitOperations.RotateLeft(w3, 30);
        }
        ByteConverter2.bujl(w0, output, outOff);
        ByteConverter2.bujl(w1, output, outOff + 4);
        ByteConverter2.bujl(w2, output, outOff + 8);
        ByteConverter2.bujl(w3, output, outOff + 12);
        return 16;
    }

    private int DecryptBlock(byte[] input, int inOff, byte[] output, int outOff)
    {
        uint w0 = ByteConverter2.bujm(input, inOff);
        uint w1 = ByteConverter2.bujm(input, inOff + 4);
        uint w2 = ByteConverter2.bujm(input, inOff + 8);
        uint w3 = ByteConverter2.bujm(input, inOff + 12);
        uint k0 = keyWords[0];
        uint k1 = keyWords[1];
        uint k2 = keyWords[2];
        uint k3 = keyWords[3];
        // Counts down from 16 to 0, with each constant XORed after the mixing; the break after
        // index 0 again gives 17 mixing steps.
        int round = 16;
        while (true)
        {
            uint t = w0 ^ w2;
            t ^= BitOperations.RotateLeft(t, 8) ^ BitOperations.RotateLeft(t, 24);
            w0 ^= k0;
            w1 ^= k1;
            w2 ^= k2;
            w3 ^= k3;
            uint u = w1 ^ w3;
            u ^= BitOperations.RotateLeft(u, 8) ^ BitOperations.RotateLeft(u, 24);
            w0 ^= u;
            w1 ^= t;
            w2 ^= u;
            w3 ^= t;
            w0 ^= RoundConstants[round];
            if ((round = round - 1) < 0)
            {
                break;
            }
            w1 = BitOperations.RotateLeft(w1, 1);
            w2 = BitOperations.RotateLeft(w2, 5);
            w3 = BitOperations.RotateLeft(w3, 2);
            uint temp = w3;
            w1 ^= w3 | w2;
            w3 = w0 ^ w2 & ~w1;
            w2 = temp ^ ~w1 ^ w2 ^ w3;
            w1 ^= w3 | w2;
            w0 = temp ^ w2 & w1;
            w1 = BitOperations.RotateLeft(w1, 31);
            w2 = BitOperations.RotateLeft(w2, 27);
            w3 = BitOperations.RotateLeft(w3, 30);
        }
        ByteConverter2.bujl(w0, output, outOff);
        ByteConverter2.bujl(w1, output, outOff + 4);
        ByteConverter2.bujl(w2, output, outOff + 8);
        ByteConverter2.bujl(w3, output, outOff + 12);
        return 16;
    }
}

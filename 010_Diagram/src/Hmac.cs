/*
 * Computes an HMAC tag with a Sha1Hasher2. Initialize derives the padded key and saves two hasher
 * states: one already fed the inner pad (key XOR 0x36) and one fed the outer pad (key XOR 0x5C).
 * HashCore feeds the message, and HashFinal hashes the inner digest under the outer state to write
 * the tag. Initialize must run first; HashFinal ends by restoring the inner state, so the next
 * message reuses the key without another Initialize.
 */
using System;

#pragma warning disable 1591

internal sealed class Hmac
{
    #region Constructors and Destructor

    public Hmac()
    {
        digestSize = hasher.GetHashSize();
        blockSize = hasher.GetBlockSize();
        inputPad = new byte[blockSize];
        // outputBuf keeps the outer-padded key in its first blockSize bytes and the inner digest
        // after it.
        outputBuf = new byte[blockSize + digestSize];
    }

    #endregion

    #region Public Methods

    public void Initialize(byte[] key)
    {
        hasher.Reset();
        int num = key.Length;
        // A key longer than one block is replaced by its digest; either way the rest of the block
        // is zero-filled.
        if (num > blockSize)
        {
            hasher.AddBytes(key, 0, num);
            hasher.ComputeHash(inputPad, 0);
            num = digestSize;
        }
        else
        {
            Array.Copy(key, 0, inputPad, 0, num);
        }
        Array.Clear(inputPad, num, blockSize - num);
        Array.Copy(inputPad, 0, outputBuf, 0, blockSize);
        XorPad(inputPad, blockSize, 54);
        XorPad(outputBuf, blockSize, 92);
        outerState = hasher.Clone();
        outerState.AddBytes(outputBuf, 0, blockSize);
        hasher.AddBytes(inputPad, 0, inputPad.Length);
        innerState = hasher.Clone();
    }

    public int GetDigestSize()
    {
        return digestSize;
    }

    public void HashCore(byte[] b, int off, int len)
    {
        hasher.AddBytes(b, off, len);
    }

    public int HashFinal(byte[] b, int off)
    {
        hasher.ComputeHash(outputBuf, blockSize);
        hasher.CopyFrom(outerState);
        hasher.AddBytes(outputBuf, blockSize, hasher.GetHashSize());
        int result = hasher.ComputeHash(b, off);
        Array.Clear(outputBuf, blockSize, digestSize);
        hasher.CopyFrom(innerState);
        return result;
    }

    #endregion

    #region Private Methods

    private static void XorPad(byte[] b, int len, byte xorVal)
    {
        for (int i = 0; i < len; ++i)
        {
            b[i] ^= xorVal;
        }
    }

    #endregion

    #region Private Fields

    private readonly int digestSize;
    private readonly int blockSize;
    private Sha1Hasher2 innerState;
    private Sha1Hasher2 outerState;
    private readonly byte[] inputPad;
    private readonly byte[] outputBuf;
    private readonly Sha1Hasher2 hasher = new Sha1Hasher2();

    #endregion
}

/*
 * Derives key bytes from a password and salt by running ComputeBlock once per hash-sized block
 * with a 4-byte big-endian block counter. The HMAC is keyed with the password once per GetBytes
 * call, before the loop. Blocks are written side by side into one array, and the tail is trimmed
 * to the requested count. The counter is created fresh on each call, so every call starts again
 * from block 1 and returns the same leading bytes.
 */
using System;
using System.Security.Cryptography;

internal sealed partial class ManagedPbkdf2 : DeriveBytes
{
    private byte[] password;

    private byte[] salt;

    private int iterations;

    private readonly HmacContext hmac = new HmacContext();

    private readonly byte[] block;

    public ManagedPbkdf2(byte[] password, byte[] salt, int iterations)
    {
        if (password == null)
        {
            throw new ArgumentNullException(StringLookup.GetString(1145204038));
        }

        if (salt == null)
        {
            throw new ArgumentNullException(StringLookup.GetString(1145204147));
        }

        if (iterations < 1)
        {
            throw new ArgumentException(StringLookup.GetString(1145204156));
        }

        // Cloning the arrays means later changes to the caller's password or salt do not affect
        // derivation.
        this.password = (byte[])password.Clone();
        this.salt = (byte[])salt.Clone();
        this.iterations = iterations;
        block = new byte[hmac.GetHashSize()];
    }

    public override byte[] GetBytes(int count)
    {
        int hashSize = hmac.GetHashSize();
        // This is a ceiling division: with a hash size of 20, a count of 50 gives 3 blocks, that
        // is 60 bytes, trimmed to 50. A count of 0 gives 0 blocks and an empty result.
        int blockCount = (count + hashSize - 1) / hashSize;
        byte[] counter = new byte[4];
        byte[] result = new byte[blockCount * hashSize];
        int offset = 0;
        hmac.SetKey(password);
        for (int blockIndex = 1; blockIndex <= blockCount; blockIndex++)
        {
            // Increments the counter before each block, carrying into the next higher byte on
            // wrap, so the first block uses 00 00 00 01 and 00 00 00 FF is followed by 00 00 01
            // 00.
            int index = 3;
            while (++counter[index] == 0)
            {
                index--;
            }

            ComputeBlock(salt, iterations, counter, result, offset);
            offset += hashSize;
        }

        if (count < result.Length)
        {
            byte[] trimmed = new byte[count];
            Buffer.BlockCopy(result, 0, trimmed, 0, count);
            result = trimmed;
        }

        return result;
    }

    public override void Reset()
    {
        throw new NotSupportedException();
    }
}

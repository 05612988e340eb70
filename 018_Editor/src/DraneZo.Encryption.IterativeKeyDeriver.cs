/*
 * Derives key bytes from a password and salt. The HMAC hasher is keyed with the password, and then
 * consecutive hash-sized blocks are filled, each by DeriveBlock from the salt, the iteration count
 * and a 4-byte block counter. GetBytes rounds the request up to whole blocks and then truncates,
 * and Reset is not supported.
 */
using System;
using System.Security.Cryptography;


/// <summary>
/// Represents a key derivation function from a password, using an
/// extension of the standard algorithm defined in PKCS#5.
/// </summary>
internal sealed partial class IterativeKeyDeriver : DeriveBytes
{
    private byte[] password;

    private byte[] salt;

    private int iterations;

    private readonly byte[] blockBuffer;

    private readonly HmacHasher hasher = new HmacHasher();

    public IterativeKeyDeriver(byte[] password, byte[] salt, int iterations)
    {
        if (password == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069082158));
        }
        if (salt == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069082129));
        }
        if (iterations < 1)
        {
            throw new ArgumentException(StringResolver.GetString(-1069082140));
        }
        // Copies are stored, so later changes to the caller's arrays do not alter the derived
        // bytes.
        this.password = (byte[])password.Clone();
        this.salt = (byte[])salt.Clone();
        this.iterations = iterations;
        this.blockBuffer = new byte[this.hasher.GetHashSize()];
    }

    public override byte[] GetBytes(int count)
    {
        int hashSize = this.hasher.GetHashSize();
        int offset, blockIndex, counterIndex;
        // Ceiling division: with a hash size of 20, a request for 30 bytes needs 2 blocks, so 40
        // bytes are produced and the last 10 are dropped.
        int blockCount = (count + hashSize - 1) / hashSize;
        byte[] counter = new byte[4];
        byte[] result = new byte[blockCount * hashSize];
        offset = 0;
        this.hasher.Initialize(this.password);
        for (blockIndex = 1; blockIndex <= blockCount; blockIndex++)
        {
            // The counter is a fresh big-endian number that starts at zero and is incremented with
            // carry before each block, so the first block uses 1 and the second uses 2.
            counterIndex = 3;
            while ((counter[counterIndex] += (byte)1) == 0)
            {
                counterIndex--;
            }
            this.DeriveBlock(this.salt, this.iterations, counter, result, offset);
            offset += hashSize;
        }
        if (count < result.Length)
        {
            byte[] truncated = new byte[count];
            Buffer.BlockCopy(result, 0, truncated, 0, count);
            result = truncated;
        }
        return result;
    }

    public override void Reset()
    {
        throw new NotSupportedException();
    }
}

/// <summary>
/// Derives key bytes from a password and salt with the PBKDF2 block construction, using
/// HmacComputer keyed with the password. GetBytes computes as many hash-sized blocks as it needs,
/// each from the salt and a big-endian block counter. ComputeBlock XORs together the chained HMAC
/// outputs of all iterations into each block.
/// </summary>
internal sealed class PasswordDeriveBytes : System.Security.Cryptography.DeriveBytes
{
    private byte[] password;

    private byte[] salt;

    private int iterations;

    private readonly byte[] block;

    private readonly HmacComputer hmac = new HmacComputer();

    public PasswordDeriveBytes(byte[] password, byte[] salt, int iterations)
    {
        if (password == null)
        {
            throw new System.ArgumentNullException(StringTable2.fmp(1901584056));
        }
        if (salt == null)
        {
            throw new System.ArgumentNullException(StringTable2.fmp(1901584037));
        }
        if (iterations < 1)
        {
            throw new System.ArgumentException(StringTable2.fmp(1901584046));
        }
        // Copies are kept so that later changes to the caller's arrays do not alter the derived
        // bytes.
        this.password = (byte[])password.Clone();
        this.salt = (byte[])salt.Clone();
        this.iterations = iterations;
        block = new byte[hmac.GetHashSize()];
    }

    private void ComputeBlock(byte[] blockSalt, int iterationCount, byte[] counter, byte[] output, int offset)
    {
        if (blockSalt != null)
        {
            hmac.Update(blockSalt, 0, blockSalt.Length);
        }
        hmac.Update(counter, 0, counter.Length);
        hmac.ComputeHash(block, 0);
        System.Buffer.BlockCopy(block, 0, output, offset, block.Length);
        for (int i = 1; i < iterationCount; i++)
        {
            hmac.Update(block, 0, block.Length);
            hmac.ComputeHash(block, 0);
            for (int j = 0; j < block.Length; j++)
            {
                output[offset + j] ^= block[j];
            }
        }
    }

    /// <summary>
    /// Reset is not supported, but the counter is local to this method, so each call starts again
    /// from block 1 and returns the same leading bytes.
    /// </summary>
    public override byte[] GetBytes(int cb)
    {
        int hashSize = hmac.GetHashSize();
        // Block count is rounded up: with a 20-byte hash, cb 30 gives 2 blocks, 40 bytes are
        // computed, and the result is trimmed to 30.
        int blockCount = (cb + hashSize - 1) / hashSize;
        byte[] counter = new byte[4];
        byte[] result = new byte[blockCount * hashSize];
        int offset = 0;
        int blockIndex;
        byte[] trimmed;
        hmac.SetKey(password);
        for (blockIndex = 1; blockIndex <= blockCount; blockIndex++)
        {
            // Increments the 4-byte counter as a big-endian number, carrying leftward, so block 1
            // uses 00 00 00 01.
            for (int position = 3; ++counter[position] == 0; position--)
            {
            }
            ComputeBlock(salt, iterations, counter, result, offset);
            offset += hashSize;
        }
        if (cb < result.Length)
        {
            trimmed = new byte[cb];
            System.Buffer.BlockCopy(result, 0, trimmed, 0, cb);
            result = trimmed;
        }
        return result;
    }

    public override void Reset()
    {
        throw new System.NotSupportedException();
    }
}

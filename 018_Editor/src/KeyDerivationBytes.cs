using System;
using System.Security.Cryptography;

internal sealed class KeyDerivationBytes : DeriveBytes
{
    private byte[] saltBytes;
    private byte[] passwordBytes;
    private int iterationCount;
    private readonly byte[] block;

    private readonly HmacState hmac = new HmacState();

    public KeyDerivationBytes(byte[] salt, byte[] strpassword, int iterations)
    {

        if (salt == null)
        {
            throw new ArgumentNullException(nameof(salt));
        }
        if (strpassword == null)
        {
            throw new ArgumentNullException(nameof(strpassword));
        }
        if (iterations < 1)
        {
            throw new ArgumentException(FontConstant.epo);
        }

        saltBytes = (byte[])salt.Clone();
        passwordBytes = (byte[])strpassword.Clone();
        iterationCount = iterations;
        block = new byte[hmac.GetHashSize()];
    }

    public override byte[] GetBytes(int num)
    {
        var hashLength = hmac.GetHashSize();

        // Check how many blocks and partial blocks are required.
        var numBlocks = (num + hashLength - 1) / hashLength;

        var buffer = new byte[4];
        var baseValue = new byte[numBlocks * hashLength];
        var offset = 0;

        hmac.SetKey(passwordBytes);

        // All the T_i values are concatenated together to form the output keying material.
        for (var index = 1; index <= numBlocks; index++)
        {
            var hashSource = 3;

            // Block index is computed with 4 byte big-endian value. Start with the least significant byte
            while (++buffer[hashSource] == 0)
            {
                hashSource--;
            }

            ComputeBlock(saltBytes, iterationCount, buffer, baseValue, offset);
            offset += hashLength;
        }

        // Copy only the requested bytes if we had to calculate more
        if (num < baseValue.Length)
        {
            var baseLessIV = new byte[num];
            Buffer.BlockCopy(baseValue, 0, baseLessIV, 0, num);
            baseValue = baseLessIV;
        }

        return baseValue;
    }

    public override void Reset()
    {
        throw new NotSupportedException();
    }
}

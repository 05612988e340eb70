/*
 * Seeds a SizedDigest(256) with a key range and a suffix byte. It then passes caller data through
 * its WriteBlock: as given, or in FinishBlock as whole 8-byte units plus one 8-byte tail.
 */
using System;
using System.Security.Cryptography;
using Aspose;

internal sealed class BlockEncryptor
{
    private readonly SizedDigest digest = new SizedDigest(256);

    public BlockEncryptor(byte[] key, byte suffix)
        : this(key, 0, key.Length, suffix)
    {
    }

    public BlockEncryptor(byte[] key, int offset, int count, byte suffix)
    {
        this.Initialize(key, offset, count, suffix);
    }

    public void Initialize(byte[] key, int offset, int count, byte suffix)
    {
        ArrayCopier.acsd(key, offset, count);

        this.digest.Flush();
        this.digest.WriteBytes(key, offset, count);
        this.digest.WriteByte(suffix);
    }

    public void Update(byte[] data)
    {
        this.UpdateRange(data, 0, data.Length);
    }

    public void UpdateRange(byte[] data, int offset, int count)
    {
        this.digest.WriteBlock(data, offset, count);
    }

    public void FinishBlock(byte[] buffer, int length)
    {
        // For length 13, remainder is 5 and whole is 8. The last 5 bytes come from a separate
        // 8-byte array that is passed through WriteBlock and then copied into buffer at offset 8.
        int remainder = length & 7;
        int whole = length - remainder;

        this.digest.WriteBlock(buffer, 0, whole);
        if (remainder != 0)
        {
            byte[] tail = new byte[8];
            this.digest.WriteBlock(tail, 0, 8);
            Array.Copy(tail, 0, buffer, whole, remainder);
        }
    }
}

/*
 * Signs and checks messages with a digest and a block cipher under a prime-based key. Written
 * bytes go to the digest, Buffer builds a padded block from the digest output, runs it through the
 * cipher and returns fixed-length bytes, and TryWrite runs a signature back through the cipher and
 * compares it with a freshly built block. Configure must run first, since it sets key, sizes block
 * and resets the digest.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class Iso9796Signer2 : IBinaryChannel
{
    private IByteStream digest;

    private CipherBase5 cipher;

    private PrimeGroupParameters key;

    private int trailer;

    private int keyBits;

    private byte[] block;

    public Iso9796Signer2(CipherBase5 engine, IByteStream baseDigest)
        : this(engine, baseDigest, false)
    {
    }

    public Iso9796Signer2(CipherBase5 engine, IByteStream baseDigest, bool implicitTrailer)
    {
        cipher = engine;
        digest = baseDigest;
        // An implicit trailer is the single byte 188; otherwise the trailer is a two-byte value
        // from NamedColorIndexes, and digests that it reports as unknown are rejected.
        if (implicitTrailer)
        {
            trailer = 188;
            return;
        }

        if (NamedColorIndexes.IsUnknown(baseDigest))
        {
            throw new ArgumentException(StringTable.xjd(-301854886), StringTable.xjd(-301858472));
        }

        trailer = NamedColorIndexes.GetIndex(baseDigest);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public string Label()
    {
        return digest.ReadText() + StringTable.xjd(-301793090) + cipher.AlgorithmName() + StringTable.xjd(-301858475);
    }

    public void Configure(bool forSigning, CipherParameters param)
    {
        key = (PrimeGroupParameters)KeyConverter2.akhe(param);
        cipher.Initialize(forSigning, param);
        keyBits = key.GetPrime().cjlc();
        // The block length is the key bit count rounded up to whole bytes: 1024 bits give 128 and
        // 1025 give 129.
        block = new byte[(keyBits + 7) / 8];
        Flush();
    }

    public void WriteByte(byte input)
    {
        digest.WriteByte(input);
    }

    public void WriteBytes(byte[] input, int inOff, int length)
    {
        digest.WriteBytes(input, inOff, length);
    }

    public int Position()
    {
        return BigIntegerGenerator.GetBitCount(key.GetPrime());
    }

    public byte[] Buffer()
    {
        BuildBlock();
        BigInteger m = new BigInteger(1, cipher.ProcessBlock(block, 0, block.Length));
        ArrayCopier.acrp(block, 0);
        m = m.cjlb(key.GetPrime().cjlp(m));
        return BigIntegerGenerator.ToFixedLengthBytes(BigIntegerGenerator.GetBitCount(key.GetPrime()), m);
    }

    public bool TryWrite(byte[] signature)
    {
        try
        {
            block = cipher.ProcessBlock(signature, 0, signature.Length);
        }
        catch (Exception)
        {
            return false;
        }

        BigInteger value = new BigInteger(1, block);
        // The low four bits must be 12. If they are not, the value is replaced by
        // key.GetPrime().cjlp(value) and checked once more, and any other pattern fails.
        int num = value.cjli() & 0xF;
        BigInteger p;
        if (num == 12)
        {
            p = value;
        }
        else
        {
            value = key.GetPrime().cjlp(value);
            num = value.cjli() & 0xF;
            if (num != 12)
            {
                return false;
            }

            p = value;
        }

        BuildBlock();
        byte[] expected = BigIntegerGenerator.ToFixedLengthBytes(block.Length, p);
        bool result = ArrayCopier.acrq(block, expected);
        ArrayCopier.acrp(block, 0);
        ArrayCopier.acro<byte>(expected, 0);
        return result;
    }

    public void Flush()
    {
        digest.Flush();
    }

    private void BuildBlock()
    {
        // For a 128-byte block, a 32-byte digest and a two-byte trailer, byte 0 is 0x6B, bytes 1
        // to 92 are 187, byte 93 is 186, the digest fills 94 to 125 and the trailer fills 126 and
        // 127. The one-byte trailer moves the digest and the 186 separator one byte to the right.
        int num = digest.Position();
        int num2;

        if (trailer == 188)
        {
            num2 = block.Length - num - 1;
            digest.ReadBytes(block, num2);
            block[block.Length - 1] = 188;
        }
        else
        {
            num2 = block.Length - num - 2;
            digest.ReadBytes(block, num2);
            block[block.Length - 2] = (byte)(trailer >> 8);
            block[block.Length - 1] = (byte)trailer;
        }

        block[0] = 0x6B;
        for (int num3 = num2 - 2; num3 != 0; num3--)
        {
            block[num3] = 187;
        }

        block[num2 - 1] = 186;
    }
}

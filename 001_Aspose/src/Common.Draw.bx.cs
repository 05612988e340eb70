/*
 * Derives candidate integers deterministically from a private key and message bytes by driving a
 * keyed StreamCodec over two working buffers, keyBytes and valueBytes. Verify must run before
 * Candidate, because it stores the order that Candidate and BitsToInteger read and it seeds both
 * buffers. Candidate draws blocks from the codec until a value passes its checks, re-mixing the
 * buffers after each rejection. The buffers persist between calls, so a second Candidate continues
 * the same sequence. IsProbablePrime always returns true and Generate always throws.
 */
using System;


internal sealed class ArrayBuffer : IPrimeGenerator
{
    /// <summary>
    /// Both buffers take the length reported by ncz().
    /// </summary>
    public ArrayBuffer(IByteStream stream)
    {
        this.mac = new StreamCodec(stream);
        int size = this.mac.ncz();
        this.valueBytes = new byte[size];
        this.keyBytes = new byte[size];
    }

    public bool IsProbablePrime()
    {
        return true;
    }

    public void Generate(Org.BouncyCastle.Math.BigInteger order, RandomSource3 random)
    {
        throw new System.InvalidOperationException(StringTable.xjd(-301854997));
    }

    /// <summary>
    /// The message becomes an integer, reduced with cjlp when it is not below order, and it and
    /// privateKey are padded to a fixed length derived from order. keyBytes is filled with 0 and
    /// valueBytes with 1. Two rounds then run, marked by a 0 byte and then a 1 byte, each feeding
    /// valueBytes, the marker, the key bytes and the message bytes. Changing any of these inputs or
    /// their order changes every later candidate.
    /// </summary>
    public void Verify(Org.BouncyCastle.Math.BigInteger order, Org.BouncyCastle.Math.BigInteger privateKey, byte[] message)
    {
        this.order = order;
        Org.BouncyCastle.Math.BigInteger d = this.BitsToInteger(message);
        if (d.CompareTo(order) >= 0)
        {
            d = d.cjlp(order);
        }
        int size = BigIntegerGenerator.GetBitCount(order);
        byte[] x = BigIntegerGenerator.ToFixedLengthBytes(size, privateKey);
        byte[] x2 = BigIntegerGenerator.ToFixedLengthBytes(size, d);
        ArrayCopier.acrp(this.keyBytes, (byte)0);
        ArrayCopier.acrp(this.valueBytes, (byte)1);
        this.mac.ncy(new ByteBuffer9(this.keyBytes));
        this.mac.lrl(this.valueBytes, 0, this.valueBytes.Length);
        this.mac.lrl((byte)0);
        this.mac.lrl(x, 0, x.Length);
        this.mac.lrl(x2, 0, x2.Length);
        this.MixInRoundZero(this.mac);
        this.mac.lrl(this.keyBytes, 0);
        this.mac.ncy(new ByteBuffer9(this.keyBytes));
        this.mac.lrl(this.valueBytes, 0, this.valueBytes.Length);
        this.mac.lrl(this.valueBytes, 0);
        this.mac.lrl(this.valueBytes, 0, this.valueBytes.Length);
        this.mac.lrl((byte)1);
        this.mac.lrl(x, 0, x.Length);
        this.mac.lrl(x2, 0, x2.Length);
        this.MixInRoundOne(this.mac);
        this.mac.lrl(this.keyBytes, 0);
        this.mac.ncy(new ByteBuffer9(this.keyBytes));
        this.mac.lrl(this.valueBytes, 0, this.valueBytes.Length);
        this.mac.lrl(this.valueBytes, 0);
    }

    /// <summary>
    /// Fills the output from successive valueBytes blocks, so a 32-byte output with 20-byte blocks
    /// copies 20 bytes and then 12. A value is returned only when cjlm() is positive and it is
    /// below order.
    /// </summary>
    public Org.BouncyCastle.Math.BigInteger Candidate()
    {
        byte[] array = new byte[BigIntegerGenerator.GetBitCount(this.order)];
        for (; ; )
        {
            int offset = 0;
            while (offset < array.Length)
            {
                this.mac.lrl(this.valueBytes, 0, this.valueBytes.Length);
                this.mac.lrl(this.valueBytes, 0);
                int count = Math.Min(array.Length - offset, this.valueBytes.Length);
                Array.Copy(this.valueBytes, 0, array, offset, count);
                offset += count;
            }
            Org.BouncyCastle.Math.BigInteger bigInteger = this.BitsToInteger(array);
            if (bigInteger.cjlm() > 0 && bigInteger.CompareTo(this.order) < 0)
            {
                return bigInteger;
            }
            this.mac.lrl(this.valueBytes, 0, this.valueBytes.Length);
            this.mac.lrl((byte)0);
            this.mac.lrl(this.keyBytes, 0);
            this.mac.ncy(new ByteBuffer9(this.keyBytes));
            this.mac.lrl(this.valueBytes, 0, this.valueBytes.Length);
            this.mac.lrl(this.valueBytes, 0);
        }
    }

    protected void MixInRoundZero(StreamCodec codec)
    {
    }

    protected void MixInRoundOne(StreamCodec codec)
    {
    }

    /// <summary>
    /// Bits beyond order's bit length are removed with cjlj: 32 bytes give 256 bits, so a 255-bit
    /// order means cjlj(1).
    /// </summary>
    private Org.BouncyCastle.Math.BigInteger BitsToInteger(byte[] data)
    {
        int bitLength = data.Length * 8;
        int orderBitLength = this.order.cjlc();
        Org.BouncyCastle.Math.BigInteger bigInteger = BigIntegerGenerator.FromUnsigned(data);
        if (bitLength > orderBitLength)
        {
            bigInteger = bigInteger.cjlj(bitLength - orderBitLength);
        }
        return bigInteger;
    }

    private readonly StreamCodec mac;

    private readonly byte[] keyBytes;

    private readonly byte[] valueBytes;

    private Org.BouncyCastle.Math.BigInteger order;
}

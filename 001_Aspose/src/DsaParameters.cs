/*
 * Holds immutable parameters: a prime, a subgroup order, an optional generator and seed, a
 * validation key and two bit lengths. The five shorter constructors fill in defaults and chain to
 * the last one, which checks every argument before storing anything, so any built instance has
 * passed those checks. Equals and GetHashCode look only at the prime, subgroup order and
 * generator.
 */
using Org.BouncyCastle.Math;
using System;

#nullable enable
internal sealed class DsaParameters : CipherParameters
{
    private readonly BigInteger prime;
    private readonly BigInteger subgroupOrder;
    private readonly BigInteger? generator;
    private readonly BigInteger? seed;
    private readonly int bitLength;
    private readonly int privateValueLength;
    private readonly ByteArrayKey? validation;
    public DsaParameters(BigInteger prime, BigInteger subgroupOrder) : this(prime, subgroupOrder, null)
    {
    }

    public DsaParameters(BigInteger prime, BigInteger subgroupOrder, BigInteger? generator) : this(prime, subgroupOrder, generator, 0)
    {
    }

    /// <summary>
    /// bitLength comes from GetDefaultBitLength: a privateValueLength of 0 gives 160, 100 gives 100
    /// and 512 gives 160. This keeps the later privateValueLength &gt;= bitLength check satisfied.
    /// </summary>
    public DsaParameters(BigInteger prime, BigInteger subgroupOrder, BigInteger? generator, int privateValueLength) : this(prime, subgroupOrder, generator, GetDefaultBitLength(privateValueLength), privateValueLength)
    {
    }

    public DsaParameters(BigInteger prime, BigInteger subgroupOrder, BigInteger? generator, int bitLength, int privateValueLength) : this(prime, subgroupOrder, generator, bitLength, privateValueLength, null, null)
    {
    }

    /// <summary>
    /// Building with a seed and validation fixes bitLength at 160 and privateValueLength at 0.
    /// </summary>
    public DsaParameters(BigInteger prime, BigInteger subgroupOrder, BigInteger? generator, BigInteger seed, ByteArrayKey? validation) : this(prime, subgroupOrder, generator, 160, 0, seed, validation)
    {
    }

    public DsaParameters(BigInteger prime, BigInteger subgroupOrder, BigInteger? generator, int bitLength, int privateValueLength, BigInteger? seed, ByteArrayKey? validation)
    {
        if (prime == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301848497));
        }

        if (subgroupOrder == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301848508));
        }

        // Checks run in order and the first failure throws, each with a StringTable message and
        // parameter name. prime.cjlh(0) must hold, and subgroupOrder must lie between
        // BigInteger.cjkd and prime.cjlp(BigInteger.cjkd) inclusive. A generator's cjlc must be
        // below the prime's.
        if (!prime.cjlh(0))
        {
            throw new ArgumentException(StringTable.xjd(-301848143), StringTable.xjd(-301848176));
        }

        if ((subgroupOrder.CompareTo(BigInteger.cjkd) < 0) || (subgroupOrder.CompareTo(prime.cjlp(BigInteger.cjkd)) > 0))
        {
            throw new ArgumentException(StringTable.xjd(-301848179), StringTable.xjd(-301848104));
        }

        if ((generator != null) && (generator.cjlc() >= prime.cjlc()))
        {
            throw new ArgumentException(StringTable.xjd(-301848107), StringTable.xjd(-301848275));
        }

        // bitLength must be below prime.cjlc(). A privateValueLength of 0 skips the next two
        // checks; otherwise it must be below prime.cjlc() and no less than bitLength.
        if (bitLength >= prime.cjlc())
        {
            throw new ArgumentException(StringTable.xjd(-301848294), StringTable.xjd(-301848205));
        }

        if (privateValueLength != 0)
        {
            if (privateValueLength >= prime.cjlc())
            {
                throw new ArgumentException(StringTable.xjd(-301848216), StringTable.xjd(-301846872));
            }

            if (privateValueLength < bitLength)
            {
                throw new ArgumentException(StringTable.xjd(-301846875), StringTable.xjd(-301846809));
            }
        }

        if ((seed != null) && (seed.CompareTo(BigInteger.cjkd) < 0))
        {
            throw new ArgumentException(StringTable.xjd(-301846820), StringTable.xjd(-301846991));
        }

        this.prime = prime;
        this.subgroupOrder = subgroupOrder;
        this.generator = generator;
        this.bitLength = bitLength;
        this.privateValueLength = privateValueLength;
        this.seed = seed;
        this.validation = validation;
    }

    private static int GetDefaultBitLength(int privateValueLength)
    {
        if (privateValueLength != 0)
        {
            return Math.Min(privateValueLength, 160);
        }

        return 160;
    }

    public BigInteger GetPrime()
    {
        return prime;
    }

    public BigInteger GetSubgroupOrder()
    {
        return subgroupOrder;
    }

    public BigInteger? GetGenerator()
    {
        return generator;
    }

    public BigInteger? GetSeed()
    {
        return seed;
    }

    public int GetBitLength()
    {
        return bitLength;
    }

    public int GetPrivateValueLength()
    {
        return privateValueLength;
    }

    public ByteArrayKey? GetValidation()
    {
        return validation;
    }

    public override bool Equals(object? obj)
    {
        if (obj == this)
        {
            return true;
        }

        var other = obj as DsaParameters;
        if (other == null)
        {
            return false;
        }

        return IsEquivalent(other);
    }

    /// <summary>
    /// Seed, validation and both lengths are ignored, so instances differing only in those compare
    /// equal. object.Equals treats two missing generators as equal.
    /// </summary>
    protected bool IsEquivalent(DsaParameters other)
    {
        return prime.Equals(other.prime) && subgroupOrder.Equals(other.subgroupOrder) && object.Equals(generator, other.generator);
    }

    public override int GetHashCode()
    {
        // XORs the same three values Equals compares, so equal instances hash alike; a missing
        // generator adds nothing.
        var hash = prime.GetHashCode() ^ subgroupOrder.GetHashCode();
        if (generator != null)
        {
            hash ^= generator.GetHashCode();
        }

        return hash;
    }
}

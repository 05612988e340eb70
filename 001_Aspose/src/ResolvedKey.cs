/*
 * Holds three required big-integer parameters, stored as prime, subPrime and generator, plus an
 * optional validation pair, as an immutable parameter object. Equality and hashing look only at
 * the three integers.
 */
using System;
using Org.BouncyCastle.Math;

sealed class ResolvedKey
    : CipherParameters
{
    private readonly BigInteger prime;
    private readonly BigInteger subPrime;
    private readonly BigInteger generator;
    private readonly SeedPair validation;

    public ResolvedKey(
        BigInteger Q,
        BigInteger A,
        BigInteger B)
        : this(Q, A, B, null)
    {
    }

    /// <summary>
    /// The validation pair may be null, as the three-argument constructor passes it; the other
    /// three arguments throw when null.
    /// </summary>
    public ResolvedKey(
        BigInteger Q,
        BigInteger A,
        BigInteger B,
        SeedPair H)
    {
        if (Q == null)
            throw new ArgumentNullException(StringTable.xjd(-301850152));
        if (A == null)
            throw new ArgumentNullException(StringTable.xjd(-301850155));
        if (B == null)
            throw new ArgumentNullException(StringTable.xjd(-301850174));

        this.prime = Q;
        this.subPrime = A;
        this.generator = B;
        this.validation = H;
    }

    public BigInteger GetPrime()
    {
        return prime;
    }

    public BigInteger GetSubPrime()
    {
        return subPrime;
    }

    public BigInteger GetGenerator()
    {
        return generator;
    }

    public SeedPair GetValidation()
    {
        return validation;
    }

    public override bool Equals(
        object obj)
    {
        if (obj == this)
            return true;

        ResolvedKey other = obj as ResolvedKey;

        if (other == null)
            return false;

        return IsEqualTo(other);
    }

    /// <summary>
    /// Two instances with the same three integers are equal even when their validation pairs
    /// differ.
    /// </summary>
    protected bool IsEqualTo(ResolvedKey other)
    {
        return prime.Equals(other.prime) && subPrime.Equals(other.subPrime) && generator.Equals(other.generator);
    }

    public override int GetHashCode()
    {
        // XOR combines the three hashes, matching the fields IsEqualTo compares, so equal
        // instances hash alike.
        return prime.GetHashCode() ^ subPrime.GetHashCode() ^ generator.GetHashCode();
    }
}

/*
 * Holds a public value checked against its parameters, which KeyedSource keeps. Both constructors
 * run ValidateValue before storing y, so an instance never holds a value that failed the checks.
 * The checks cover the prime's size, the value's range and then a membership test, where
 * JacobiSymbol serves the isSafePrime case. Equality and hashing combine the value with the base
 * class's comparison.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class DhPublicKey2 : KeyedSource
{
    private readonly BigInteger publicValue;

    public DhPublicKey2(BigInteger y, DsaParameters parameters)
        : base(false, parameters)
    {
        publicValue = ValidateValue(y, parameters);
    }

    public DhPublicKey2(BigInteger y, DsaParameters parameters, ObjectIdentifier algorithm)
        : base(false, parameters, algorithm)
    {
        publicValue = ValidateValue(y, parameters);
    }

    private static BigInteger ValidateValue(BigInteger y, DsaParameters dhParams)
    {
        if (y == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301846994));
        }
        BigInteger prime = dhParams.GetPrime();
        // maxBits comes from CipherModes.blcm with 16384 as its second argument. A prime longer
        // than that by cjlc is rejected before any arithmetic on y.
        int maxBits = CipherModes.blcm(CipherModes.blbq, 16384);
        if (prime.cjlc() > maxBits)
        {
            throw new ArgumentException(StringTable.xjd(-301847013), StringTable.xjd(-301847035));
        }
        // y must lie between BigInteger.cjkd and prime.cjlp(cjkd), and both ends are allowed.
        if (y.CompareTo(BigInteger.cjkd) < 0 || y.CompareTo(prime.cjlp(BigInteger.cjkd)) > 0)
        {
            throw new ArgumentException(StringTable.xjd(-301846926), StringTable.xjd(-301846946));
        }
        BigInteger generator = dhParams.GetGenerator();
        if (generator != null)
        {
            // All three tests on prime and generator must hold. When they do, the Jacobi symbol
            // must be 1; otherwise y.cjla(generator, prime) must equal cjkc. Without a generator,
            // only the size and range checks apply.
            bool isSafePrime = prime.cjlh(0) && prime.cjlc() - 1 == generator.cjlc() && prime.cjlj(1).Equals(generator);
            if (isSafePrime)
            {
                if (1 != JacobiSymbol(y, prime))
                {
                    throw new ArgumentException(StringTable.xjd(-301846965), StringTable.xjd(-301846632));
                }
            }
            else if (!BigInteger.cjkc.Equals(y.cjla(generator, prime)))
            {
                throw new ArgumentException(StringTable.xjd(-301846965), StringTable.xjd(-301846632));
            }
        }
        return y;
    }

    public BigInteger GetPublicValue()
    {
        return publicValue;
    }

    public override bool Equals(object obj)
    {
        if (obj == (object)this)
        {
            return true;
        }
        DhPublicKey2 other = obj as DhPublicKey2;
        return other != null && EqualsKey(other);
    }

    protected bool EqualsKey(DhPublicKey2 other)
    {
        return publicValue.Equals(other.publicValue) && MatchesSource((KeyedSource)other);
    }

    public override int GetHashCode()
    {
        return publicValue.GetHashCode() ^ base.GetHashCode();
    }

    /// <summary>
    /// This is a binary Jacobi loop on word arrays sized from a's bit length. It strips twos from
    /// p, swaps p and q when p is smaller, and subtracts q from p. Only bit 1 of sign matters.
    /// </summary>
    private static int JacobiSymbol(BigInteger value, BigInteger a)
    {
        int bv = a.cjlc();
        int v = BinaryArrayEncoder.avro(bv);
        uint[] p = BinaryArrayEncoder.avrm(bv, value);
        uint[] q = BinaryArrayEncoder.avrm(bv, a);
        int sign = 0;
        while (true)
        {
            if (p[0] == 0)
            {
                BinaryArrayEncoder.avro(v, p, 0u);
                continue;
            }
            int shift = BitOperations.TrailingZeroCount(p[0]);
            if (shift > 0)
            {
                BinaryArrayEncoder.avro(v, p, shift, 0u);
                int low = (int)q[0];
                // An odd number of removed twos flips the sign when q is 3 or 5 modulo 8. Bit 1 of
                // low ^ (low >> 1) marks that case, and shift << 1 moves shift's low bit into that
                // position.
                sign ^= (low ^ (low >> 1)) & (shift << 1);
            }
            int cmp = BinaryArrayEncoder.avrq(v, p, q);
            if (cmp == 0)
            {
                break;
            }
            if (cmp < 0)
            {
                // Swapping two odd values flips the sign when both are 3 modulo 4, which is
                // exactly when bit 1 of p[0] & q[0] is set.
                sign ^= (int)(p[0] & q[0]);
                uint[] temp = p;
                p = q;
                q = temp;
            }
            while (p[v - 1] == 0)
            {
                v--;
            }
            BinaryArrayEncoder.avrs(v, p, q, p);
        }
        // The loop ends when p equals q. If avrs reports false for q the result is 0; otherwise
        // bit 1 of sign selects between 1 and -1.
        if (!BinaryArrayEncoder.avrs(v, q))
        {
            return 0;
        }
        return 1 - (sign & 2);
    }
}

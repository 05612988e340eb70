/*
 * Represents a public value y checked against DsaParameters2 parameters: the constructor hands the
 * parameters to FormatKeyBase, rejects a null y, and keeps y only if Validate accepts it.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class DhPublicKey : FormatKeyBase
{
    private readonly BigInteger value;

    public DhPublicKey(BigInteger y, DsaParameters2 parameters)
        : base(false, parameters)
    {
        if (y == null)
        {
            throw new ArgumentNullException("Y");
        }
        this.value = Validate(y, parameters);
    }

    /// <summary>
    /// With null parameters y is stored unchecked. Otherwise p from busa() must not exceed, by
    /// cjlc(), the limit from CipherModes.blcm(blbr, 16384); y must lie between BigInteger.cjkd and
    /// p.cjlp(cjkd) inclusive, and y.cjla(busb(), p) must equal cjkc. Any failure throws
    /// ArgumentException.
    /// </summary>
    private static BigInteger Validate(BigInteger y, DsaParameters2 parameters)
    {
        if (parameters != null)
        {
            BigInteger p;
            p = parameters.busa();
            int maxBits;
            maxBits = CipherModes.blcm(CipherModes.blbr, 16384);
            if (p.cjlc() > maxBits)
            {
                throw new ArgumentException("p value too large in DH key");
            }
            if (y.CompareTo(BigInteger.cjkd) < 0 || y.CompareTo(p.cjlp(BigInteger.cjkd)) > 0 || !y.cjla(parameters.busb(), p).Equals(BigInteger.cjkc))
            {
                throw new ArgumentException("Invalid DH public key");
            }
        }
        return y;
    }

    public BigInteger GetValue()
    {
        return this.value;
    }

    public override bool Equals(object obj)
    {
        if (obj == this)
        {
            return true;
        }
        DhPublicKey other;
        other = obj as DhPublicKey;
        if (other == null)
        {
            return false;
        }
        return this.IsEqualTo(other);
    }

    protected bool IsEqualTo(DhPublicKey other)
    {
        return this.value.Equals(other.value) && base.FormatKeyEquals(other);
    }

    /// <summary>
    /// The XOR uses the same two parts as Equals, y and the base state, so equal keys hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return this.value.GetHashCode() ^ base.GetHashCode();
    }
}

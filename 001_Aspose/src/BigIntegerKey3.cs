/*
 * Wraps a non-null big integer with DSA parameters as a key whose equality and hash code combine
 * the integer with the base key state.
 */
using System;

internal sealed class BigIntegerKey3 : FormatKeyBase
{
    private readonly Org.BouncyCastle.Math.BigInteger value;

    public BigIntegerKey3(Org.BouncyCastle.Math.BigInteger value, DsaParameters2 parameters) : base(true, parameters)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301846711));
        }
        this.value = value;
    }

    public Org.BouncyCastle.Math.BigInteger GetValue() => value;

    public override bool Equals(object obj)
    {
        if (obj == (object)this)
        {
            return true;
        }
        if (!(obj is BigIntegerKey3 other))
        {
            return false;
        }
        return IsSameAs(other);
    }

    /// <summary>
    /// Two keys match only when their integers are equal and FormatKeyEquals also holds for the
    /// base part.
    /// </summary>
    protected bool IsSameAs(BigIntegerKey3 other) => value.Equals(other.value) && FormatKeyEquals(other);

    public override int GetHashCode() => value.GetHashCode() ^ base.GetHashCode();
}

/*
 * Wraps a BouncyCastle BigInteger as an IFieldElement: Value returns it unchanged, Bits always
 * reports 1, and equality and hashing follow the wrapped number, so two wrappers of equal values
 * compare equal.
 */
using System;

using Org.BouncyCastle.Math;

internal sealed class BigIntegerKey2 : IFieldElement
{
    protected readonly BigInteger value;

    internal BigIntegerKey2(BigInteger value)
    {
        this.value = value;
    }

    public BigInteger Value
    {
        get { return this.value; }
    }

    public int Bits
    {
        get { return 1; }
    }

    public override bool Equals(object obj)
    {
        if (this == obj) return true;
        var other = obj as BigIntegerKey2;
        if (other == null) return false;
        return value.Equals(other.value);
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }
}

/*
 * Represents an element of the prime field whose modulus is the static Modulus, stored as six
 * 32-bit words. Each arithmetic method gets a result array from kbc.bwuc(), fills it through the
 * icm helpers and wraps it in a new element, leaving the receiver's field unchanged. Each binary
 * method casts its argument, so operands must be P192FieldElement2 instances.
 */
using Org.BouncyCastle.Math;
using System;

internal sealed class P192FieldElement2 : FormatPartBase
{
    public P192FieldElement2(BigInteger x)
    {
        // Accepts only a non-null value whose cjlm() is not negative and that compares below
        // Modulus. Anything else throws ArgumentException.
        if (x == null || x.cjlm() < 0 || x.CompareTo(P192FieldElement2.Modulus) >= 0)
        {
            throw new ArgumentException("value invalid for SecP192K1FieldElement", "x");
        }
        this.value = icm.blty(x);
    }

    public P192FieldElement2()
    {
        this.value = kbc.bwuc();
    }

    /// <summary>
    /// Stores the given array by reference, so any later write to that array changes this element.
    /// </summary>
    protected internal P192FieldElement2(uint[] x)
    {
        this.value = x;
    }

    public override FieldElement2 Add(FieldElement2 b)
    {
        uint[] z = kbc.bwuc();
        icm.blty(this.value, ((P192FieldElement2)b).value, z);
        return new P192FieldElement2(z);
    }

    public override FieldElement2 Negate()
    {
        uint[] z = kbc.bwuc();
        icm.blty(this.value, z);
        return new P192FieldElement2(z);
    }

    public override FieldElement2 Subtract(FieldElement2 b)
    {
        uint[] z = kbc.bwuc();
        icm.bluc(this.value, ((P192FieldElement2)b).value, z);
        return new P192FieldElement2(z);
    }

    public override FieldElement2 Multiply(FieldElement2 x)
    {
        uint[] z = kbc.bwuc();
        icm.blua(this.value, ((P192FieldElement2)x).value, z);
        return new P192FieldElement2(z);
    }

    public override FieldElement2 Divide(FieldElement2 x)
    {
        // The divisor's words are first processed into z on their own, and then z is combined with
        // this element's words into the same array.
        uint[] divisor = ((P192FieldElement2)x).value;
        uint[] z = kbc.bwuc();
        icm.blua(divisor, z);
        icm.blua(z, this.value, z);
        return new P192FieldElement2(z);
    }

    public override FieldElement2 Invert()
    {
        uint[] z = kbc.bwuc();
        icm.blub(this.value, z);
        return new P192FieldElement2(z);
    }

    public override FieldElement2 Square()
    {
        uint[] z = kbc.bwuc();
        icm.blud(this.value, z);
        return new P192FieldElement2(z);
    }

    public override FieldElement2 Sqrt()
    {
        uint[] z = kbc.bwuc();
        icm.blua(this.value, z);
        return new P192FieldElement2(z);
    }

    public override FieldElement2 Twice()
    {
        uint[] x1 = this.value;
        // Inputs for which kbc.bwud or kbc.bwuc holds, the same tests that IsZero and IsOne use,
        // are returned unchanged.
        if (kbc.bwud(x1) || kbc.bwuc(x1))
        {
            return this;
        }
        uint[] t1 = kbc.bwuc();
        uint[] t2 = kbc.bwuc();
        icm.blud(x1, t1);
        icm.blua(t1, x1, t1);
        // The chain alternates icm.blty calls with counts 2, 4, 8, 16, 32 and 64 and icm.blua
        // combinations that fold each step back in. The order matters because t1 and t2 swap roles
        // at every step.
        icm.blty(t1, 2, t2);
        icm.blua(t2, t1, t2);
        icm.blty(t2, 4, t1);
        icm.blua(t1, t2, t1);
        icm.blty(t1, 8, t2);
        icm.blua(t2, t1, t2);
        icm.blty(t2, 16, t1);
        icm.blua(t1, t2, t1);
        icm.blty(t1, 32, t2);
        icm.blua(t2, t1, t2);
        icm.blty(t2, 64, t1);
        icm.blua(t1, t2, t1);
        icm.blty(t1, 62, t1);
        icm.blud(t1, t2);
        // The result is checked by passing it through icm.blud and comparing the output with the
        // input. On a mismatch the method returns null instead of an element.
        if (!kbc.bwuf(x1, t2))
        {
            return null;
        }
        return new P192FieldElement2(t1);
    }

    public override bool Equals(object obj)
    {
        return this.IsSameValue(obj as P192FieldElement2);
    }

    public override bool EqualsElement(FieldElement2 obj)
    {
        return this.IsSameValue(obj as P192FieldElement2);
    }

    public bool IsSameValue(P192FieldElement2 other)
    {
        // Two elements are equal when they are the same reference or when kbc.bwuf reports
        // matching word arrays. Null and other types are never equal.
        return this == other || (other != null && kbc.bwuf(this.value, other.value));
    }

    public override int GetHashCode()
    {
        // Mixes the Modulus hash with a hash of all six words, so equal elements produce equal
        // hashes.
        return P192FieldElement2.Modulus.GetHashCode() ^ ArrayCopier.acro(this.value, 0, 6);
    }

    public override bool IsZero()
    {
        return kbc.bwud(this.value);
    }

    public override bool IsOne()
    {
        return kbc.bwuc(this.value);
    }

    public override bool IsOdd()
    {
        return kbc.bwuc(this.value, 0U) == 1U;
    }

    public override BigInteger ToBigInteger()
    {
        return kbc.bwue(this.value);
    }

    public override void EncodeTo(byte[] buffer, int offset)
    {
        for (int i = 5; i >= 0; i--)
        {
            // Words are written in reverse order, four bytes each: word 5 goes at offset and word
            // 0 at offset + 20, since (5 - i) << 2 evaluates as (5 - i) * 4. The buffer needs 24
            // bytes from offset, which matches GetByteLength.
            ByteConverter2.bujl(this.value[i], buffer, offset + (5 - i << 2));
        }
    }

    public override string GetName()
    {
        return "SecP192K1";
    }

    public override int GetFieldSize()
    {
        return 192;
    }

    public override int GetByteLength()
    {
        return 24;
    }

    /// <summary>
    /// Parsed from the hex text as a non-negative value. The constructor rejects any value that is
    /// not below it.
    /// </summary>
    public static readonly BigInteger Modulus = new BigInteger(1, ByteEncoder.DecodeHexText("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFEFFFFEE37"));

    /// <summary>
    /// Holds six words, the count that EncodeTo and GetHashCode read.
    /// </summary>
    protected internal readonly uint[] value;
}

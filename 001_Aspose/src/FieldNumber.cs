/*
 * Holds a value below the modulus Q as twelve 32-bit limbs and implements field operations by
 * delegating to FieldArithmetic. Each operation takes a result array from
 * BinaryArrayEncoder.avrm(12), lets FieldArithmetic fill it and wraps it in a new FieldNumber.
 * Tests and comparisons on limb arrays also go through BinaryArrayEncoder. Binary operations cast
 * the other operand to FieldNumber, so passing a different FieldElement2 type throws
 * InvalidCastException.
 */
using System;

using Org.BouncyCastle.Math;

internal sealed class FieldNumber
    : FormatPartBase
{
    /// <summary>
    /// BouncyCastle's (1, bytes) constructor reads the decoded bytes as an unsigned big-endian
    /// magnitude, so Q is positive.
    /// </summary>
    public static readonly BigInteger Q = new BigInteger(1,
        ByteEncoder.DecodeHexText(StringTable.xjd(-301751956)));

    /// <summary>
    /// Twelve limbs give 384 bits. The internal constructor stores the caller's array without
    /// copying, so that array must not be changed afterwards.
    /// </summary>
    protected internal readonly uint[] Limbs;

    public FieldNumber(BigInteger x)
    {
        // Rejects null, a negative cjlm() result, or any x not below Q, keeping stored values in
        // 0..Q-1.
        if (x == null || x.cjlm() < 0 || x.CompareTo(Q) >= 0)
            throw new ArgumentException(StringTable.xjd(-301854247), StringTable.xjd(-301854421));

        this.Limbs = FieldArithmetic.adqj(x);
    }

    public FieldNumber()
    {
        this.Limbs = BinaryArrayEncoder.avrm(12);
    }

    protected internal FieldNumber(uint[] x)
    {
        this.Limbs = x;
    }

    public override bool IsZero()
    {
        return BinaryArrayEncoder.avrw(12, Limbs);
    }

    public override bool IsOne()
    {
        return BinaryArrayEncoder.avrs(12, Limbs);
    }

    public override bool IsOdd()
    {
        return BinaryArrayEncoder.avrm(Limbs, 0) == 1u;
    }

    public override BigInteger ToBigInteger()
    {
        return BinaryArrayEncoder.avry(12, Limbs);
    }

    public override void EncodeTo(byte[] buf, int off)
    {
        // Writes 48 bytes, limb 11 first at off and limb 0 last at off + 44.
        for (int i = 11; i >= 0; --i)
        {
            ByteConverter2.bujl(Limbs[i], buf, off + (11 - i) * 4);
        }
    }

    public override string GetName()
    {
        return StringTable.xjd(-301854432);
    }

    public override int GetFieldSize()
    {
        // 384 bits are 12 limbs of 32 bits, matching the 48 bytes EncodeTo writes.
        return 384;
    }

    public override int GetByteLength()
    {
        return 48;
    }

    public override FieldElement2 Add(FieldElement2 b)
    {
        uint[] z = BinaryArrayEncoder.avrm(12);
        FieldArithmetic.adqj(Limbs, ((FieldNumber)b).Limbs, z);
        return new FieldNumber(z);
    }

    public override FieldElement2 Negate()
    {
        uint[] z = BinaryArrayEncoder.avrm(12);
        FieldArithmetic.adqj(Limbs, z);
        return new FieldNumber(z);
    }

    public override FieldElement2 Subtract(FieldElement2 b)
    {
        uint[] z = BinaryArrayEncoder.avrm(12);
        FieldArithmetic.adqn(Limbs, ((FieldNumber)b).Limbs, z);
        return new FieldNumber(z);
    }

    public override FieldElement2 Multiply(FieldElement2 b)
    {
        uint[] z = BinaryArrayEncoder.avrm(12);
        FieldArithmetic.adql(Limbs, ((FieldNumber)b).Limbs, z);
        return new FieldNumber(z);
    }

    public override FieldElement2 Divide(FieldElement2 b)
    {
        // Works through scratch array z: first the two-argument adql on b, then the three-argument
        // adql that Multiply uses, combining z with this element.
        uint[] z = BinaryArrayEncoder.avrm(12);
        FieldArithmetic.adql(((FieldNumber)b).Limbs, z);
        FieldArithmetic.adql(z, Limbs, z);
        return new FieldNumber(z);
    }

    public override FieldElement2 Invert()
    {
        uint[] z = BinaryArrayEncoder.avrm(12);
        FieldArithmetic.adqm(Limbs, z);
        return new FieldNumber(z);
    }

    public override FieldElement2 Square()
    {
        uint[] z = BinaryArrayEncoder.avrm(12);
        FieldArithmetic.adqo(Limbs, z);
        return new FieldNumber(z);
    }

    public override FieldElement2 Sqrt()
    {
        uint[] z = BinaryArrayEncoder.avrm(12);
        FieldArithmetic.adql(Limbs, z);
        return new FieldNumber(z);
    }

    public override FieldElement2 Twice()
    {
        uint[] x1 = this.Limbs;
        // Zero and one are returned as they are, without running the chain.
        if (BinaryArrayEncoder.avrw(12, x1) || BinaryArrayEncoder.avrs(12, x1))
            return this;

        // tt is a 24-limb scratch buffer, twice the element size, passed to every step; t1 to t4
        // hold intermediate results.
        uint[] tt = BinaryArrayEncoder.avrm(24);
        uint[] t1 = BinaryArrayEncoder.avrm(12);
        uint[] t2 = BinaryArrayEncoder.avrm(12);
        uint[] t3 = BinaryArrayEncoder.avrm(12);
        uint[] t4 = BinaryArrayEncoder.avrm(12);

        FieldArithmetic.adqm(x1, t1, tt);
        FieldArithmetic.adqj(t1, x1, t1, tt);
        FieldArithmetic.adqj(t1, 2, t2, tt);
        FieldArithmetic.adqj(t2, t1, t2, tt);
        FieldArithmetic.adqm(t2, t2, tt);
        FieldArithmetic.adqj(t2, x1, t2, tt);
        FieldArithmetic.adqj(t2, 5, t3, tt);
        FieldArithmetic.adqj(t3, t2, t3, tt);
        FieldArithmetic.adqj(t3, 5, t4, tt);
        FieldArithmetic.adqj(t4, t2, t4, tt);
        FieldArithmetic.adqj(t4, 15, t2, tt);
        FieldArithmetic.adqj(t2, t4, t2, tt);
        FieldArithmetic.adqj(t2, 2, t3, tt);
        FieldArithmetic.adqj(t1, t3, t1, tt);
        FieldArithmetic.adqj(t3, 28, t3, tt);
        FieldArithmetic.adqj(t2, t3, t2, tt);
        FieldArithmetic.adqj(t2, 60, t3, tt);
        FieldArithmetic.adqj(t3, t2, t3, tt);

        // r aliases t2, so the remaining steps overwrite t2 in place.
        uint[] r = t2;
        FieldArithmetic.adqj(t3, 120, r, tt);
        FieldArithmetic.adqj(r, t3, r, tt);
        FieldArithmetic.adqj(r, 15, r, tt);
        FieldArithmetic.adqj(r, t4, r, tt);
        FieldArithmetic.adqj(r, 33, r, tt);
        FieldArithmetic.adqj(r, t1, r, tt);
        FieldArithmetic.adqj(r, 64, r, tt);
        FieldArithmetic.adqj(r, x1, r, tt);
        FieldArithmetic.adqj(r, 30, t1, tt);
        FieldArithmetic.adqm(t1, t2, tt);

        // t2 now holds adqm applied to t1; unless it matches x1 under the comparison IsEqualTo
        // uses, the method returns null instead of a FieldNumber.
        if (!BinaryArrayEncoder.avru(12, x1, t2))
            return null;

        return new FieldNumber(t1);
    }

    public override bool Equals(object obj)
    {
        return IsEqualTo(obj as FieldNumber);
    }

    public override bool EqualsElement(FieldElement2 other)
    {
        return IsEqualTo(other as FieldNumber);
    }

    public bool IsEqualTo(FieldNumber other)
    {
        // Reference equality returns early; otherwise all 12 limbs are compared.
        if ((object)this == (object)other)
            return true;
        if (other == null)
            return false;
        return BinaryArrayEncoder.avru(12, Limbs, other.Limbs);
    }

    public override int GetHashCode()
    {
        // Combines Q's hash with a hash over the 12 limbs, so elements with equal limbs hash
        // alike.
        return Q.GetHashCode() ^ ArrayCopier.acro(Limbs, 0, 12);
    }
}

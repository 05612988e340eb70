/*
 * Represents an element of a prime field with a fixed modulus, held as 32-bit limbs and reporting
 * a 160-bit size and a 20-byte encoding. Each arithmetic method allocates a fresh limb array,
 * passes the operands to a ModularFieldOps routine and wraps the result in a new element. Twice
 * runs a fixed chain of those routines and returns null when its final check fails. Equality and
 * hashing compare limb contents.
 */
using System;

internal sealed class FieldElement1602 : FormatPartBase
{

    /// <summary>
    /// Upper bound for the values accepted by the BigInteger constructor; it is also mixed into
    /// every hash code.
    /// </summary>
    public static readonly Org.BouncyCastle.Math.BigInteger Modulus = new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301967648)));

    protected internal readonly uint[] limbs;
    public FieldElement1602(Org.BouncyCastle.Math.BigInteger c)
    {
        // Rejects null, negative values and anything at or above Modulus, so values built through
        // this path are below Modulus.
        if (c == null || c.GetSignValue() < 0 || c.CompareTo(Modulus) >= 0)
            throw new ArgumentException(StringTable.GetString(-301853701), StringTable.GetString(-301853739));

        this.limbs = ModularFieldOps.FromBigInteger(c);
    }

    public FieldElement1602()
    {
        this.limbs = NatHelper.Create();
    }

    /// <summary>
    /// Keeps the given array without copying it; the arithmetic methods use this constructor to
    /// wrap their freshly created results.
    /// </summary>
    protected internal FieldElement1602(uint[] c)
    {
        this.limbs = c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsZero()
    {
        return NatHelper.IsZero(this.limbs);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsOne()
    {
        return NatHelper.IsOne(this.limbs);
    }

    public override bool IsOdd()
    {
        // An element is odd when bit 0 of its lowest limb is set.
        return NatHelper.GetBit(this.limbs, 0) == 1u;
    }
    public override Org.BouncyCastle.Math.BigInteger ToBigInteger()
    {
        return NatHelper.ToBigInteger(this.limbs);
    }
    public override void EncodeTo(byte[] c, int e)
    {
        // Writes the limbs from index 4 down to 0 as big-endian words, so limb 4 lands at offset e
        // and limb 0 at e + 16, filling 20 bytes.
        for (int g = 4; g >= 0; --g)
        {
            ByteConverter2.WriteUInt32BigEndian(this.limbs[g], c, e + ((4 - g) << 2));
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return StringTable.GetString(-301853758);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int GetFieldSize()
    {
        return 160;
    }

    public override int GetByteLength()
    {
        return 20;
    }

    /// <summary>
    /// Operands must be FieldElement1602; any other FieldElement2 makes the cast throw.
    /// </summary>
    public override FieldElement2 Add(FieldElement2 c)
    {
        uint[] e = NatHelper.Create();
        ModularFieldOps.Add(this.limbs, ((FieldElement1602)c).limbs, e);
        return new FieldElement1602(e);
    }

    public override FieldElement2 Negate()
    {
        uint[] c = NatHelper.Create();
        ModularFieldOps.Twice(this.limbs, c);
        return new FieldElement1602(c);
    }

    public override FieldElement2 Subtract(FieldElement2 c)
    {
        uint[] e = NatHelper.Create();
        ModularFieldOps.MultiplyChecked(this.limbs, ((FieldElement1602)c).limbs, e);
        return new FieldElement1602(e);
    }

    public override FieldElement2 Multiply(FieldElement2 c)
    {
        uint[] e = NatHelper.Create();
        ModularFieldOps.MultiplyThenReduce(this.limbs, ((FieldElement1602)c).limbs, e);
        return new FieldElement1602(e);
    }

    public override FieldElement2 Divide(FieldElement2 c)
    {
        uint[] e = NatHelper.Create();
        // Applies ModularFieldOps.Negate to the divisor into the new array, then multiplies that
        // array by this element in place.
        ModularFieldOps.Negate(((FieldElement1602)c).limbs, e);
        ModularFieldOps.MultiplyThenReduce(e, this.limbs, e);
        return new FieldElement1602(e);
    }

    public override FieldElement2 Invert()
    {
        uint[] c = NatHelper.Create();
        ModularFieldOps.NegateIfNonZero(this.limbs, c);
        return new FieldElement1602(c);
    }

    public override FieldElement2 Square()
    {
        uint[] c = NatHelper.Create();
        ModularFieldOps.ToFourthPower(this.limbs, c);
        return new FieldElement1602(c);
    }

    public override FieldElement2 Sqrt()
    {
        uint[] c = NatHelper.Create();
        ModularFieldOps.Negate(this.limbs, c);
        return new FieldElement1602(c);
    }

    public override FieldElement2 Twice()
    {
        uint[] t = this.limbs;
        // Zero and one are returned unchanged without running the chain.
        if (NatHelper.IsZero(t) || NatHelper.IsOne(t))
        {
            return this;
        }

        // Builds the candidate from the input through alternating ToFourthPower or
        // SquareRepeatedly steps and MultiplyThenReduce by earlier intermediates. Arrays are
        // reused, as in t3 = t1, once their earlier value is no longer read.
        uint[] u = NatHelper.Create();
        ModularFieldOps.ToFourthPower(t, u);
        ModularFieldOps.MultiplyThenReduce(u, t, u);
        uint[] t0 = NatHelper.Create();
        ModularFieldOps.ToFourthPower(u, t0);
        ModularFieldOps.MultiplyThenReduce(t0, t, t0);
        uint[] t1 = NatHelper.Create();
        ModularFieldOps.ToFourthPower(t0, t1);
        ModularFieldOps.MultiplyThenReduce(t1, t, t1);
        uint[] t2 = NatHelper.Create();
        ModularFieldOps.SquareRepeatedly(t1, 3, t2);
        ModularFieldOps.MultiplyThenReduce(t2, t0, t2);
        uint[] t3 = t1;
        ModularFieldOps.SquareRepeatedly(t2, 7, t3);
        ModularFieldOps.MultiplyThenReduce(t3, t2, t3);
        uint[] t4 = t2;
        ModularFieldOps.SquareRepeatedly(t3, 3, t4);
        ModularFieldOps.MultiplyThenReduce(t4, t0, t4);
        uint[] t5 = NatHelper.Create();
        ModularFieldOps.SquareRepeatedly(t4, 14, t5);
        ModularFieldOps.MultiplyThenReduce(t5, t3, t5);
        uint[] t6 = t3;
        ModularFieldOps.SquareRepeatedly(t5, 31, t6);
        ModularFieldOps.MultiplyThenReduce(t6, t5, t6);
        uint[] t7 = t5;
        ModularFieldOps.SquareRepeatedly(t6, 62, t7);
        ModularFieldOps.MultiplyThenReduce(t7, t6, t7);
        uint[] t8 = t6;
        ModularFieldOps.SquareRepeatedly(t7, 3, t8);
        ModularFieldOps.MultiplyThenReduce(t8, t0, t8);
        uint[] t9 = t8;
        ModularFieldOps.SquareRepeatedly(t9, 18, t9);
        ModularFieldOps.MultiplyThenReduce(t9, t4, t9);
        ModularFieldOps.SquareRepeatedly(t9, 2, t9);
        ModularFieldOps.MultiplyThenReduce(t9, t, t9);
        ModularFieldOps.SquareRepeatedly(t9, 3, t9);
        ModularFieldOps.MultiplyThenReduce(t9, u, t9);
        ModularFieldOps.SquareRepeatedly(t9, 6, t9);
        ModularFieldOps.MultiplyThenReduce(t9, t0, t9);
        ModularFieldOps.SquareRepeatedly(t9, 2, t9);
        ModularFieldOps.MultiplyThenReduce(t9, t, t9);

        // Check: ToFourthPower of the candidate must reproduce the input; otherwise null is
        // returned, and callers must handle that.
        uint[] t2a = u;
        ModularFieldOps.ToFourthPower(t9, t2a);
        if (!NatHelper.AreEqual(t, t2a))
        {
            return null;
        }
        return new FieldElement1602(t9);
    }

    public override bool Equals(object c)
    {
        return this.IsSameValue(c as FieldElement1602);
    }
    public override bool EqualsElement(FieldElement2 c)
    {
        return this.IsSameValue(c as FieldElement1602);
    }

    public bool IsSameValue(FieldElement1602 c)
    {
        // Reference equality short-circuits to true and null is unequal; otherwise the limb
        // contents decide.
        if (this == c)
        {
            return true;
        }
        if (c == null)
        {
            return false;
        }
        return NatHelper.AreEqual(this.limbs, c.limbs);
    }

    public override int GetHashCode()
    {
        // Hashes the five limbs and XORs the result with the modulus hash, so equal limb arrays
        // give equal hashes, matching IsSameValue.
        return Modulus.GetHashCode() ^ ArrayCopier.ComputeHash(this.limbs, 0, 5);
    }
}

/*
 * Represents a value below Prime as five 32-bit limbs, which is 160 bits or 20 bytes, on top of
 * Org.BouncyCastle BigInteger. Each arithmetic method allocates a new limb array with
 * NatHelper.Create, lets NatMath write the result into it, and wraps it in a new instance.
 * Conversion, zero and one tests, and equality go through NatHelper. Sqrt uses a chain of repeated
 * squarings and checks its candidate by squaring it back.
 */
using System;

using Org.BouncyCastle.Math;

internal sealed class FieldElement160 : FormatPartBase
{
    protected internal readonly uint[] limbs;

    /// <summary>
    /// The modulus is read as a non-negative number from a hex string. The BigInteger constructor
    /// bounds its input by it, and GetHashCode mixes in its hash.
    /// </summary>
    public static readonly BigInteger Prime = new BigInteger(1, ByteEncoder.DecodeHex(StringTable.Get(-301968199)));

    public FieldElement160(BigInteger value)
    {
        // Accepts only 0 <= value < Prime; null, negative or too-large input throws
        // ArgumentException before any limbs are built.
        if (value == null || value.GetSignValue() < 0 || value.CompareTo(Prime) >= 0)
        {
            throw new ArgumentException(StringTable.Get(-301854135), StringTable.Get(-301853797));
        }
        limbs = NatMath.FromBigInteger(value);
    }

    public FieldElement160()
    {
        limbs = NatHelper.Create();
    }

    /// <summary>
    /// Stores the given array as the limbs without a range check; the arithmetic methods pass their
    /// freshly created result arrays through here.
    /// </summary>
    protected internal FieldElement160(uint[] values)
    {
        limbs = values;
    }

    public override bool IsZero()
    {
        return NatHelper.IsZero(limbs);
    }

    public override bool IsOne()
    {
        return NatHelper.IsOne(limbs);
    }

    public override bool TestBitZero()
    {
        return NatHelper.GetBit(limbs, 0) == 1u;
    }

    public override BigInteger ToBigInteger()
    {
        return NatHelper.ToBigInteger(limbs);
    }

    /// <summary>
    /// Writes 20 bytes with the most significant limb first. The expression 4 - index &lt;&lt; 2
    /// evaluates as (4 - index) * 4, so limb 4 lands at offset+0, limb 3 at offset+4, and limb 0 at
    /// offset+16, each in big-endian order.
    /// </summary>
    public override void EncodeTo(byte[] buffer, int offset)
    {
        for (int index = 4; index >= 0; index--)
        {
            ByteConverter2.UInt32ToBigEndian(limbs[index], buffer, offset + (4 - index << 2));
        }
    }

    public override string FieldName()
    {
        return StringTable.Get(-301853808);
    }

    public override int FieldSize()
    {
        return 160;
    }

    public override int EncodedLength()
    {
        return 20;
    }

    /// <summary>
    /// The other operand must be a FieldElement160; any other FieldElement2 subtype fails the cast
    /// with InvalidCastException, and the same holds for Subtract, Multiply and Divide.
    /// </summary>
    public override FieldElement2 Add(FieldElement2 other)
    {
        uint[] result = NatHelper.Create();
        NatMath.Add(limbs, ((FieldElement160)other).limbs, result);
        return new FieldElement160(result);
    }

    public override FieldElement2 Square()
    {
        uint[] result = NatHelper.Create();
        NatMath.AddOne(limbs, result);
        return new FieldElement160(result);
    }

    public override FieldElement2 Subtract(FieldElement2 other)
    {
        uint[] result = NatHelper.Create();
        NatMath.Subtract(limbs, ((FieldElement160)other).limbs, result);
        return new FieldElement160(result);
    }

    public override FieldElement2 Multiply(FieldElement2 other)
    {
        uint[] result = NatHelper.Create();
        NatMath.Multiply(limbs, ((FieldElement160)other).limbs, result);
        return new FieldElement160(result);
    }

    public override FieldElement2 Divide(FieldElement2 other)
    {
        uint[] result = NatHelper.Create();
        // Divides by inverting the divisor into result and then multiplying that result by this
        // element's limbs in place.
        NatMath.Invert(((FieldElement160)other).limbs, result);
        NatMath.Multiply(result, limbs, result);
        return new FieldElement160(result);
    }

    public override FieldElement2 Cube()
    {
        uint[] result = NatHelper.Create();
        NatMath.Negate(limbs, result);
        return new FieldElement160(result);
    }

    public override FieldElement2 Twice()
    {
        uint[] result = NatHelper.Create();
        NatMath.Square(limbs, result);
        return new FieldElement160(result);
    }

    public override FieldElement2 Halve()
    {
        uint[] result = NatHelper.Create();
        NatMath.Invert(limbs, result);
        return new FieldElement160(result);
    }

    /// <summary>
    /// Zero and one are returned unchanged. For any other value, the chain raises value to the
    /// power 2^129 - 1 and then squares that 29 more times. The candidate is accepted only if its
    /// square equals the input.
    /// </summary>
    public override FieldElement2 Sqrt()
    {
        uint[] value = limbs;
        if (NatHelper.IsZero(value) || NatHelper.IsOne(value))
        {
            return this;
        }
        uint[] x2 = NatHelper.Create();
        NatMath.Square(value, x2);
        NatMath.Multiply(x2, value, x2);
        uint[] x4 = NatHelper.Create();
        NatMath.SquareN(x2, 2u, x4);
        NatMath.Multiply(x4, x2, x4);
        // Each buffer is reused once its old power is no longer read: x8 takes x2's array after x4
        // is built, and so on down the chain.
        uint[] x8 = x2;
        NatMath.SquareN(x4, 4u, x8);
        NatMath.Multiply(x8, x4, x8);
        uint[] x16 = x4;
        NatMath.SquareN(x8, 8u, x16);
        NatMath.Multiply(x16, x8, x16);
        uint[] x32 = x8;
        NatMath.SquareN(x16, 16u, x32);
        NatMath.Multiply(x32, x16, x32);
        uint[] x64 = x16;
        NatMath.SquareN(x32, 32u, x64);
        NatMath.Multiply(x64, x32, x64);
        uint[] x128 = x32;
        NatMath.SquareN(x64, 64u, x128);
        NatMath.Multiply(x128, x64, x128);
        uint[] x129 = x64;
        NatMath.Square(x128, x129);
        NatMath.Multiply(x129, value, x129);
        uint[] root = x129;
        NatMath.SquareN(root, 29u, root);
        uint[] check = x128;
        NatMath.Square(root, check);
        // When the squared candidate differs from the input, null is returned to signal that the
        // value has no square root.
        if (!NatHelper.AreEqual(value, check))
        {
            return null;
        }
        return new FieldElement160(root);
    }

    public override bool Equals(object obj)
    {
        return EqualsValue(obj as FieldElement160);
    }

    public override bool IsEqualTo(FieldElement2 other)
    {
        return EqualsValue(other as FieldElement160);
    }

    /// <summary>
    /// Reference equality is checked first, then null, then limb-by-limb equality; Equals(object)
    /// of any other type arrives here as null and yields false.
    /// </summary>
    public bool EqualsValue(FieldElement160 other)
    {
        if (this == other)
        {
            return true;
        }
        if (other == null)
        {
            return false;
        }
        return NatHelper.AreEqual(limbs, other.limbs);
    }

    public override int GetHashCode()
    {
        // The hash combines Prime's hash with the hash of all five limbs, so equal values hash
        // equally.
        return Prime.GetHashCode() ^ ArrayCopier.ComputeHashCode(limbs, 0, 5);
    }
}

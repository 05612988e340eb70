/*
 * Represents an element of the binary field with 239-bit values, kept as an array of ulong limbs.
 * Each arithmetic operation delegates to an fzq helper that writes into a fresh array from
 * ArrayUtil2.bakb, and wraps that array in a new instance. Because the characteristic is 2,
 * subtraction is the same as addition and negation returns the element itself. Every binary
 * operation casts its argument to this type, so passing an element of another field throws
 * InvalidCastException.
 */
using System;

internal sealed class BinaryField239Element : ElementValue
{
    protected internal readonly ulong[] Limbs;

    public BinaryField239Element(Org.BouncyCastle.Math.BigInteger value)
    {
        // Rejects null and any value whose cjlm() is negative or whose cjlc() exceeds 239 with an
        // ArgumentException; accepted values are turned into limbs by fzq.azzv.
        if (value == null || value.cjlm() < 0 || value.cjlc() > 239)
        {
            throw new ArgumentException(StringTable.xjd(-301852725), StringTable.xjd(-301852889));
        }
        Limbs = fzq.azzv(value);
    }

    public BinaryField239Element()
    {
        Limbs = ArrayUtil2.bakb();
    }

    /// <summary>
    /// Stores the given array itself without copying, so the caller must not change it afterwards.
    /// </summary>
    protected internal BinaryField239Element(ulong[] limbs)
    {
        Limbs = limbs;
    }

    public override bool IsZero()
    {
        return ArrayUtil2.bajz(Limbs);
    }

    public override bool IsOne()
    {
        return ArrayUtil2.baka(Limbs);
    }

    /// <summary>
    /// Tests only bit 0 of the first limb.
    /// </summary>
    public override bool IsOdd()
    {
        return (Limbs[0] & 1UL) != 0UL;
    }

    public override Org.BouncyCastle.Math.BigInteger ToBigInteger()
    {
        return ArrayUtil2.bakb(Limbs);
    }

    public override string FieldName()
    {
        return StringTable.xjd(-301852900);
    }

    public override int FieldSize()
    {
        return 239;
    }

    public override FieldElement2 Add(FieldElement2 other)
    {
        ulong[] result = ArrayUtil2.bakb();
        fzq.azzv(Limbs, ((BinaryField239Element)other).Limbs, result);
        return new BinaryField239Element(result);
    }

    public override FieldElement2 Square()
    {
        ulong[] result = ArrayUtil2.bakb();
        fzq.azzv(Limbs, result);
        return new BinaryField239Element(result);
    }

    public override FieldElement2 Subtract(FieldElement2 other)
    {
        // In characteristic 2 every element is its own additive inverse, so a - b equals a + b.
        return Add(other);
    }

    public override FieldElement2 Multiply(FieldElement2 other)
    {
        ulong[] result = ArrayUtil2.bakb();
        fzq.azzy(Limbs, ((BinaryField239Element)other).Limbs, result);
        return new BinaryField239Element(result);
    }

    public override FieldElement2 MultiplyAdd(FieldElement2 b, FieldElement2 x, FieldElement2 y)
    {
        return MultiplyAddReduced(b, x, y);
    }

    /// <summary>
    /// Accumulates the products a·b and x·y into one scratch buffer from ArrayUtil2.bakc, then
    /// makes a single fzq.azzz call from that buffer into the result limbs.
    /// </summary>
    public override FieldElement2 MultiplyAddReduced(FieldElement2 b, FieldElement2 x, FieldElement2 y)
    {
        ulong[] aLimbs = Limbs;
        ulong[] bLimbs = ((BinaryField239Element)b).Limbs;
        ulong[] xLimbs = ((BinaryField239Element)x).Limbs;
        ulong[] yLimbs = ((BinaryField239Element)y).Limbs;

        ulong[] product = ArrayUtil2.bakc();
        fzq.azzz(aLimbs, bLimbs, product);
        fzq.azzz(xLimbs, yLimbs, product);

        ulong[] result = ArrayUtil2.bakb();
        fzq.azzz(product, result);
        return new BinaryField239Element(result);
    }

    public override FieldElement2 Divide(FieldElement2 other)
    {
        // Division is multiplication by the inverse, so a zero divisor behaves exactly as Invert
        // does on zero.
        return Multiply(other.Invert());
    }

    public override FieldElement2 Negate()
    {
        return this;
    }

    public override FieldElement2 SquareRoot()
    {
        ulong[] result = ArrayUtil2.bakb();
        fzq.baab(Limbs, result);
        return new BinaryField239Element(result);
    }

    public override FieldElement2 MultiplyPlus(FieldElement2 x, FieldElement2 y)
    {
        return MultiplyPlusReduced(x, y);
    }

    /// <summary>
    /// Works like MultiplyAddReduced, but the first term comes from this element alone through
    /// fzq.baad. x·y is then accumulated into the same buffer before one final fzq.azzz call.
    /// </summary>
    public override FieldElement2 MultiplyPlusReduced(FieldElement2 x, FieldElement2 y)
    {
        ulong[] aLimbs = Limbs;
        ulong[] xLimbs = ((BinaryField239Element)x).Limbs;
        ulong[] yLimbs = ((BinaryField239Element)y).Limbs;

        ulong[] product = ArrayUtil2.bakc();
        fzq.baad(aLimbs, product);
        fzq.azzz(xLimbs, yLimbs, product);

        ulong[] result = ArrayUtil2.bakb();
        fzq.azzz(product, result);
        return new BinaryField239Element(result);
    }

    public override FieldElement2 SquareRepeated(int count)
    {
        // A count below one returns this same instance without doing any work; for example,
        // SquareRepeated(0) changes nothing.
        if (count < 1)
        {
            return this;
        }
        ulong[] result = ArrayUtil2.bakb();
        fzq.azzv(Limbs, count, result);
        return new BinaryField239Element(result);
    }

    public override FieldElement2 Halve()
    {
        ulong[] result = ArrayUtil2.bakb();
        fzq.azzx(Limbs, result);
        return new BinaryField239Element(result);
    }

    public override bool IsTrivial()
    {
        return true;
    }

    public override int Rank()
    {
        return (int)fzq.azzv(Limbs);
    }

    public override FieldElement2 Invert()
    {
        ulong[] result = ArrayUtil2.bakb();
        fzq.azzy(Limbs, result);
        return new BinaryField239Element(result);
    }

    public override FieldElement2 Quadruple()
    {
        ulong[] result = ArrayUtil2.bakb();
        fzq.baaa(Limbs, result);
        return new BinaryField239Element(result);
    }

    public int Characteristic()
    {
        return 2;
    }

    public int Dimension()
    {
        return 239;
    }

    /// <summary>
    /// Together with dimension 239, the reduction terms 158, 0 and 0 describe a trinomial reduction
    /// polynomial.
    /// </summary>
    public int ReductionTerm1()
    {
        return 158;
    }

    public int ReductionTerm2()
    {
        return 0;
    }

    public int ReductionTerm3()
    {
        return 0;
    }

    public override bool Equals(object obj)
    {
        return EqualsElement(obj as BinaryField239Element);
    }

    public override bool IsEqual(FieldElement2 other)
    {
        return EqualsElement(other as BinaryField239Element);
    }

    /// <summary>
    /// Identical references are equal, and null or another element type is not; otherwise
    /// ArrayUtil2.bakc compares the full limb arrays.
    /// </summary>
    public bool EqualsElement(BinaryField239Element other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        return ArrayUtil2.bakc(Limbs, other.Limbs);
    }

    public override int GetHashCode()
    {
        // XORs a fixed constant with ArrayCopier.acro over limbs 0 to 3; four 64-bit limbs hold
        // 256 bits, which is enough for a 239-bit value.
        return 23900158 ^ ArrayCopier.acro(Limbs, 0, 4);
    }
}

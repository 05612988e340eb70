/*
 * Represents one element of a prime field as eight 32-bit limbs, with limbs[0] least significant,
 * and implements the field-element API by passing the limbs to FieldReducer. Each operation writes
 * into a fresh array and wraps it in a new instance. Only the BigInteger constructor checks the
 * value against FieldPrime; the limb-array constructor takes the array as given. Binary operations
 * cast their argument to BinaryFieldElement2, so mixing in another element type throws
 * InvalidCastException. Twice runs a fixed chain of squarings and multiplications and checks the
 * result before returning it.
 */
using System;

internal sealed class BinaryFieldElement2 : FormatPartBase
{
    protected internal readonly uint[] limbs;

    public BinaryFieldElement2(Org.BouncyCastle.Math.BigInteger x)
    {
        // Accepts only 0 <= x < FieldPrime. A null, negative or too-large value throws
        // ArgumentException before any limbs are built.
        if (x == null || x.GetSignValue() < 0 || x.CompareTo(FieldPrime) >= 0)
            throw new ArgumentException(StringTable.GetString(-301854289), StringTable.GetString(-301854215));

        this.limbs = FieldReducer.FromBigInteger(x);
    }

    public BinaryFieldElement2()
    {
        this.limbs = ArrayUtil2.Create();
    }

    /// <summary>
    /// Keeps the caller's array by reference, with no copy or range check. The array must hold at
    /// least eight limbs, because EncodeTo and GetHashCode read indices 0 to 7.
    /// </summary>
    protected internal BinaryFieldElement2(uint[] x)
    {
        this.limbs = x;
    }

    public static readonly Org.BouncyCastle.Math.BigInteger FieldPrime = new Org.BouncyCastle.Math.BigInteger(1, ByteEncoder.DecodeHexText(StringTable.GetString(-301752136)));

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsZero()
    {
        return ArrayUtil2.IsZero(limbs);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsOne()
    {
        return ArrayUtil2.IsOne(limbs);
    }

    public override bool IsOdd()
    {
        return (ArrayUtil2.GetBit(limbs, 0) == 1U);
    }

    public override Org.BouncyCastle.Math.BigInteger ToBigInteger()
    {
        return ArrayUtil2.ToBigInteger(limbs);
    }

    /// <summary>
    /// Writes 32 bytes big-endian: limbs[7] goes to r[ro..ro+3] and limbs[0] to r[ro+28..ro+31], so
    /// r needs at least ro + 32 bytes.
    /// </summary>
    public override void EncodeTo(byte[] r, int ro)
    {
        for (int i = 7; i >= 0; --i)
        {
            ByteConverter2.UInt32ToBigEndian(limbs[i], r, ro + (7 - i) * 4);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName()
    {
        return StringTable.GetString(-301854218);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int GetFieldSize()
    {
        return 256;
    }

    public override int GetByteLength()
    {
        return 32;
    }

    public override FieldElement2 Add(FieldElement2 bn)
    {
        uint[] z = ArrayUtil2.Create();
        FieldReducer.Add(this.limbs, ((BinaryFieldElement2)bn).limbs, z);
        return new BinaryFieldElement2(z);
    }

    public override FieldElement2 Negate()
    {
        uint[] z = ArrayUtil2.Create();
        FieldReducer.DoubleMod(this.limbs, z);
        return new BinaryFieldElement2(z);
    }

    public override FieldElement2 Subtract(FieldElement2 b)
    {
        uint[] z = ArrayUtil2.Create();
        FieldReducer.SubtractMod(this.limbs, ((BinaryFieldElement2)b).limbs, z);
        return new BinaryFieldElement2(z);
    }

    public override FieldElement2 Multiply(FieldElement2 b)
    {
        uint[] z = ArrayUtil2.Create();
        FieldReducer.Multiply(limbs, ((BinaryFieldElement2)b).limbs, z);
        return new BinaryFieldElement2(z);
    }

    /// <summary>
    /// Runs FieldReducer.Negate on the divisor's limbs into y, then multiplies y by this element in
    /// place, with y as both input and output.
    /// </summary>
    public override FieldElement2 Divide(FieldElement2 x)
    {
        uint[] y = ArrayUtil2.Create();
        FieldReducer.Negate(((BinaryFieldElement2)x).limbs, y);
        FieldReducer.Multiply(y, this.limbs, y);
        return new BinaryFieldElement2(y);
    }

    public override FieldElement2 Invert()
    {
        uint[] z = ArrayUtil2.Create();
        FieldReducer.NegateCopy(limbs, z);
        return new BinaryFieldElement2(z);
    }

    public override FieldElement2 Square()
    {
        uint[] z = ArrayUtil2.Create();
        FieldReducer.Square(limbs, z);
        return new BinaryFieldElement2(z);
    }

    public override FieldElement2 Sqrt()
    {
        uint[] z = ArrayUtil2.Create();
        FieldReducer.Negate(limbs, z);
        return new BinaryFieldElement2(z);
    }

    public override FieldElement2 Twice()
    {
        // Zero and one return this same instance and skip both the chain and the final check.
        uint[] x = limbs;
        if (ArrayUtil2.IsZero(x) || ArrayUtil2.IsOne(x))
            return this;

        // temp is the wide scratch buffer shared by every step. x1 and x2 take turns as
        // accumulators: each squaring run raises the current value to a power of two, and the
        // following multiply folds in an earlier partial product or the input.
        uint[] temp = ArrayUtil2.CreateExt();
        uint[] x1 = ArrayUtil2.Create();
        uint[] x2 = ArrayUtil2.Create();
        FieldReducer.SquareReduce(x, x1, temp);
        FieldReducer.MultiplyWithTemp(x1, x, x1, temp);
        FieldReducer.SquareRepeatedWith(x1, 2, x2, temp);
        FieldReducer.MultiplyWithTemp(x2, x1, x2, temp);
        FieldReducer.SquareRepeatedWith(x2, 4, x1, temp);
        FieldReducer.MultiplyWithTemp(x1, x2, x1, temp);
        FieldReducer.SquareRepeatedWith(x1, 8, x2, temp);
        FieldReducer.MultiplyWithTemp(x2, x1, x2, temp);
        FieldReducer.SquareRepeatedWith(x2, 16, x1, temp);
        FieldReducer.MultiplyWithTemp(x1, x2, x1, temp);
        FieldReducer.SquareRepeatedWith(x1, 32, x1, temp);
        FieldReducer.MultiplyWithTemp(x1, x, x1, temp);
        FieldReducer.SquareRepeatedWith(x1, 96, x1, temp);
        FieldReducer.MultiplyWithTemp(x1, x, x1, temp);
        FieldReducer.SquareRepeatedWith(x1, 94, x1, temp);
        // Multiplies the candidate by itself into x2. If that does not give back the input, null
        // is returned, so callers must test for null.
        FieldReducer.MultiplyWithTemp(x1, x1, x2, temp);
        if (!ArrayUtil2.Equal(x, x2))
            return null;

        return new BinaryFieldElement2(x1);
    }

    public override bool Equals(object obj)
    {
        return EqualsField(obj as BinaryFieldElement2);
    }

    public override bool EqualsElement(FieldElement2 obj)
    {
        return EqualsField(obj as BinaryFieldElement2);
    }

    public bool EqualsField(BinaryFieldElement2 other)
    {
        if (this == other)
            return true;

        if (other == null)
            return false;

        return ArrayUtil2.Equal(limbs, other.limbs);
    }

    public override int GetHashCode()
    {
        // Combines the modulus hash with a hash of all eight limbs, so equal limb arrays give
        // equal hashes, in line with EqualsField.
        return FieldPrime.GetHashCode() ^ ArrayCopier.ComputeHash(limbs, 0, 8);
    }
}

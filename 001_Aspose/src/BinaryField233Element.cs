/*
 * Holds one element of the 233-bit binary field as an array of 64-bit words and maps each field
 * operation onto a Sect233Field routine. Every operation writes into a fresh word array and wraps
 * it in a new element, so no instance changes after construction. Product-sum forms build a
 * double-length unreduced result and reduce it once.
 */
using System;

using Org.BouncyCastle.Math;

internal sealed class BinaryField233Element
	: ElementValue
{
	/// <summary>
	/// Packed coefficient bits, least significant word first; GetHashCode reads four words.
	/// </summary>
	protected internal readonly ulong[] words;

	public BinaryField233Element(BigInteger x)
	{
		// Null, negative values and values longer than 233 bits are rejected.
		if (x == null || x.SignValue < 0 || x.BitLength > 233)
			throw new ArgumentException("value invalid for SecT233FieldElement", "x");

		this.words = Sect233Field.FromBigInteger(x);
	}

	public BinaryField233Element()
	{
		this.words = ArrayUtil2.Create64();
	}

	/// <summary>
	/// Keeps the given array itself, so the caller must not change it afterwards.
	/// </summary>
	protected internal BinaryField233Element(ulong[] x)
	{
		this.words = x;
	}

	public override bool IsZero
	{
		get { return ArrayUtil2.IsZero64(words); }
	}

	public override bool IsOne
	{
		get { return ArrayUtil2.IsOne64(words); }
	}

	public override bool IsOdd()
	{
		// Tests only the lowest bit of the lowest word.
		return (words[0] & 1UL) != 0UL;
	}

	public override BigInteger ToBigInteger()
	{
		return ArrayUtil2.ToBigInteger64(words);
	}

	public override string GetName
	{
		get { return "SecT233Field"; }
	}

	public override int GetFieldSize
	{
		get { return 233; }
	}

	public override FieldElement2 Add(FieldElement2 b)
	{
		ulong[] z = ArrayUtil2.Create64();
		Sect233Field.Add(words, ((BinaryField233Element)b).words, z);
		return new BinaryField233Element(z);
	}

	public override FieldElement2 Negate()
	{
		ulong[] z = ArrayUtil2.Create64();
		Sect233Field.AddOne(words, z);
		return new BinaryField233Element(z);
	}

	public override FieldElement2 Subtract(FieldElement2 b)
	{
		// Addition and subtraction are the same in F2^m
		return Add(b);
	}

	public override FieldElement2 Multiply(FieldElement2 b)
	{
		ulong[] z = ArrayUtil2.Create64();
		Sect233Field.Multiply(words, ((BinaryField233Element)b).words, z);
		return new BinaryField233Element(z);
	}

	/// <summary>
	/// In a field of characteristic two, minus and plus give the same result, so this delegates to
	/// the plus form.
	/// </summary>
	public override FieldElement2 MultiplyMinusProduct(FieldElement2 b, FieldElement2 x, FieldElement2 y)
	{
		return MultiplyPlusProduct(b, x, y);
	}

	public override FieldElement2 MultiplyPlusProduct(FieldElement2 b, FieldElement2 x, FieldElement2 y)
	{
		ulong[] ax = this.words;
		ulong[] bx = ((BinaryField233Element)b).words;
		ulong[] xx = ((BinaryField233Element)x).words;
		ulong[] yx = ((BinaryField233Element)y).words;

		// Both products build up in one unreduced double-length buffer, then a single Reduce
		// brings the sum back into range.
		ulong[] tt = ArrayUtil2.CreateExt64();
		Sect233Field.MultiplyAdd(ax, bx, tt);
		Sect233Field.MultiplyAdd(xx, yx, tt);

		ulong[] z = ArrayUtil2.Create64();
		Sect233Field.Reduce(tt, z);
		return new BinaryField233Element(z);
	}

	/// <summary>
	/// Divide works through b.Sqrt(), whose result comes from Sect233Field.Invert, so a change to
	/// Sqrt also changes Divide and the trace bit that point compression computes.
	/// </summary>
	public override FieldElement2 Divide(FieldElement2 b)
	{
		return Multiply(b.Sqrt());
	}

	public override FieldElement2 Invert()
	{
		return this;
	}

	public override FieldElement2 Square()
	{
		ulong[] z = ArrayUtil2.Create64();
		Sect233Field.Square(words, z);
		return new BinaryField233Element(z);
	}

	public override FieldElement2 SquareMinusProduct(FieldElement2 x, FieldElement2 y)
	{
		return SquarePlusProduct(x, y);
	}

	public override FieldElement2 SquarePlusProduct(FieldElement2 x, FieldElement2 y)
	{
		ulong[] ax = this.words;
		ulong[] xx = ((BinaryField233Element)x).words;
		ulong[] yx = ((BinaryField233Element)y).words;

		ulong[] tt = ArrayUtil2.CreateExt64();
		Sect233Field.SquareUnreduced(ax, tt);
		Sect233Field.MultiplyAdd(xx, yx, tt);

		ulong[] z = ArrayUtil2.Create64();
		Sect233Field.Reduce(tt, z);
		return new BinaryField233Element(z);
	}

	public override FieldElement2 SquareTimes(int pow)
	{
		// A pow of zero or below returns this same instance rather than a copy.
		if (pow < 1)
			return this;

		ulong[] z = ArrayUtil2.Create64();
		Sect233Field.SquareRepeated(words, pow, z);
		return new BinaryField233Element(z);
	}

	public override FieldElement2 SquareRoot()
	{
		ulong[] z = ArrayUtil2.Create64();
		Sect233Field.HalfTrace(words, z);
		return new BinaryField233Element(z);
	}

	public override bool IsResidue
	{
		get { return true; }
	}

	/// <summary>
	/// The result is the field trace bit of the element, 0 or 1.
	/// </summary>
	public override int LegendreSymbol()
	{
		return (int)Sect233Field.TraceBit(words);
	}

	public override FieldElement2 Sqrt()
	{
		ulong[] z = ArrayUtil2.Create64();
		Sect233Field.Invert(words, z);
		return new BinaryField233Element(z);
	}

	public override FieldElement2 Twice()
	{
		ulong[] z = ArrayUtil2.Create64();
		// The result comes from Sect233Field.SquareInterleaved.
		Sect233Field.SquareInterleaved(words, z);
		return new BinaryField233Element(z);
	}

	public int CoordinateSystem()
	{
		return 2;
	}

	public int FieldDegree()
	{
		return 233;
	}

	public int MiddleExponent()
	{
		return 74;
	}

	public int Exponent2()
	{
		return 0;
	}

	public int Exponent3()
	{
		return 0;
	}

	public override bool Equals(object obj)
	{
		return EqualsElement(obj as BinaryField233Element);
	}

	public override bool EqualsElement(FieldElement2 other)
	{
		return EqualsElement(other as BinaryField233Element);
	}

	public bool EqualsElement(BinaryField233Element other)
	{
		// A reference match returns early; otherwise a null or a non-233 element compares false
		// and the words are compared one by one.
		if ((object)this == (object)other)
			return true;
		if (null == other)
			return false;
		return ArrayUtil2.Eq64(words, other.words);
	}

	public override int GetHashCode()
	{
		// A fixed constant is XORed with the hash of words 0 to 3, so equal elements hash alike.
		return 2330074 ^ ArrayCopier.GetHashCode(words, 0, 4);
	}
}

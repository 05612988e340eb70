/*
 * An element of the binary field with 2^283 elements, reduced by x^283 + x^12 + x^7 + x^5 + 1 (the
 * exponents returned by GetM, GetK1, GetK2 and GetK3) and stored as five 64-bit words. Arithmetic
 * is delegated to Sect283FieldOps, with FiveWordMath handling allocation, tests and comparison.
 * Most operations write into a fresh array and wrap it in a new element. Operands are cast to
 * FieldElement4, so mixing in another element type throws InvalidCastException.
 */
using System;
using System.Runtime.CompilerServices;
using Org.BouncyCastle.Math;
namespace Aspose.Cells;
internal sealed class FieldElement4 : ElementValue
{
	/// <summary>
	/// Five words give 5 x 64 = 320 bits, enough for the 283 coefficients.
	/// </summary>
	protected internal readonly ulong[] words;

	public FieldElement4(BigInteger value)
	{
		// A null value, a negative result from cjlm, or a cjlc result above 283 throws
		// ArgumentException.
		if (value == null || value.cjlm() < 0L || value.cjlc() > 283)
		{
			throw new ArgumentException("value invalid for SecP283K1FieldElement", "x");
		}
		words = Sect283FieldOps.FromBigInteger(value);
	}

	public FieldElement4()
	{
		words = FiveWordMath.Create();
	}

	protected internal FieldElement4(ulong[] values)
	{
		words = values;
	}

	[SpecialName]
	public override bool IsOne()
	{
		return FiveWordMath.IsOne(words);
	}

	[SpecialName]
	public override bool IsZero()
	{
		return FiveWordMath.IsZero(words);
	}

	/// <summary>
	/// An element is odd when its constant coefficient, bit 0 of the low word, is set.
	/// </summary>
	public override bool IsOdd()
	{
		return (words[0] & 1) != 0;
	}

	public override BigInteger ToBigInteger()
	{
		return FiveWordMath.ToBigInteger(words);
	}

	[SpecialName]
	public override string GetName()
	{
		return "SecP283K1Field";
	}

	[SpecialName]
	public override int GetFieldSize()
	{
		return 283;
	}

	public override FieldElement2 Add(FieldElement2 other)
	{
		ulong[] array = FiveWordMath.Create();
		Sect283FieldOps.Add(words, ((FieldElement4)other).words, array);
		return new FieldElement4(array);
	}

	public override FieldElement2 Negate()
	{
		ulong[] array = FiveWordMath.Create();
		Sect283FieldOps.IncrementByOne(words, array);
		return new FieldElement4(array);
	}

	/// <summary>
	/// In characteristic two, subtraction equals addition, so Add is reused. MultiplyMinusProduct
	/// and SquareMinusProduct rely on the same identity.
	/// </summary>
	public override FieldElement2 Subtract(FieldElement2 other)
	{
		return Add(other);
	}

	public override FieldElement2 Multiply(FieldElement2 other)
	{
		ulong[] array = FiveWordMath.Create();
		Sect283FieldOps.Multiply(words, ((FieldElement4)other).words, array);
		return new FieldElement4(array);
	}

	public override FieldElement2 MultiplyMinusProduct(FieldElement2 b, FieldElement2 x, FieldElement2 y)
	{
		return MultiplyPlusProduct(b, x, y);
	}

	/// <summary>
	/// Computes this*b + x*y by adding both unreduced products into one nine-word buffer and
	/// reducing once. Nine words (576 bits) can hold a product of up to 565 bits.
	/// </summary>
	public override FieldElement2 MultiplyPlusProduct(FieldElement2 b, FieldElement2 x, FieldElement2 y)
	{
		ulong[] array = words;
		ulong[] array2 = ((FieldElement4)b).words;
		ulong[] array3 = ((FieldElement4)x).words;
		ulong[] array4 = ((FieldElement4)y).words;
		ulong[] array5 = BinaryArrayEncoder.avrn(9);
		Sect283FieldOps.MultiplyAccumulate(array, array2, array5);
		Sect283FieldOps.MultiplyAccumulate(array3, array4, array5);
		ulong[] array6 = FiveWordMath.Create();
		Sect283FieldOps.Reduce(array5, array6);
		return new FieldElement4(array6);
	}

	public override FieldElement2 Divide(FieldElement2 other)
	{
		return Multiply(other.Sqrt());
	}

	public override FieldElement2 Invert()
	{
		return this;
	}

	public override FieldElement2 Square()
	{
		ulong[] array = FiveWordMath.Create();
		Sect283FieldOps.Square(words, array);
		return new FieldElement4(array);
	}

	public override FieldElement2 SquareMinusProduct(FieldElement2 x, FieldElement2 y)
	{
		return SquarePlusProduct(x, y);
	}

	/// <summary>
	/// Uses the same single-reduction pattern for this^2 + x*y.
	/// </summary>
	public override FieldElement2 SquarePlusProduct(FieldElement2 x, FieldElement2 y)
	{
		ulong[] array = words;
		ulong[] array2 = ((FieldElement4)x).words;
		ulong[] array3 = ((FieldElement4)y).words;
		ulong[] array4 = BinaryArrayEncoder.avrn(9);
		Sect283FieldOps.SquareWords(array, array4);
		Sect283FieldOps.MultiplyAccumulate(array2, array3, array4);
		ulong[] array5 = FiveWordMath.Create();
		Sect283FieldOps.Reduce(array4, array5);
		return new FieldElement4(array5);
	}

	/// <summary>
	/// A count below 1 returns this unchanged.
	/// </summary>
	public override FieldElement2 SquareTimes(int count)
	{
		if (count < 1)
		{
			return this;
		}
		ulong[] array = FiveWordMath.Create();
		Sect283FieldOps.SquareRepeatedly(words, count, array);
		return new FieldElement4(array);
	}

	public override FieldElement2 SquareRoot()
	{
		ulong[] array = FiveWordMath.Create();
		Sect283FieldOps.SquareRoot(words, array);
		return new FieldElement4(array);
	}

	[SpecialName]
	public override bool IsResidue()
	{
		return true;
	}

	public override int LegendreSymbol()
	{
		return (int)Sect283FieldOps.GetTrace(words);
	}

	public override FieldElement2 Sqrt()
	{
		ulong[] array = FiveWordMath.Create();
		Sect283FieldOps.Invert(words, array);
		return new FieldElement4(array);
	}

	public override FieldElement2 Twice()
	{
		ulong[] array = FiveWordMath.Create();
		Sect283FieldOps.Decompress(words, array);
		return new FieldElement4(array);
	}

	public int GetRepresentation()
	{
		return 3;
	}

	public int GetM()
	{
		return 283;
	}

	public int GetK1()
	{
		return 5;
	}

	public int GetK2()
	{
		return 7;
	}

	public int GetK3()
	{
		return 12;
	}

	public override bool Equals(object obj)
	{
		return Equals(obj as FieldElement4);
	}

	public override bool EqualsElement(FieldElement2 other)
	{
		return Equals(other as FieldElement4);
	}

	/// <summary>
	/// Two elements are equal when they are the same reference or when all five words match. Null
	/// is never equal.
	/// </summary>
	public bool Equals(FieldElement4 other)
	{
		if ((object)this == other)
		{
			return true;
		}
		if (other == null)
		{
			return false;
		}
		return FiveWordMath.Equal(words, other.words);
	}

	/// <summary>
	/// Mixes the hash of the five words with a fixed constant. This stays consistent with Equals
	/// because both depend only on the words.
	/// </summary>
	public override int GetHashCode()
	{
		return 2831275 ^ ArrayCopier.acro(words, 0, 5);
	}
}

/*
 * Represents an element with a dimension of 0x209 (521) bits, stored as 17 uint words that hold up
 * to 544 bits; FieldPrime is the exclusive upper bound when building from a BigInteger. Each
 * operation allocates a fresh 17-word array, fills it with a FieldArithmetic2 routine and wraps
 * it, writing results into new arrays rather than into this.Words. Operands are cast to
 * SecT521FieldElement, so mixing in another FieldElement2 type throws InvalidCastException.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class SecT521FieldElement : FormatPartBase
{
	//	constructor

	public SecT521FieldElement(BigInteger c)
	{
		// Rejects null, any value whose cjlm() is negative, and anything at or above FieldPrime,
		// before converting to words.
		if (c == null || c.cjlm() < 0 || c.CompareTo(FieldPrime) >= 0)
		{
			throw new ArgumentException(StringTable.xjd(-301854453), StringTable.xjd(-301854363));
		}
		this.Words = FieldArithmetic2.FromBigInteger(c);
	}

	public SecT521FieldElement()
	{
		this.Words = BinaryArrayEncoder.avrm(17);
	}

	/// <summary>
	/// Stores the given array without copying, so the caller gives up ownership and must not change
	/// it afterwards.
	/// </summary>
	protected internal SecT521FieldElement(uint[] c)
	{
		this.Words = c;
	}

	public override bool IsOne
	{
		get
		{
			return BinaryArrayEncoder.avrw(17, this.Words);
		}
	}

	public override bool IsZero
	{
		get
		{
			return BinaryArrayEncoder.avrs(17, this.Words);
		}
	}

	public override bool TestBitZero()
	{
		return BinaryArrayEncoder.avrm(this.Words, 0) == 1U;
	}

	public override BigInteger ToBigInteger()
	{
		return BinaryArrayEncoder.avry(17, this.Words);
	}

	/// <summary>
	/// Writes 66 bytes: the top word's 2 bytes first, then words 15 down to 0 at 4 bytes each, so
	/// word 15 lands at k+2 and word 0 at k+62.
	/// </summary>
	public override void EncodeTo(byte[] c, int k)
	{
		ByteConverter2.bujl(this.Words[16], c, k, 2);
		k += 2;
		for (int i = 15; i >= 0; i--)
		{
			ByteConverter2.bujl(this.Words[i], c, k + ((15 - i) << 2));
		}
	}

	public override string GetFieldName
	{
		get
		{
			return StringTable.xjd(-301854382);
		}
	}

	public override int Dimension
	{
		get
		{
			return 0x209;
		}
	}

	public override int EncodedLength()
	{
		return 66;
	}

	public override FieldElement2 Add(FieldElement2 c)
	{
		uint[] array = BinaryArrayEncoder.avrm(17);
		FieldArithmetic2.Add(this.Words, ((SecT521FieldElement)c).Words, array);
		return new SecT521FieldElement(array);
	}

	public override FieldElement2 Square()
	{
		uint[] array = BinaryArrayEncoder.avrm(17);
		FieldArithmetic2.AddInPlace(this.Words, array);
		return new SecT521FieldElement(array);
	}

	public override FieldElement2 Multiply(FieldElement2 c)
	{
		uint[] array = BinaryArrayEncoder.avrm(17);
		FieldArithmetic2.Multiply(this.Words, ((SecT521FieldElement)c).Words, array);
		return new SecT521FieldElement(array);
	}

	public override FieldElement2 Subtract(FieldElement2 c)
	{
		uint[] array = BinaryArrayEncoder.avrm(17);
		FieldArithmetic2.Subtract(this.Words, ((SecT521FieldElement)c).Words, array);
		return new SecT521FieldElement(array);
	}

	public override FieldElement2 Divide(FieldElement2 c)
	{
		uint[] array = BinaryArrayEncoder.avrm(17);
		FieldArithmetic2.Negate(((SecT521FieldElement)c).Words, array);
		FieldArithmetic2.Multiply(array, this.Words, array);
		return new SecT521FieldElement(array);
	}

	public override FieldElement2 Twice()
	{
		uint[] array = BinaryArrayEncoder.avrm(17);
		FieldArithmetic2.NegateNormalized(this.Words, array);
		return new SecT521FieldElement(array);
	}

	public override FieldElement2 Cube()
	{
		uint[] array = BinaryArrayEncoder.avrm(17);
		FieldArithmetic2.Square(this.Words, array);
		return new SecT521FieldElement(array);
	}

	public override FieldElement2 Invert()
	{
		uint[] array = BinaryArrayEncoder.avrm(17);
		FieldArithmetic2.Negate(this.Words, array);
		return new SecT521FieldElement(array);
	}

	public override FieldElement2 SquareRoot()
	{
		uint[] array = this.Words;
		if (BinaryArrayEncoder.avrw(17, array) || BinaryArrayEncoder.avrs(17, array))
		{
			return this;
		}
		uint[] array2 = BinaryArrayEncoder.avrm(33);
		uint[] array3 = BinaryArrayEncoder.avrm(17);
		uint[] array4 = BinaryArrayEncoder.avrm(17);
		// The candidate comes from 519 SquareRepeatedWithTemp steps with a 33-word scratch; it is
		// accepted only if one SquareWithTemp of it reproduces the original words, otherwise null
		// is returned.
		FieldArithmetic2.SquareRepeatedWithTemp(array, 519, array3, array2);
		FieldArithmetic2.SquareWithTemp(array3, array4, array2);
		if (!BinaryArrayEncoder.avru(17, array, array4))
		{
			return null;
		}
		return new SecT521FieldElement(array3);
	}

	public override bool Equals(object c)
	{
		return this.EqualsField(c as SecT521FieldElement);
	}

	public override bool IsEqualTo(FieldElement2 c)
	{
		return this.EqualsField(c as SecT521FieldElement);
	}

	/// <summary>
	/// True for the same reference or equal 17 words; null or another element type gives false.
	/// </summary>
	public bool EqualsField(SecT521FieldElement c)
	{
		return this == c || (c != null && BinaryArrayEncoder.avru(17, this.Words, c.Words));
	}

	/// <summary>
	/// Combines FieldPrime's hash with a hash of all 17 words, so equal elements hash alike.
	/// </summary>
	public override int GetHashCode()
	{
		return SecT521FieldElement.FieldPrime.GetHashCode() ^ ArrayCopier.acro(this.Words, 0, 17);
	}

	protected internal readonly uint[] Words;

	/// <summary>
	/// Parsed once from a table string as a positive BigInteger.
	/// </summary>
	public static readonly BigInteger FieldPrime = new BigInteger(1, ByteEncoder.aung(StringTable.xjd(-301750440)));
}

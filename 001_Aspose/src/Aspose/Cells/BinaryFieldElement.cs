/*
 * Represents an element of a binary extension field as an array of 64-bit words, with bit 0 of
 * Words[0] being the bit that IsOdd tests. Addition and subtraction combine words directly.
 * Multiplication and squaring, single or repeated, go to the Handle of the shared ReductionParams,
 * and the square root goes to its Info. Every operation allocates a fresh word array of the
 * current length and wraps it with the same parameters, and none of these methods writes into an
 * existing Words array. CheckSameField tests that two operands share equal parameters, but Add and
 * Multiply only cast and do not run that test.
 */
namespace Aspose.Cells;

using System;
using System.Runtime.CompilerServices;
using Org.BouncyCastle.Math;

internal sealed class BinaryFieldElement : ElementValue
{
	/// <summary>
	/// Shared by every element derived from this one, and included in both equality and the hash
	/// code.
	/// </summary>
	private readonly ReductionParams parameters;

	internal readonly ulong[] Words;

	/// <summary>
	/// Throws ArgumentNullException for either null argument; the word array is stored as given,
	/// not copied.
	/// </summary>
	internal BinaryFieldElement(ReductionParams reduction, ulong[] words)
	{
		parameters = reduction ?? throw new ArgumentNullException(StringTable.GetString(-301831801));
		Words = words ?? throw new ArgumentNullException(StringTable.GetString(-301831684));
	}

	[SpecialName]
	public override int Degree()
	{
		return BitSetHelper.HighestSetBit(Words.Length, Words, 0);
	}

	[SpecialName]
	public override bool IsOne()
	{
		return BitSetHelper.FoldWords(Words.Length, Words, 0) != 0;
	}

	[SpecialName]
	public override bool IsZero()
	{
		return BitSetHelper.MeasureWords(Words.Length, Words, 0) != 0;
	}

	public override bool IsOdd()
	{
		return (Words[0] & 1) != 0;
	}

	public override BigInteger ToBigInteger()
	{
		return BinaryArrayEncoder.ToBigInteger(Words.Length, Words);
	}

	[SpecialName]
	public override string GetName()
	{
		return StringTable.GetString(-301831703);
	}

	[SpecialName]
	public override int GetFieldSize()
	{
		// The field size comes from the parameters' Id, not from this element's word count or
		// highest set bit.
		return GetDegree();
	}

	public static void CheckSameField(FieldElement2 first, FieldElement2 second)
	{
		// A null operand fails the pattern test as well, so null also produces the first
		// ArgumentException.
		if (!(first is BinaryFieldElement firstElement) || !(second is BinaryFieldElement secondElement))
		{
			throw new ArgumentException(StringTable.GetString(-301831705));
		}
		if (!ReductionParams.AreEqual(firstElement.parameters, secondElement.parameters))
		{
			throw new ArgumentException(StringTable.GetString(-301831904));
		}
	}

	public override FieldElement2 Add(FieldElement2 other)
	{
		// The cast throws InvalidCastException for any other element type. The length comes from
		// this element, so the other operand must have at least as many words.
		BinaryFieldElement element = (BinaryFieldElement)other;
		int length = Words.Length;
		ulong[] result = BitSetHelper.CreateWords(length);
		BitSetHelper.CombineWords(length, Words, 0, element.Words, 0, result, 0);
		return new BinaryFieldElement(parameters, result);
	}

	public override FieldElement2 Negate()
	{
		ulong[] result = BitSetHelper.CreateWords(Words.Length);
		BitSetHelper.CopyWords(Words.Length, Words, 0, result, 0);
		result[0] ^= 1uL;
		return new BinaryFieldElement(parameters, result);
	}

	public override FieldElement2 Subtract(FieldElement2 other)
	{
		return Add(other);
	}

	public override FieldElement2 Multiply(FieldElement2 other)
	{
		BinaryFieldElement element = (BinaryFieldElement)other;
		ulong[] result = BitSetHelper.CreateWords(Words.Length);
		parameters.Handle.Multiply(Words, 0, element.Words, 0, result, 0);
		return new BinaryFieldElement(parameters, result);
	}

	public override FieldElement2 MultiplyMinusProduct(FieldElement2 other, FieldElement2 x, FieldElement2 y)
	{
		return MultiplyPlusProduct(other, x, y);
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
		ulong[] result = BitSetHelper.CreateWords(Words.Length);
		parameters.Handle.Square(Words, 0, result, 0);
		return new BinaryFieldElement(parameters, result);
	}

	public override FieldElement2 SquareMinusProduct(FieldElement2 x, FieldElement2 y)
	{
		return SquarePlusProduct(x, y);
	}

	public override FieldElement2 SquareTimes(int count)
	{
		// A count of zero or less returns this instance unchanged, with no allocation.
		if (count < 1)
		{
			return this;
		}
		ulong[] result = BitSetHelper.CreateWords(Words.Length);
		// This overload of Square takes the count, so all the squarings happen in a single call.
		parameters.Handle.Square(Words, 0, count, result, 0);
		return new BinaryFieldElement(parameters, result);
	}

	public override FieldElement2 Sqrt()
	{
		// Elements whose highest set bit is at position 1 or lower are returned as they are.
		if (Degree() <= 1)
		{
			return this;
		}
		ulong[] result = BitSetHelper.CreateWords(Words.Length);
		parameters.Info.Apply(Words, 0, result, 0);
		return new BinaryFieldElement(parameters, result);
	}

	public override FieldElement2 Twice()
	{
		if (Degree() <= 1)
		{
			return this;
		}
		// Squares GetDegree() - 1 times; for example, parameters with Id 163 give 162 repeated
		// squarings.
		return SquareTimes(GetDegree() - 1);
	}

	public int TermCount()
	{
		// One entry in Parts gives 2, and any other count gives 3.
		if (parameters.Parts.Length != 1)
		{
			return 3;
		}
		return 2;
	}

	public int GetDegree()
	{
		return parameters.Id;
	}

	public int GetReductionTerm1()
	{
		return parameters.FirstValue();
	}

	public int GetReductionTerm2()
	{
		return parameters.SecondValue();
	}

	public int GetReductionTerm3()
	{
		return parameters.ThirdValue();
	}

	public override bool Equals(object obj)
	{
		return obj is BinaryFieldElement other && EqualsElement(other);
	}

	public bool EqualsElement(BinaryFieldElement other)
	{
		// A reference-equal element short-circuits before the parameters or words are compared.
		if (this == other)
		{
			return true;
		}
		// The conditions short-circuit in order: equal parameters, then equal word counts, then a
		// non-zero result from ReduceWords over the two arrays.
		return ReductionParams.AreEqual(parameters, other.parameters) && Words.Length == other.Words.Length && BitSetHelper.ReduceWords(Words.Length, Words, 0, other.Words, 0) != 0;
	}

	public override int GetHashCode()
	{
		// The hash XORs the word-array hash with the parameter hash, so both fields that Equals
		// checks contribute to it.
		return ArrayCopier.HashCode(Words) ^ ReductionParams.HashOf(parameters);
	}
}

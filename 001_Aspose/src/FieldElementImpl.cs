/*
 * Represents an element of a prime field as eight 32-bit words. The arithmetic methods delegate to
 * FieldOps and write into a freshly allocated array, which they wrap in a new instance. The
 * BigInteger constructor checks the range against Prime before converting, and equality and
 * hashing compare the word arrays.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class FieldElementImpl : FormatPartBase
{
	/// <summary>
	/// The uint[] constructor wraps the caller's array without copying it, so later writes to that
	/// array change this element.
	/// </summary>
	protected internal readonly uint[] Words;

	public FieldElementImpl(BigInteger x)
	{
		// Accepts only 0 <= x < Prime: null, a value whose cjlm() is negative, or a value at or
		// above Prime throws ArgumentException.
		if (x == null || x.cjlm() < 0 || x.CompareTo(Prime) >= 0)
		{
			throw new ArgumentException(StringTable.xjd(-301854595), StringTable.xjd(-301854641));
		}
		Words = FieldOps.FromBigInteger(x);
	}

	public FieldElementImpl()
	{
		Words = ArrayUtil2.bajz();
	}

	protected internal FieldElementImpl(uint[] x)
	{
		Words = x;
	}

	public static readonly BigInteger Prime = new BigInteger(1, ByteEncoder.DecodeHexText(StringTable.xjd(-301748950)));

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsZero()
	{
		return ArrayUtil2.baka(Words);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsOne()
	{
		return ArrayUtil2.bajz(Words);
	}

	public override bool IsOdd()
	{
		return ArrayUtil2.bajz(Words, 0) == 1u;
	}

	public override BigInteger ToBigInteger()
	{
		return ArrayUtil2.bakb(Words);
	}

	/// <summary>
	/// Writes 32 bytes, highest-indexed word first: word 7 lands at off, word 6 at off+4, down to
	/// word 0 at off+28, so the caller must supply that much room.
	/// </summary>
	public override void EncodeTo(byte[] bytes, int off)
	{
		for (int num = 7; num >= 0; num--)
		{
			ByteConverter2.bujl(Words[num], bytes, off + (7 - num << 2));
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetName()
	{
		return StringTable.xjd(-301854652);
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

	public override FieldElement2 Add(FieldElement2 b)
	{
		uint[] z = ArrayUtil2.bajz();
		// Casting b throws InvalidCastException if it comes from another field element type.
		FieldOps.Add(Words, ((FieldElementImpl)b).Words, z);
		return new FieldElementImpl(z);
	}

	public override FieldElement2 Negate()
	{
		uint[] z = ArrayUtil2.bajz();
		FieldOps.AddOne(Words, z);
		return new FieldElementImpl(z);
	}

	public override FieldElement2 Subtract(FieldElement2 b)
	{
		uint[] z = ArrayUtil2.bajz();
		FieldOps.Multiply3(Words, ((FieldElementImpl)b).Words, z);
		return new FieldElementImpl(z);
	}

	public override FieldElement2 Multiply(FieldElement2 b)
	{
		uint[] z = ArrayUtil2.bajz();
		FieldOps.Multiply(Words, ((FieldElementImpl)b).Words, z);
		return new FieldElementImpl(z);
	}

	public override FieldElement2 Divide(FieldElement2 b)
	{
		// Applies FieldOps.Inv to the divisor into z, then multiplies z by this element in place.
		uint[] z = ArrayUtil2.bajz();
		FieldOps.Inv(((FieldElementImpl)b).Words, z);
		FieldOps.Multiply(z, Words, z);
		return new FieldElementImpl(z);
	}

	public override FieldElement2 Invert()
	{
		uint[] z = ArrayUtil2.bajz();
		FieldOps.Negate(Words, z);
		return new FieldElementImpl(z);
	}

	public override FieldElement2 Square()
	{
		uint[] z = ArrayUtil2.bajz();
		FieldOps.Square(Words, z);
		return new FieldElementImpl(z);
	}

	public override FieldElement2 Sqrt()
	{
		uint[] z = ArrayUtil2.bajz();
		FieldOps.Inv(Words, z);
		return new FieldElementImpl(z);
	}

	/// <summary>
	/// Returns this unchanged when Words pass baka or the one-argument bajz test. Otherwise it runs
	/// a fixed chain of SquareInto, SquareNInto and MultiplyAddToExt steps over temporaries, with
	/// temp as shared scratch space.
	/// </summary>
	public override FieldElement2 Twice()
	{
		uint[] value = Words;
		if (ArrayUtil2.baka(value) || ArrayUtil2.bajz(value))
		{
			return this;
		}
		uint[] temp = ArrayUtil2.baka();
		uint[] t1 = ArrayUtil2.bajz();
		FieldOps.SquareInto(value, t1, temp);
		FieldOps.MultiplyAddToExt(t1, value, t1, temp);
		uint[] t2 = ArrayUtil2.bajz();
		FieldOps.SquareInto(t1, t2, temp);
		FieldOps.MultiplyAddToExt(t2, value, t2, temp);
		uint[] t3 = ArrayUtil2.bajz();
		FieldOps.SquareNInto(t2, 3, t3, temp);
		FieldOps.MultiplyAddToExt(t3, t2, t3, temp);
		FieldOps.SquareNInto(t3, 3, t3, temp);
		FieldOps.MultiplyAddToExt(t3, t2, t3, temp);
		FieldOps.SquareNInto(t3, 2, t3, temp);
		FieldOps.MultiplyAddToExt(t3, t1, t3, temp);
		uint[] t4 = ArrayUtil2.bajz();
		FieldOps.SquareNInto(t3, 11, t4, temp);
		FieldOps.MultiplyAddToExt(t4, t3, t4, temp);
		FieldOps.SquareNInto(t4, 22, t3, temp);
		FieldOps.MultiplyAddToExt(t3, t4, t3, temp);
		uint[] t5 = ArrayUtil2.bajz();
		FieldOps.SquareNInto(t3, 44, t5, temp);
		FieldOps.MultiplyAddToExt(t5, t3, t5, temp);
		uint[] t6 = ArrayUtil2.bajz();
		FieldOps.SquareNInto(t5, 88, t6, temp);
		FieldOps.MultiplyAddToExt(t6, t5, t6, temp);
		FieldOps.SquareNInto(t6, 44, t5, temp);
		FieldOps.MultiplyAddToExt(t5, t3, t5, temp);
		FieldOps.SquareNInto(t5, 3, t3, temp);
		FieldOps.MultiplyAddToExt(t3, t2, t3, temp);
		FieldOps.SquareNInto(t3, 23, t3, temp);
		FieldOps.MultiplyAddToExt(t3, t4, t3, temp);
		FieldOps.SquareNInto(t3, 6, t3, temp);
		FieldOps.MultiplyAddToExt(t3, t1, t3, temp);
		FieldOps.SquareNInto(t3, 2, t3, temp);
		// The candidate in t3 is passed through SquareInto and compared with the input word for
		// word; a mismatch returns null, and a match wraps t3.
		FieldOps.SquareInto(t3, t1, temp);
		if (!ArrayUtil2.bakd(value, t1))
		{
			return null;
		}
		return new FieldElementImpl(t3);
	}

	public override bool Equals(object obj)
	{
		return IsSameAs(obj as FieldElementImpl);
	}

	public override bool EqualsElement(FieldElement2 b)
	{
		return IsSameAs(b as FieldElementImpl);
	}

	/// <summary>
	/// The same reference is equal and null is not; otherwise the word arrays are compared with
	/// bakd.
	/// </summary>
	public bool IsSameAs(FieldElementImpl b)
	{
		if ((object)this == b)
		{
			return true;
		}
		if (b == null)
		{
			return false;
		}
		return ArrayUtil2.bakd(Words, b.Words);
	}

	/// <summary>
	/// Mixes Prime's hash with a hash over words 0-7, so equal word arrays give equal hashes.
	/// </summary>
	public override int GetHashCode()
	{
		return Prime.GetHashCode() ^ ArrayCopier.acro(Words, 0, 8);
	}
}

/*
 * Represents an element of the field named "SecP192K1Field" as six 32-bit limbs and implements its
 * arithmetic through calls on god and kbc. Each operation writes into a separate buffer from
 * kbc.bwuc() and wraps that buffer in a new element. Sqrt builds a candidate through a fixed chain
 * of these calls and confirms it by squaring.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class P192FieldElement : FormatPartBase
{
	protected internal readonly uint[] Limbs;

	public P192FieldElement(BigInteger c)
	{
		// Rejects null and any value not strictly below Modulus, so an element built from a
		// BigInteger starts reduced.
		if (c == null || c.cjlm() < 0 || c.CompareTo(P192FieldElement.Modulus) >= 0)
		{
			throw new ArgumentException("value invalid for SecP192K1FieldElement", "x");
		}
		this.Limbs = god.bdbb(c);
	}

	public P192FieldElement()
	{
		this.Limbs = kbc.bwuc();
	}

	/// <summary>
	/// Keeps the given array itself, so callers must hand over a buffer they will not write to
	/// again.
	/// </summary>
	protected internal P192FieldElement(uint[] c)
	{
		this.Limbs = c;
	}

	public static readonly BigInteger Modulus = new BigInteger(1, ByteEncoder.aung("fffffffffffffffffffffffffffffffffffffffeffffee37"));

	public override bool IsZero()
	{
		return kbc.bwud(this.Limbs);
	}

	public override bool IsOne()
	{
		return kbc.bwuc(this.Limbs);
	}

	public override bool IsOdd()
	{
		return kbc.bwuc(this.Limbs, 0) == 1U;
	}

	public override BigInteger ToBigInteger()
	{
		return kbc.bwue(this.Limbs);
	}

	public override void EncodeTo(byte[] c, int e)
	{
		// Limb 5 lands at offset e and limb 0 at e + 20, because (5 − i) << 2 gives 0, 4, …, 20;
		// 24 bytes are written in total.
		for (int i = 5; i >= 0; i--)
		{
			ByteConverter2.bujl(this.Limbs[i], c, e + (5 - i << 2));
		}
	}

	public override string GetFieldName()
	{
		return "SecP192K1Field";
	}

	public override int GetFieldSize()
	{
		return 192;
	}

	public override int GetByteLength()
	{
		return 24;
	}

	public override FieldElement2 Add(FieldElement2 c)
	{
		uint[] array = kbc.bwuc();
		god.bdbb(this.Limbs, ((P192FieldElement)c).Limbs, array);
		return new P192FieldElement(array);
	}

	public override FieldElement2 Twice()
	{
		uint[] array = kbc.bwuc();
		god.bdbb(this.Limbs, array);
		return new P192FieldElement(array);
	}

	public override FieldElement2 Subtract(FieldElement2 c)
	{
		uint[] array = kbc.bwuc();
		god.bdbf(this.Limbs, ((P192FieldElement)c).Limbs, array);
		return new P192FieldElement(array);
	}

	public override FieldElement2 Multiply(FieldElement2 c)
	{
		uint[] array = kbc.bwuc();
		god.bdbd(this.Limbs, ((P192FieldElement)c).Limbs, array);
		return new P192FieldElement(array);
	}

	public override FieldElement2 Divide(FieldElement2 c)
	{
		uint[] array = kbc.bwuc();
		god.bdbd(((P192FieldElement)c).Limbs, array);
		god.bdbd(array, this.Limbs, array);
		return new P192FieldElement(array);
	}

	public override FieldElement2 Invert()
	{
		uint[] array = kbc.bwuc();
		god.bdbe(this.Limbs, array);
		return new P192FieldElement(array);
	}

	public override FieldElement2 Square()
	{
		uint[] array = kbc.bwuc();
		god.bdbg(this.Limbs, array);
		return new P192FieldElement(array);
	}

	public override FieldElement2 Negate()
	{
		uint[] array = kbc.bwuc();
		god.bdbd(this.Limbs, array);
		return new P192FieldElement(array);
	}

	public override FieldElement2 Sqrt()
	{
		uint[] x1 = this.Limbs;
		// Zero and one are their own square roots, so they return this unchanged.
		if (kbc.bwud(x1) || kbc.bwuc(x1))
		{
			return this;
		}
		uint[] x2 = kbc.bwuc();
		god.bdbg(x1, x2);
		god.bdbd(x2, x1, x2);
		uint[] x3 = kbc.bwuc();
		god.bdbg(x2, x3);
		god.bdbd(x3, x1, x3);
		uint[] x6 = kbc.bwuc();
		god.bdbb(x3, 3, x6);
		god.bdbd(x6, x3, x6);
		uint[] x8 = kbc.bwuc();
		god.bdbb(x6, 2, x8);
		god.bdbd(x8, x2, x8);
		// Buffers are reused once their earlier value is no longer read (x2 after its last use in
		// building x8), so these steps cannot be reordered freely.
		uint[] x16 = x2;
		god.bdbb(x8, 8, x16);
		god.bdbd(x16, x8, x16);
		uint[] x19 = x8;
		god.bdbb(x16, 3, x19);
		god.bdbd(x19, x3, x19);
		uint[] x35 = kbc.bwuc();
		god.bdbb(x19, 16, x35);
		god.bdbd(x35, x16, x35);
		uint[] x70 = x16;
		god.bdbb(x35, 35, x70);
		god.bdbd(x70, x35, x70);
		uint[] x140 = x35;
		god.bdbb(x70, 70, x140);
		god.bdbd(x140, x70, x140);
		uint[] x159 = x70;
		god.bdbb(x140, 19, x159);
		god.bdbd(x159, x19, x159);
		uint[] result = kbc.bwuc();
		god.bdbb(x159, 20, result);
		god.bdbd(result, x19, result);
		god.bdbb(result, 4, result);
		god.bdbd(result, x3, result);
		god.bdbb(result, 6, result);
		god.bdbd(result, x3, result);
		god.bdbg(result, result);
		uint[] check = x3;
		// The candidate is squared with the same routine Square uses and compared with the input;
		// a mismatch means no square root exists, and null is returned.
		god.bdbg(result, check);
		if (!kbc.bwuf(x1, check))
		{
			return null;
		}
		return new P192FieldElement(result);
	}

	public override bool Equals(object c)
	{
		return this.EqualsElement(c as P192FieldElement);
	}

	public override bool IsEqualTo(FieldElement2 c)
	{
		return this.EqualsElement(c as P192FieldElement);
	}

	public bool EqualsElement(P192FieldElement c)
	{
		return this == c || (c != null && kbc.bwuf(this.Limbs, c.Limbs));
	}

	public override int GetHashCode()
	{
		// Combines the modulus hash with a hash over all six limbs, so elements that compare equal
		// limb by limb hash alike.
		return P192FieldElement.Modulus.GetHashCode() ^ ArrayCopier.acro(this.Limbs, 0, 6);
	}
}

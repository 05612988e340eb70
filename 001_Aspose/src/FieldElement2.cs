/*
 * Abstract base for finite field elements: subclasses supply the arithmetic, the field size and a
 * BigInteger value, and the base derives equality, hashing, hexadecimal text and a fixed-width
 * byte encoding from that value. The virtual fused helpers are composed from Multiply, Add,
 * Subtract and Square.
 */
using Org.BouncyCastle.Math;

internal abstract class FieldElement2
{
	public abstract BigInteger ToBigInteger();

	public abstract string GetName();

	public abstract int GetFieldSize();

	public abstract FieldElement2 Add(FieldElement2 other);

	public abstract FieldElement2 Negate();

	public abstract FieldElement2 Subtract(FieldElement2 other);

	public abstract FieldElement2 Multiply(FieldElement2 other);

	public abstract FieldElement2 Divide(FieldElement2 other);

	public abstract FieldElement2 Invert();

	public abstract FieldElement2 Square();

	public abstract FieldElement2 Sqrt();

	public abstract FieldElement2 Twice();

	public virtual int Degree()
	{
		return ToBigInteger().cjlc();
	}

	public virtual bool IsOne()
	{
		// True exactly when Degree(), the cjlc of the value, equals 1.
		return Degree() == 1;
	}

	public virtual bool IsZero()
	{
		return ToBigInteger().cjlm() == 0;
	}

	public virtual FieldElement2 MultiplyMinusProduct(FieldElement2 b, FieldElement2 x, FieldElement2 y)
	{
		// Computes this*b - x*y from two products and one subtraction.
		return Multiply(b).Subtract(x.Multiply(y));
	}

	public virtual FieldElement2 MultiplyPlusProduct(FieldElement2 b, FieldElement2 x, FieldElement2 y)
	{
		return Multiply(b).Add(x.Multiply(y));
	}

	public virtual FieldElement2 SquareMinusProduct(FieldElement2 x, FieldElement2 y)
	{
		return Square().Subtract(x.Multiply(y));
	}

	public virtual FieldElement2 SquarePlusProduct(FieldElement2 x, FieldElement2 y)
	{
		return Square().Add(x.Multiply(y));
	}

	/// <summary>
	/// Squares count times, giving this to the power 2^count, e.g. count 3 gives this^8; zero or a
	/// negative count returns this unchanged.
	/// </summary>
	public virtual FieldElement2 SquareTimes(int count)
	{
		FieldElement2 result = this;
		for (int i = 0; i < count; i++)
		{
			result = result.Square();
		}
		return result;
	}

	public virtual bool IsOdd()
	{
		return ToBigInteger().cjlh(0);
	}

	public override bool Equals(object obj)
	{
		return EqualsElement(obj as FieldElement2);
	}

	public virtual bool EqualsElement(FieldElement2 other)
	{
		// Same reference is equal, null is not, otherwise only the BigInteger values are compared,
		// so the subclass type does not matter.
		if ((object)this == other)
		{
			return true;
		}
		if (other == null)
		{
			return false;
		}
		return ToBigInteger().Equals(other.ToBigInteger());
	}

	public override int GetHashCode()
	{
		return ToBigInteger().GetHashCode();
	}

	public override string ToString()
	{
		return ToBigInteger().cjlf(16);
	}

	public virtual byte[] GetEncoded()
	{
		byte[] array = new byte[GetByteLength()];
		EncodeTo(array, 0);
		return array;
	}

	public virtual int GetByteLength()
	{
		// Rounds the field size up to whole bytes, e.g. 233 bits gives (233 + 7) / 8 = 30.
		return (GetFieldSize() + 7) / 8;
	}

	public virtual void EncodeTo(byte[] buffer, int offset)
	{
		// Writes exactly GetByteLength() bytes starting at offset, so buffer needs that much room
		// past offset.
		BigIntegerGenerator.ToBytesInto(ToBigInteger(), buffer, offset, GetByteLength());
	}
}

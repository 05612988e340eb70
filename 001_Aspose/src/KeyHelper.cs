/*
 * Thin accessors for field sizes, plus a converter that renders a BigInteger as an unsigned
 * big-endian byte array of an exact length.
 */
using System;
using Org.BouncyCastle.Math;

internal abstract class KeyHelper
{
	protected KeyHelper()
	{
	}

	public static int GetFieldSize(FieldElement2 element)
	{
		return element.GetFieldSize();
	}

	public static int GetDomainSize(Curve curve)
	{
		return curve.GetFieldSize();
	}

	public static byte[] ToFixedLengthBytes(BigInteger value, int length)
	{
		byte[] array = value.ToByteArrayUnsigned();
		// Longer results keep only their trailing, least significant bytes; shorter ones are
		// left-padded with zeros, so 0x0102 at length 4 gives 00 00 01 02.
		if (length < array.Length)
		{
			byte[] array2 = new byte[length];
			Array.Copy(array, array.Length - array2.Length, array2, 0, array2.Length);
			return array2;
		}
		if (length > array.Length)
		{
			byte[] array3 = new byte[length];
			Array.Copy(array, 0, array3, array3.Length - array.Length, array.Length);
			return array3;
		}
		return array;
	}
}

/*
 * Helpers for numbers held as nine 64-bit limbs, least significant limb first: limb 0 is compared
 * with 1 in IsOne and written last in ToBigInteger. Create gives one value and CreateWide gives 18
 * limbs, twice the width. Callers must pass arrays with at least nine elements (or nine from each
 * offset in CopyAt), since no lengths are checked.
 */
using Org.BouncyCastle.Math;
internal static class NineLimbField
{
	public static void Copy(ulong[] source, ulong[] target)
	{
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		target[3] = source[3];
		target[4] = source[4];
		target[5] = source[5];
		target[6] = source[6];
		target[7] = source[7];
		target[8] = source[8];
	}

	public static void CopyAt(ulong[] source, int sourceOffset, ulong[] target, int targetOffset)
	{
		target[targetOffset] = source[sourceOffset];
		target[targetOffset + 1] = source[sourceOffset + 1];
		target[targetOffset + 2] = source[sourceOffset + 2];
		target[targetOffset + 3] = source[sourceOffset + 3];
		target[targetOffset + 4] = source[sourceOffset + 4];
		target[targetOffset + 5] = source[sourceOffset + 5];
		target[targetOffset + 6] = source[sourceOffset + 6];
		target[targetOffset + 7] = source[sourceOffset + 7];
		target[targetOffset + 8] = source[sourceOffset + 8];
	}

	public static ulong[] Create()
	{
		return new ulong[9];
	}

	public static ulong[] CreateWide()
	{
		return new ulong[18];
	}

	public static bool IsEqual(ulong[] left, ulong[] right)
	{
		// Compares from the most significant limb down and stops at the first difference.
		for (int i = 8; i >= 0; i--)
		{
			if (left[i] != right[i])
			{
				return false;
			}
		}
		return true;
	}

	public static bool IsOne(ulong[] value)
	{
		if (value[0] != 1)
		{
			return false;
		}
		for (int i = 1; i < 9; i++)
		{
			if (value[i] != 0)
			{
				return false;
			}
		}
		return true;
	}

	public static bool IsZero(ulong[] value)
	{
		for (int i = 0; i < 9; i++)
		{
			if (value[i] != 0)
			{
				return false;
			}
		}
		return true;
	}

	public static BigInteger ToBigInteger(ulong[] value)
	{
		// 72 bytes is nine limbs of 8 bytes each, laid out big-endian.
		byte[] array = new byte[72];
		for (int i = 0; i < 9; i++)
		{
			ulong num = value[i];
			// Zero limbs are skipped because the fresh array is already zero.
			if (num != 0)
			{
				// The shift binds looser than the subtraction, so the offset is (8 - i) * 8; for
				// example, i = 0 writes bytes 64–71, the least significant end.
				ByteConverter2.UInt64ToBigEndian(num, array, 8 - i << 3);
			}
		}
		// Sign 1 reads the bytes as a non-negative magnitude.
		return new BigInteger(1, array);
	}
}

/// <summary>
/// EncodeLength writes a count byte n followed by the n big-endian bytes of l, using at least one
/// byte: 300 gives {2, 0x01, 0x2C} and 0 gives {1, 0}. EncodeLengthReversed gives {0x01, 0x2C, 2},
/// with the count last. The other helpers join a bit count (length*8) with the data through acrt,
/// and take the whole array when length equals its size.
/// </summary>
internal sealed class LengthEncoder
{
	public LengthEncoder()
	{
	}

	internal static byte[] EncodeLength(long l)
	{
		byte n = 1;
		long num = l;
		while ((num >>= 8) != 0L)
		{
			n++;
		}

		byte[] array = new byte[n + 1];
		array[0] = n;
		for (int i = 1; i <= n; i++)
		{
			array[i] = (byte)(l >> 8 * (n - i));
		}

		return array;
	}

	internal static byte[] EncodeLengthReversed(long l)
	{
		byte n = 1;
		long num = l;
		while ((num >>= 8) != 0L)
		{
			n++;
		}

		byte[] array = new byte[n + 1];
		array[n] = n;
		for (int i = 0; i < n; i++)
		{
			array[i] = (byte)(l >> 8 * (n - i - 1));
		}

		return array;
	}

	internal static byte[] EncodeByteWithLength(byte b)
	{
		return ArrayCopier.acrt(LengthEncoder.EncodeLength(8L), new byte[]
		{
			b
		});
	}

	internal static byte[] EncodeBytesWithLength(byte[] bytes, int offset, int length)
	{
		if (bytes.Length == length)
		{
			return ArrayCopier.acrt(LengthEncoder.EncodeLength((long)(length * 8)), bytes);
		}

		return ArrayCopier.acrt(LengthEncoder.EncodeLength((long)(length * 8)), ArrayCopier.acrq(bytes, offset, offset + length));
	}
}

/*
 * Byte-array helpers for stripping leading zero bytes, left-padding with zeros to a fixed length,
 * and passing bytes through an IByteTransform.
 */
using System;

internal sealed class ByteArrayHelper
{
	/// <summary>
	/// The array must be non-empty, because the first byte is read before any length check. For
	/// [0,0,5,7] the loop stops with num at 3, and the decrement gives 2, so [5,7] is returned. An
	/// all-zero array keeps its last zero byte, so [0,0,0] becomes [0].
	/// </summary>
	public static byte[] TrimLeadingZeros(byte[] bytes)
	{
		int num = 0;
		while (true)
		{
			int current = num;
			num++;
			if (bytes[current] != 0)
			{
				break;
			}
			if (num >= bytes.Length)
			{
				break;
			}
		}
		// num ends one past the first non-zero byte, so the decrement turns it into the count of
		// leading zeros to drop.
		num--;
		if (num > 0)
		{
			byte[] array = new byte[bytes.Length - num];
			Buffer.BlockCopy(bytes, num, array, 0, array.Length);
			return array;
		}
		// With no leading zeros the same array instance is returned, not a copy.
		return bytes;
	}

	/// <summary>
	/// Right-aligns the input in a new zeroed array, so [5,7] padded to 4 gives [0,0,5,7]. If the
	/// input is longer than length, the destination offset is negative and Buffer.BlockCopy throws.
	/// </summary>
	public static byte[] PadLeft(byte[] bytes, int length)
	{
		byte[] array = new byte[length];
		Buffer.BlockCopy(bytes, 0, array, array.Length - bytes.Length, bytes.Length);
		return array;
	}

	public static byte[] TransformBytes(IByteTransform transform, byte[] bytes)
	{
		return transform.Transform(bytes);
	}
}

/*
 * Accepts a byte array only if Normalize leaves 4 or 16 bytes; any other length throws.
 */
using System;
using System.Diagnostics;

internal readonly struct KeyBlob
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly byte[] data;

	private KeyBlob(byte[] c)
	{
		data = c;
	}

	internal static KeyBlob FromBytes(byte[] c)
	{
		byte[] array = Normalize(c);
		int num = array.Length;
		switch (num)
		{
		case 4:
		case 16:
			return new KeyBlob(array);
		default:
			throw new ProcessingException2(StringTable.xjd(-301839725) + num);
		}
	}

	internal byte[] ToBytes()
	{
		return data;
	}

	/// <summary>
	/// When PathUtil.bpsm matches, only bytes 12 to 15 are kept.
	/// </summary>
	private static byte[] Normalize(byte[] c)
	{
		if (!PathUtil.bpsm(c))
		{
			return c;
		}
		byte[] array = new byte[4];
		Array.Copy(c, 12, array, 0, 4);
		return array;
	}
}

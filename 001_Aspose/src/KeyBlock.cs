/*
 * Holds exactly 32 bytes, taken from a whole array, from an array at an offset, or read from a
 * stream, and hands them back out through CopyTo or Clone.
 */
using System;

internal sealed class KeyBlock : FlagOperand
{
	public static readonly int Size = 32;

	private readonly byte[] data = new byte[Size];

	public KeyBlock(byte[] source)
		: this(ValidateLength(source), 0)
	{
	}

	public KeyBlock(byte[] source, int offset)
		: base(false)
	{
		Array.Copy(source, offset, data, 0, Size);
	}

	public KeyBlock(System.IO.Stream stream)
		: base(false)
	{
		// A short read throws instead of leaving zero bytes at the end of the block.
		if (Size != StreamUtil.axgd(stream, data))
		{
			throw new System.IO.EndOfStreamException(StringTable.xjd(-301845757));
		}
	}

	public void CopyTo(byte[] target, int offset)
	{
		Array.Copy(data, 0, target, offset, Size);
	}

	public byte[] Clone()
	{
		return ArrayCopier.acrp(data);
	}

	private static byte[] ValidateLength(byte[] source)
	{
		if (source.Length != Size)
		{
			throw new ArgumentException(StringTable.xjd(-301850025) + Size.ToString(), StringTable.xjd(-301845674));
		}
		return source;
	}
}

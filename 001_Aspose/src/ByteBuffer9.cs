/*
 * Keeps a private byte array of fixed length, at least one, as cipher parameters, reached only
 * through copy, compare and clone calls.
 */
using System;

internal class ByteBuffer9 : CipherParameters
{
	private readonly byte[] data;

	private ByteBuffer9(int length)
	{
		if (length < 1)
		{
			throw new ArgumentOutOfRangeException("val");
		}
		data = new byte[length];
	}

	public void CopyFrom(byte[] source, int offset, int count)
	{
		ArrayCopier.CopyInto<byte>(data, source, offset, count);
	}

	public void CopyTo(byte[] target, int offset, int count)
	{
		// Only a count equal to the full buffer length is accepted, so partial copies out throw.
		if (data.Length != count)
		{
			throw new ArgumentOutOfRangeException("val");
		}
		Array.Copy(data, 0, target, offset, count);
	}

	public int GetLength()
	{
		return data.Length;
	}

	internal bool ContentEquals(byte[] other)
	{
		return ArrayCopier.AreEqual(data, other);
	}

	public ByteBuffer9 Clone()
	{
		ByteBuffer9 copy = new ByteBuffer9(data.Length);
		ArrayCopier.CopyAll<byte>(data, copy.data);
		return copy;
	}
}

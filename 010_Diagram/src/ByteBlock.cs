/*
 * Copies an 8-byte slice of a source array, starting at the offset, into its own buffer.
 */
using System;

internal sealed class ByteBlock
{
	private byte[] block;

	public ByteBlock(byte[] data, int offset)
	{
		block = new byte[8];
		Array.Copy(data, offset, GetBlock(), 0, 8);
	}

	public byte[] GetBlock()
	{
		return block;
	}
}

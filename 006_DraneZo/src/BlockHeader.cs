/*
 * Parses a block header made of a format byte, which must be 3, and three 24-bit big-endian
 * values. It requires start ≤ end ≤ data length.
 */
using System;

internal sealed class BlockHeader
{
	public byte Format;

	public int Size;

	public int StartOffset;

	public int EndOffset;

	public BlockHeader(byte[] data)
	{
		Format = data[0];
		if (Format != 3)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580591793));
		}
		// Example: bytes 00 01 02 give 258. The data needs at least 10 bytes.
		Size = ((int)data[1] << 16) | ((int)data[2] << 8) | data[3];
		StartOffset = ((int)data[4] << 16) | ((int)data[5] << 8) | data[6];
		EndOffset = ((int)data[7] << 16) | ((int)data[8] << 8) | data[9];
		if (StartOffset > EndOffset)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580594553));
		}
		if (EndOffset > data.Length)
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1580594624));
		}
	}
}

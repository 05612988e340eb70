/*
 * Immutable pairing of a byte array with a 32-bit unsigned value.
 */
using System;

internal sealed class ByteBlob2
{
	internal readonly Byte[] Data;

	internal readonly UInt32 Value;

	internal ByteBlob2(Byte[] c, UInt32 e)
	{
		Data = c;
		Value = e;
	}
}

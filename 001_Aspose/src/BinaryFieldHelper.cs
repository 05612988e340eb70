/*
 * Static wrappers that read and write unsigned 16-, 32- and 64-bit values and ulong arrays at a
 * byte offset, each passing straight to a ByteConverter2 overload, so byte order is whatever those
 * overloads use.
 */
using System;

static class BinaryFieldHelper
{

	internal static void WriteUInt16(byte[] b, int start, ushort v)
	{
		ByteConverter2.bujl (v, b, start);
	}

	/// <summary>
	/// The value read is ANDed with the mask v before narrowing to ushort; for example, mask 0x00FF
	/// keeps only the low byte.
	/// </summary>
	internal static ushort ReadMaskedUInt16(byte[] b, int start, int v)
	{
		return (ushort)(ByteConverter2.bujl(b, start) & v);
	}

	internal static uint ReadUInt32 (byte[] b, int start)
	{
		return ByteConverter2.bujo (b, start);
	}

	internal static void WriteUInt64(byte[] b, int start, ulong v)
	{
		ByteConverter2.bujl (v, b, start);
	}

	internal static void WriteUInt64Array(byte[] b, int start, ulong[] v, int offset, int length)
	{
		ByteConverter2.bujl (v, offset, length, b, start);
	}

	internal static ulong ReadUInt64 (byte[] b, int start)
	{
		return ByteConverter2.bujt (b, start);
	}

	internal static void ReadUInt64Array(byte[] b, int start, ulong[] v, int offset, int length)
	{
		ByteConverter2.bujl (b, start, v, offset, length);
	}

	internal static ushort RotateLeft16(ushort bits, int howmany)
	{
		return (ushort)(BitOperations.Reverse ((uint)bits) >> (32 - howmany));
	}
}

/*
 * Fluent builder that appends integers, booleans, repeated bytes and payload blocks to an
 * in-memory stream and returns the bytes with ToArray. Integers are written big-endian, most
 * significant byte first.
 */
using System.IO;

internal sealed class HashBuilder
{
	private readonly MemoryStream stream = new MemoryStream();

	private HashBuilder()
	{
	}

	public static HashBuilder Create()
	{
		return new HashBuilder();
	}

	/// <summary>
	/// Writes the high 32 bits first, so 0x0102030405060708 gives 01 02 03 04 05 06 07 08.
	/// </summary>
	public HashBuilder AppendInt64(long value)
	{
		AppendInt32((int)(value >> 32));
		AppendInt32((int)value);
		return this;
	}

	public HashBuilder AppendInt32(int value)
	{
		stream.WriteByte((byte)(value >> 24));
		stream.WriteByte((byte)(value >> 16));
		stream.WriteByte((byte)(value >> 8));
		stream.WriteByte((byte)value);
		return this;
	}

	/// <summary>
	/// Only the low 16 bits are kept: 0x12345 writes 23 45.
	/// </summary>
	public HashBuilder AppendInt16(int value)
	{
		value &= 0xFFFF;
		stream.WriteByte((byte)(value >> 8));
		stream.WriteByte((byte)value);
		return this;
	}

	public HashBuilder AppendAll(IPayloadHolder[] blocks)
	{
		foreach (IPayloadHolder block in blocks)
		{
			byte[] payload = block.Payload();
			stream.Write(payload, 0, payload.Length);
		}
		return this;
	}

	public HashBuilder AppendBlock(IPayloadHolder block)
	{
		byte[] payload = block.Payload();
		stream.Write(payload, 0, payload.Length);
		return this;
	}

	/// <summary>
	/// Writes the low byte of value count times; a count of zero or less writes nothing.
	/// </summary>
	public HashBuilder AppendRepeated(int value, int count)
	{
		while (count > 0)
		{
			stream.WriteByte((byte)value);
			count--;
		}
		return this;
	}

	public HashBuilder AppendAllArrays(byte[][] arrays)
	{
		foreach (byte[] array in arrays)
		{
			stream.Write(array, 0, array.Length);
		}
		return this;
	}

	/// <summary>
	/// end is exclusive and must not be below start; equal bounds write nothing.
	/// </summary>
	public HashBuilder AppendArrayRange(byte[][] arrays, int start, int end)
	{
		for (int i = start; i != end; i++)
		{
			stream.Write(arrays[i], 0, arrays[i].Length);
		}
		return this;
	}

	public HashBuilder AppendBytes(byte[] data)
	{
		stream.Write(data, 0, data.Length);
		return this;
	}

	public HashBuilder AppendBytesRange(byte[] data, int offset, int count)
	{
		stream.Write(data, offset, count);
		return this;
	}

	public byte[] ToArray()
	{
		return stream.ToArray();
	}

	/// <summary>
	/// Pads to a total stream length, not by a count. With 5 bytes written, PadTo(0, 8) adds three
	/// zeros, and a stream already at or past length is left untouched.
	/// </summary>
	public HashBuilder PadTo(int value, int length)
	{
		while (stream.Length < length)
		{
			stream.WriteByte((byte)value);
		}
		return this;
	}

	public HashBuilder AppendBool(bool value)
	{
		stream.WriteByte((byte)(value ? 1 : 0));
		return this;
	}
}

/*
 * Collects bytes in a growable array and tracks a logical length that is separate from the array
 * size. It can append single bytes, little-endian 16-bit values, byte ranges and length-prefixed
 * strings. Every append first calls EnsureCapacity, which may swap in a larger array. Skip and
 * InsertGap reserve space that WriteBlockAt can later fill in place, and ToArray hands back the
 * bytes written so far.
 */
using System;
using System.Security;
using System.Security.Permissions;

internal sealed class ByteBuffer2
{
	internal byte[] buffer;

	private int length;

	internal ByteBuffer2(byte[] data)
	{
		buffer = data;
		length = data.Length;
	}

	internal ByteBuffer2(int capacity)
	{
		// Capacities below 16 are doubled, so a request of 5 allocates 10 bytes; a request of 0
		// stays 0 and relies on EnsureCapacity to grow.
		if (capacity < 16)
		{
			capacity *= 2;
		}
		buffer = new byte[capacity];
		length = 0;
	}

	internal void WriteByte(byte value)
	{
		EnsureCapacity(1);
		buffer[length++] = value;
	}

	internal void WriteInt16(short value)
	{
		EnsureCapacity(2);
		buffer[length++] = (byte)value;
		buffer[length++] = (byte)(value >> 8);
	}

	internal void WriteBytes(byte[] source, int offset, int count)
	{
		EnsureCapacity(count);
		Array.Copy(source, offset, buffer, length, count);
		length += count;
	}

	/// <summary>
	/// Neither grows the array nor changes the length, so the target range must already be
	/// reserved, for example by Skip or InsertGap.
	/// </summary>
	internal void WriteBlockAt(int position, byte[] source, int offset, int count)
	{
		Array.Copy(source, offset, buffer, position, count);
	}

	internal void InsertGap(int position, int count)
	{
		EnsureCapacity(count);
		// Shifts the tail right by count; the gap keeps its old bytes until overwritten.
		Array.Copy(buffer, position, buffer, position + count, length - position);
		length += count;
	}

	internal void Skip(int count)
	{
		EnsureCapacity(count);
		length += count;
	}

	internal void CopyOut(byte[] target, int offset)
	{
		Array.Copy(buffer, 0, target, offset, length);
	}

	internal byte[] ToArray()
	{
		// When the array is exactly full it is returned as is, not copied.
		if (length == buffer.Length)
		{
			return buffer;
		}
		byte[] result = new byte[length];
		Array.Copy(buffer, 0, result, 0, length);
		return result;
	}

	private void EnsureCapacity(int count)
	{
		if (length + count > buffer.Length)
		{
			// Doubles the array, or doubles the required size when that is not enough: 10 of 16
			// bytes used plus 30 requested needs 40 > 32, so 80 bytes are allocated.
			int newSize = buffer.Length << 1;
			if (length + count > newSize)
			{
				newSize = length + count << 1;
			}
			byte[] grown = new byte[newSize];
			Array.Copy(buffer, 0, grown, 0, length);
			buffer = grown;
		}
	}

	internal int Length()
	{
		return length;
	}

	internal int WriteString(string value, bool wideLength)
	{
		// The header is a one- or two-byte length field plus one flag byte.
		int headerSize = (wideLength ? 3 : 2);
		if (string.IsNullOrEmpty(value))
		{
			EnsureCapacity(headerSize);
			buffer[length] = 0;
			buffer[length + 1] = 0;
			if (wideLength)
			{
				buffer[length + 2] = 0;
			}
			length += headerSize;
			return headerSize;
		}
		byte[] encoded = StringCodec.acha(value);
		EnsureCapacity(headerSize + encoded.Length);
		if (wideLength)
		{
			// The length written is the character count, cut to 16 or 8 bits.
			buffer[length++] = (byte)value.Length;
			buffer[length++] = (byte)(value.Length >> 8);
		}
		else
		{
			buffer[length++] = (byte)value.Length;
		}
		// The flag byte is 0 when the encoding used exactly one byte per character, otherwise 1.
		bool compressed = encoded.Length == value.Length;
		buffer[length++] = (byte)(compressed ? 0 : 1);
		Array.Copy(encoded, 0, buffer, length, encoded.Length);
		length += encoded.Length;
		return headerSize + encoded.Length;
	}
}

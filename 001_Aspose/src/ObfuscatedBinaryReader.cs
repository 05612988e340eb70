/*
 * Reads length-prefixed fields from a byte array in order, using one forward-only cursor. Each
 * value starts with a 32-bit count read through ReadInt32, followed by that many payload bytes, so
 * calls must follow the layout the data was written in. Any read that would go past the end throws
 * InvalidOperationException instead of returning partial data.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class ObfuscatedBinaryReader
{
	private readonly byte[] data;
	private int position;

	/// <summary>
	/// Checks that source starts with magic byte for byte and throws ArgumentException on the first
	/// mismatch. It then places the cursor just past the prefix. source must be at least as long as
	/// magic.
	/// </summary>
	internal ObfuscatedBinaryReader(byte[] magic, byte[] source)
	{
		data = source;
		for (int index = 0; index != magic.Length; index++)
		{
			if (magic[index] != source[index])
			{
				throw new ArgumentException(StringTable.xjd(-301851938));
			}
		}
		position += magic.Length;
	}

	internal ObfuscatedBinaryReader(byte[] source)
	{
		data = source;
	}

	public int ReadInt32()
	{
		// The check is written as position > Length - 4 so that it cannot overflow. For example,
		// with 10 bytes and position 7, 7 > 6 throws.
		if (position > data.Length - 4)
		{
			throw new InvalidOperationException(StringTable.xjd(-301852103));
		}
		uint value = ByteConverter2.bujm(data, position);
		position += 4;
		return (int)value;
	}

	public string ReadAsciiString()
	{
		return System.Text.Encoding.ASCII.GetString(ReadByteArray());
	}

	public string ReadUtf8String()
	{
		return TextCodec2.ncn(ReadByteArray());
	}

	public byte[] ReadByteArray()
	{
		int length = ReadInt32();
		// A zero length returns the shared ArrayCopier.acrm array without touching the data.
		if (length == 0)
		{
			return ArrayCopier.acrm;
		}
		// length < 0 catches negative prefixes, and comparing against Length - length avoids
		// overflowing position + length when the prefix is very large.
		if (length < 0 || position > data.Length - length)
		{
			throw new InvalidOperationException(StringTable.xjd(-301852141));
		}
		int start = position;
		position += length;
		return ArrayCopier.acrq(data, start, position);
	}

	public void SkipByteArray()
	{
		int length = ReadInt32();
		if (length < 0 || position > data.Length - length)
		{
			throw new InvalidOperationException(StringTable.xjd(-301852141));
		}
		position += length;
	}

	public byte[] ReadAligned8Bytes()
	{
		return ReadPaddedBytes(8);
	}

	public byte[] ReadPaddedBytes(int blockSize)
	{
		int length = ReadInt32();
		if (length == 0)
		{
			return ArrayCopier.acrm;
		}
		if (length < 0 || position > data.Length - length)
		{
			throw new InvalidOperationException(StringTable.xjd(-301852141));
		}
		int end, expected, padding, offset, padCount;
		// The payload must be a whole number of blocks. Example: blockSize 8 with length 12
		// throws.
		int remainder = length % blockSize;
		if (remainder != 0)
		{
			throw new InvalidOperationException(StringTable.xjd(-301852045));
		}
		int start = position;
		position += length;
		end = position;
		if (length > 0)
		{
			// The last byte is taken as a pad count only when it lies strictly between 0 and
			// blockSize; otherwise the whole payload is returned. The pad bytes must read 1, 2, …,
			// n. Example: with blockSize 8 and last byte 3, bytes 5–7 must be 1, 2 and 3, and only
			// the first 5 bytes are returned.
			padding = data[position - 1] & 255;
			if (0 < padding && padding < blockSize)
			{
				padCount = padding;
				end -= padCount;
				expected = 1;
				offset = end;
				while (expected <= padCount)
				{
					if (expected != (data[offset] & 255))
					{
						throw new InvalidOperationException(StringTable.xjd(-301852059));
					}
					expected++;
					offset++;
				}
			}
		}
		return ArrayCopier.acrq(data, start, end);
	}

	public BigInteger ReadBigInteger()
	{
		int length = ReadInt32();
		if (length < 0 || position > data.Length - length)
		{
			throw new InvalidOperationException(StringTable.xjd(-301852083));
		}
		// A zero length yields BigInteger.cjkb.
		if (length == 0)
		{
			return BigInteger.cjkb;
		}
		// Rejects encodings with a redundant leading byte: a lone 0x00, or a first byte of 0x00 or
		// 0xFF that only repeats the sign bit of the next byte. (byte)(-(b >> 7)) evaluates to
		// 0x00 or 0xFF.
		if (length == 1 && data[position] == 0)
		{
			throw new InvalidOperationException(StringTable.xjd(-301851741));
		}
		if (length > 1 && data[position] == (byte)(-(data[position + 1] >> 7)))
		{
			throw new InvalidOperationException(StringTable.xjd(-301851653));
		}
		int start = position;
		position += length;
		// BouncyCastle reads the bytes as a big-endian two's-complement value.
		return new BigInteger(data, start, length);
	}

	public BigInteger ReadPositiveBigInteger()
	{
		BigInteger value = ReadBigInteger();
		// Throws only when cjlm() is below zero, so any value that passes ReadBigInteger and has a
		// non-negative cjlm() is accepted.
		if (value.cjlm() < 0)
		{
			throw new InvalidOperationException(StringTable.xjd(-301851698));
		}
		return value;
	}

	public bool HasMoreData()
	{
		return position < data.Length;
	}
}

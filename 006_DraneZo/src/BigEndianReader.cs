/*
 * Reads big-endian binary values from a stream that a StreamSource2 opens at construction:
 * integers, 16.16, 2.14 and 26.6 fixed-point numbers, Mac-epoch dates, strings and a 12-byte table
 * header. Every read advances the one shared stream position, so values must be read in file order
 * or after a Seek. A short read throws EndOfStreamException. Disposing closes the stream only when
 * the source reports SupportsRange.
 */
using System;

using System.IO;

using System.Text;

internal sealed class BigEndianReader : IDisposable
{
	private Stream stream;

	private StreamSource2 source;

	public BigEndianReader(StreamSource2 streamSource)
	{
		stream = streamSource.OpenStream();
		source = streamSource;
	}

	public long GetPosition()
	{
		return stream.Position;
	}

	public long GetLength()
	{
		return stream.Length;
	}

	public bool IsAtEnd()
	{
		// True once the position has reached or passed the length, e.g. position 10 of a 10-byte
		// stream.
		return GetPosition() > GetLength() - 1;
	}

	public void Seek(long offset)
	{
		stream.Seek(offset, SeekOrigin.Begin);
	}

	public byte ReadByte()
	{
		int num = stream.ReadByte();
		if (num == -1)
		{
			throw new EndOfStreamException();
		}
		return (byte)num;
	}

	public sbyte ReadSByte()
	{
		int num = stream.ReadByte();
		if (num == -1)
		{
			throw new EndOfStreamException();
		}
		return (sbyte)num;
	}

	public byte[] ReadBytes(int count)
	{
		byte[] array = new byte[count];
		ReadBytes(count, array, 0);
		return array;
	}

	/// <summary>
	/// Stream.Read returns 0 at the end rather than -1, so a short read is found by comparing
	/// the number of bytes read with the number requested.
	/// </summary>
	public void ReadBytes(int count, byte[] buffer, int offset)
	{
		int num = stream.Read(buffer, offset, count);
		if (num < count)
		{
			throw new EndOfStreamException();
		}
	}

	public string ReadAscii(int length)
	{
		byte[] array = new byte[length];
		// A zero or short read throws, so the result is always exactly length bytes decoded as
		// ASCII.
		int num = stream.Read(array, 0, length);
		if (num == 0 || num < length)
		{
			throw new EndOfStreamException();
		}
		return Encoding.ASCII.GetString(array);
	}

	public string ReadString(int length, string encodingName)
	{
		return ReadString(length, encodingName, false);
	}

	public string ReadString(int length, string encodingName, bool allowShortRead)
	{
		byte[] array = new byte[length];
		int num;
		// With length 0 nothing is read and an empty array is decoded. When allowShortRead is
		// true, the unread tail of the buffer stays zero and is still decoded.
		if (length != 0)
		{
			num = stream.Read(array, 0, length);
			if (!allowShortRead && (num == 0 || num < length))
			{
				throw new EndOfStreamException();
			}
		}
		// For this one encoding name, zero bytes are dropped before decoding, so the result
		// carries no embedded nulls.
		if (encodingName == StringDecoder2.GetString(1580466394))
		{
			byte[] array2 = new byte[length];
			num = 0;
			foreach (byte value in array)
			{
				if (value != 0)
				{
					array2[num++] = value;
				}
			}
			return Encoding.GetEncoding(encodingName).GetString(array2, 0, num);
		}
		return Encoding.GetEncoding(encodingName).GetString(array);
	}

	public DateTime ReadMacDate()
	{
		return ReadMacDate(false);
	}

	/// <summary>
	/// The signed 64-bit count is seconds added to the epoch built below. If the sum falls outside
	/// DateTime's range, the exception is rethrown unless ignoreOutOfRange is set, in which case
	/// the bare epoch is returned.
	/// </summary>
	public DateTime ReadMacDate(bool ignoreOutOfRange)
	{
		long num = ReadInt64();
		DateTime result = new DateTime(1904, 1, 1);
		try
		{
			result = result.AddSeconds(num);
		}
		catch (ArgumentOutOfRangeException)
		{
			if (!ignoreOutOfRange)
			{
				throw;
			}
		}
		return result;
	}

	public float ReadFixed()
	{
		float num = 0f;
		// 16.16 fixed point is the signed integer half plus the unsigned fraction over 65536:
		// bytes 00 01 80 00 give 1.5, and FF FF 80 00 give -1 + 0.5 = -0.5.
		num = (float)ReadInt16();
		num += (float)ReadUInt16() / 65536f;
		return num;
	}

	public ushort ReadUShort()
	{
		return ReadUInt16();
	}

	public short ReadShort()
	{
		return ReadInt16();
	}

	public sbyte ReadInt8()
	{
		byte b = ReadUInt8();
		// Maps the unsigned byte to its signed value, e.g. 200 becomes -56.
		return (sbyte)((b >= 127) ? (b - 256) : b);
	}

	public double ReadF2Dot14()
	{
		short num = ReadInt16();
		// The arithmetic shift keeps the two signed integer bits, and the low 14 bits add the
		// fraction: 0x7000 gives 1 + 12288/16384 = 1.75, and 0xC000 gives -1.0.
		return (num >> 14) + (double)(num & 0x3FFF) / 16384.0;
	}

	public double ReadF26Dot6()
	{
		// 26.6 fixed point: a raw value of 160 divided by 64 gives 2.5.
		int num = ReadInt32();
		return (double)num / 64.0;
	}

	public short ReadInt16()
	{
		ushort num = ReadUInt16();
		return (short)num;
	}

	public int ReadInt32()
	{
		uint num = ReadUInt32();
		return (int)num;
	}

	public long ReadInt64()
	{
		byte[] array = new byte[8];
		int num = stream.Read(array, 0, 8);
		if (num == 0 || num < 8)
		{
			throw new EndOfStreamException();
		}
		// Bytes are combined most significant first; the additions never carry because each byte
		// fills its own 8 bits.
		return ((long)array[0] << 56) + ((long)array[1] << 48) + ((long)array[2] << 40) + ((long)array[3] << 32) + ((long)array[4] << 24) + ((long)array[5] << 16) + ((long)array[6] << 8) + array[7];
	}

	public byte ReadUInt8()
	{
		int num = stream.ReadByte();
		if (num < 0)
		{
			throw new EndOfStreamException();
		}
		return (byte)num;
	}

	public ushort ReadUInt16()
	{
		int num = stream.ReadByte();
		if (num == -1)
		{
			throw new EndOfStreamException();
		}
		int num2 = stream.ReadByte();
		if (num2 == -1)
		{
			throw new EndOfStreamException();
		}
		// The first byte is the high byte: 0x12 then 0x34 gives 0x1234 = 4660.
		return (ushort)((num << 8) + num2);
	}

	public uint ReadUInt32()
	{
		byte[] array = new byte[4];
		int num = stream.Read(array, 0, 4);
		if (num == 0 || num < 4)
		{
			throw new EndOfStreamException();
		}
		return ((uint)array[0] << 24) + ((uint)array[1] << 16) + ((uint)array[2] << 8) + array[3];
	}

	void IDisposable.Dispose()
	{
		// The stream is closed only when the source supports ranges; otherwise it is left open.
		if (source.SupportsRange())
		{
			stream.Close();
		}
	}

	public FileHeader ReadTableHeader()
	{
		// Reads 12 bytes in fixed order: a 32-bit version followed by four 16-bit fields.
		uint version = ReadUInt32();
		ushort directoryCount = ReadUInt16();
		ushort platformID = ReadUInt16();
		ushort platformSpecificID = ReadUInt16();
		ushort status = ReadUInt16();
		return new FileHeader(version, directoryCount, platformID, platformSpecificID, status);
	}
}

/*
 * Writes integers, fixed-point numbers, text and a seconds-since-epoch date to a stream, most
 * significant byte first. It keeps no position of its own; it reads and moves the wrapped stream's
 * position. The multi-byte writers shift each byte down and cast it, and the cast keeps only the
 * low eight bits. Disposal closes the stream unless keepOpen was set at construction.
 */
using Aspose.Font;
using System;
using System.IO;
using System.Text;

/// <summary>
/// Writes big-endian values to a stream.
/// </summary>
internal sealed class BigEndianWriter : IDisposable
{
	private Stream stream;

	private bool keepOpen;

	public BigEndianWriter(Stream stream, bool keepOpen)
	{
		this.stream = stream;
		this.keepOpen = keepOpen;
	}

	public Stream GetStream()
	{
		return this.stream;
	}

	public long GetPosition()
	{
		return this.stream.Position;
	}

	public void SetPosition(long position)
	{
		this.stream.Position = position;
	}

	public long GetLength()
	{
		return this.stream.Length;
	}

	public bool IsAtEnd()
	{
		// True once the position reaches or passes the length, so an empty stream at position 0 is
		// already at end.
		return this.GetPosition() > this.GetLength() - 1;
	}

	public void Seek(long offset)
	{
		this.stream.Seek(offset, SeekOrigin.Begin);
	}

	public void WriteUInt8(byte value)
	{
		this.stream.WriteByte(value);
	}

	public void WriteByte(byte value)
	{
		this.WriteUInt8(value);
	}

	public void WriteBytes(byte[] bytes)
	{
		this.stream.Write(bytes, 0, bytes.Length);
	}

	public void WriteBytes(byte[] bytes, int count)
	{
		this.stream.Write(bytes, 0, count);
	}

	public int WriteAscii(string text)
	{
		var bytes = Encoding.ASCII.GetBytes(text);
		stream.Write(bytes, 0, bytes.Length);
		return bytes.Length;
	}

	public int WriteEncoded(string text, string encoding)
	{
		// Encoding.GetEncoding throws for an unknown encoding name; the return value is the byte
		// count written, not the character count.
		var bytes = Encoding.GetEncoding(encoding).GetBytes(text);
		stream.Write(bytes, 0, bytes.Length);
		return bytes.Length;
	}

	public int WriteInt16(short value)
	{
		// High byte first: 0x1234 writes 0x12 then 0x34.
		this.stream.WriteByte((byte)(value >> 8));
		this.stream.WriteByte((byte)value);
		return 2;
	}

	public int WriteUInt16(ushort value)
	{
		this.stream.WriteByte((byte)(value >> 8));
		this.stream.WriteByte((byte)value);
		return 2;
	}

	public int WriteInt32(int value)
	{
		this.stream.WriteByte((byte)(value >> 24));
		this.stream.WriteByte((byte)(value >> 16));
		this.stream.WriteByte((byte)(value >> 8));
		this.stream.WriteByte((byte)value);
		return 4;
	}

	public int WriteUInt32(uint value)
	{
		this.stream.WriteByte((byte)(value >> 24));
		this.stream.WriteByte((byte)(value >> 16));
		this.stream.WriteByte((byte)(value >> 8));
		this.stream.WriteByte((byte)value);
		return 4;
	}

	public int WriteUInt32Copy(uint value)
	{
		this.stream.WriteByte((byte)(value >> 24));
		this.stream.WriteByte((byte)(value >> 16));
		this.stream.WriteByte((byte)(value >> 8));
		this.stream.WriteByte((byte)value);
		return 4;
	}

	public int WriteInt64(long value)
	{
		this.stream.WriteByte((byte)(value >> 56));
		this.stream.WriteByte((byte)(value >> 48));
		this.stream.WriteByte((byte)(value >> 40));
		this.stream.WriteByte((byte)(value >> 32));
		this.stream.WriteByte((byte)(value >> 24));
		this.stream.WriteByte((byte)(value >> 16));
		this.stream.WriteByte((byte)(value >> 8));
		this.stream.WriteByte((byte)value);
		return 8;
	}

	public int WriteFixedFloat(float value)
	{
		this.WriteInt16((short)System.Math.Floor(value));
		// The integer part is the floor, so negatives round down: -1.25 writes -2 then 0.75 *
		// 65536 = 49152 (0xC000), and 1.5 writes 1 then 32768.
		this.WriteInt16((short)(ushort)((value - System.Math.Floor(value)) * (1 << 16)));
		return 2;
	}

	public int WriteF2Dot14(double value)
	{
		// Scales by 2^14 and rounds, so 0.5 becomes 8192.
		this.WriteInt16((short)System.Math.Round(value * (1 << 14)));
		return 1;
	}

	public int WriteF26Dot6(double value)
	{
		// Scales by 64 and rounds, so 1.5 becomes 96.
		this.WriteInt32((int)System.Math.Round(value * (1 << 6)));
		return 1;
	}

	/// <summary>
	/// Writes a date as the number of seconds since 1904-01-01.
	/// </summary>
	/// <param name="date">The date to write.</param>
	internal int WriteMacDate(DateTime date)
	{
		DateTime macEpoch = new DateTime(1904, 1, 1);
		// Counts whole seconds from the epoch built above; the long cast drops any fraction toward
		// zero, and earlier dates give a negative count.
		double seconds = date.Subtract(macEpoch).TotalSeconds;
		this.WriteInt64((long)seconds);
		return 8;
	}

	internal int WriteShort(short value)
	{
		return this.WriteInt16(value);
	}

	internal int WriteUShort(ushort value)
	{
		return this.WriteUInt16(value);
	}

	void IDisposable.Dispose()
	{
		// A stream shared with the caller (keepOpen true) is left open.
		if (!this.keepOpen)
		{
			this.stream.Close();
		}
	}
}

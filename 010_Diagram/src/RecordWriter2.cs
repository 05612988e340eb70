/*
 * Writes raw bytes and primitive values to a wrapped stream, converting numbers with BitConverter,
 * so they go out in the platform's byte order.
 */
using System;
using System.IO;
using System.Text;

internal sealed class RecordWriter2
{
	protected Stream stream;

	/// <summary>
	/// Scratch array replaced on every numeric write; it holds only the latest value's bytes.
	/// </summary>
	protected byte[] buffer;

	internal RecordWriter2(Stream stream)
	{
		this.stream = stream;
	}

	internal Stream GetStream()
	{
		return this.stream;
	}

	internal void Write(byte[] data, int count)
	{
		this.stream.Write(data, 0, count);
	}

	internal void Write(byte[] data, int offset, int count)
	{
		this.stream.Write(data, offset, count);
	}

	internal void Write(byte[] data)
	{
		this.stream.Write(data, 0, data.Length);
	}

	internal void Write(byte value)
	{
		this.stream.WriteByte(value);
	}

	internal void Write(char value)
	{
		this.buffer = BitConverter.GetBytes(value);
		this.Write(this.buffer);
	}

	internal void Write(uint value)
	{
		this.buffer = BitConverter.GetBytes(value);
		this.Write(this.buffer);
	}

	internal void Write(int value)
	{
		this.buffer = BitConverter.GetBytes(value);
		this.Write(this.buffer);
	}

	internal void Write(ushort value)
	{
		this.buffer = BitConverter.GetBytes(value);
		this.Write(this.buffer);
	}

	internal void Write(short value)
	{
		this.buffer = BitConverter.GetBytes(value);
		this.Write(this.buffer);
	}

	internal void WriteInt16(int value)
	{
		// The int is cut to its low 16 bits first: 70000 becomes 4464, and 40000 becomes -25536.
		this.buffer = BitConverter.GetBytes((short)value);
		this.Write(this.buffer);
	}

	internal void Write(double value)
	{
		this.buffer = BitConverter.GetBytes(value);
		this.Write(this.buffer);
	}

	internal long GetPosition()
	{
		return this.stream.Position;
	}

	internal void SeekTo(long position)
	{
		// Seeks from the stream start, so the position is absolute.
		this.stream.Seek(position, SeekOrigin.Begin);
	}

	/// <summary>
	/// Does nothing; the stream and its position are left as they are.
	/// </summary>
	internal void Reset()
	{
	}
}

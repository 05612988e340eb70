/*
 * Collects written bytes in memory and hands them out in one piece; Position reports the buffered
 * count, while Length returns 0.
 */
using System;
using System.IO;

internal sealed class ChecksumImpl : IByteStream
{
	private readonly MemoryStream buffer = new MemoryStream();

	public string ReadText()
	{
		return StringTable.Get(-301250606);
	}

	public int Length()
	{
		return 0;
	}

	public int Position()
	{
		return Convert.ToInt32(buffer.Length);
	}

	public void WriteByte(byte value)
	{
		buffer.WriteByte(value);
	}

	public void WriteBytes(byte[] data, int offset, int count)
	{
		buffer.Write(data, offset, count);
	}

	/// <summary>
	/// Copies every buffered byte to output starting at offset and returns the count. The finally
	/// clears the buffer even when the copy throws.
	/// </summary>
	public int ReadBytes(byte[] output, int offset)
	{
		try
		{
			byte[] content = buffer.GetBuffer();
			int length = Convert.ToInt32(buffer.Length);
			Array.Copy(content, 0, output, offset, length);
			return length;
		}
		finally
		{
			Flush();
		}
	}

	public void Flush()
	{
		buffer.SetLength(0L);
	}
}

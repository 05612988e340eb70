/*
 * Keeps written bytes in an in-memory array that grows on demand, and can copy a range of it
 * straight to a StreamWriter's underlying stream.
 */
using System;
using System.IO;

internal sealed class GrowableByteBuffer : jsx
{

	private const int MINIMUM_INCREMENT = 0x100;

	private static int initialSize = MINIMUM_INCREMENT;

	private byte[] buffer;

	public GrowableByteBuffer() : base(0, int.MaxValue, true)
	{
		buffer = new byte[initialSize];
	}

	protected override void WriteElement(int position, byte value)
	{
		EnsureCapacity(position + 1);
		buffer[position] = value;
	}

	protected override int WriteElements(int position, byte[] source, int offset, int count)
	{
		EnsureCapacity(position + count);
		Array.Copy(source, offset, buffer, position, count);
		return count;
	}

	protected override int ReadElement(int position)
	{
		return buffer[position];
	}

	protected override int ReadElements(int position, byte[] target, int offset, int count)
	{
		Array.Copy(buffer, position, target, offset, count);
		return count;
	}

	public override void Release()
	{
		buffer = null;
	}

	public override int __necec618e418108d8b394319e(StreamWriter writer, int offset, int count)
	{
		// Flushing first places any text already buffered in the writer ahead of the raw bytes.
		writer.Flush();
		writer.BaseStream.Write(buffer, offset, count);
		return count;
	}

	private void EnsureCapacity(int required)
	{
		if (required <= buffer.Length)
		{
			return;
		}
		// Growth at least doubles the array: with 256 bytes, a write at position 300 needs 301 and
		// allocates 512.
		required = Math.Max(required, buffer.Length * 2);
		byte[] enlarged = new byte[required];
		Array.Copy(buffer, 0, enlarged, 0, buffer.Length);
		buffer = enlarged;
	}
}

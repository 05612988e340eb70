/*
 * Keeps the bytes of a ByteBufferBase in memory as a growable array that starts at 256 bytes. Each
 * indexed write first grows the array as needed, reads copy straight out of it, and WriteTo sends
 * a byte range to a writer's base stream.
 */
using System;
using System.IO;

internal sealed class ByteBufferStream : ByteBufferBase
{
	private static int DefaultCapacity = 256;

	private byte[] buffer;

		protected override void SetByte(int index, byte value)
	{
		EnsureCapacity(index + 1);
		buffer[index] = value;
	}

		protected override int WriteSpan(int index, byte[] source, int offset, int count)
	{
		EnsureCapacity(index + count);
		Array.Copy(source, offset, buffer, index, count);
		return count;
	}

	public ByteBufferStream()
		: base(0, 2147483647, true)
	{
		buffer = new byte[DefaultCapacity];
	}

		protected override int GetByte(int index)
	{
		// Reads are not capacity-checked, so an index at or past the array length throws.
		return buffer[index];
	}

		protected override int ReadSpan(int index, byte[] destination, int offset, int count)
	{
		Array.Copy(buffer, index, destination, offset, count);
		return count;
	}

		public override void Flush()
	{
		buffer = null;
	}

		public override int WriteTo(StreamWriter writer, int offset, int count)
	{
		// Flushing the writer first puts its buffered output in the base stream ahead of these raw
		// bytes.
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
		// Growth takes the larger of the request and double the length: a 256-byte array written
		// at index 600 grows to 601 bytes, while one written at index 300 grows to 512.
		required = Math.Max(required, buffer.Length * 2);
		byte[] grown = new byte[required];
		Array.Copy(buffer, 0, grown, 0, buffer.Length);
		buffer = grown;
	}
}

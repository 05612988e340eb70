/*
 * Backs a SegmentStreamBase with one byte array, giving the base the array length as its size. The
 * read and write hooks copy bytes at absolute indexes in that array.
 */
using System;
using System.IO;

internal sealed class ArraySegmentStream : SegmentStreamBase
{
	private byte[] buffer;

	public ArraySegmentStream(byte[] data, int position)
		: base(position, data.Length)
	{
		buffer = data;
	}

	protected override void WriteByte(int index, byte value)
	{
		buffer[index] = value;
	}

	protected override int WriteBuffer(int index, byte[] source, int sourceOffset, int count)
	{
		Array.Copy(source, sourceOffset, buffer, index, count);
		return count;
	}

	protected override int ReadByte(int index)
	{
		return buffer[index];
	}

	protected override int ReadBuffer(int index, byte[] target, int targetOffset, int count)
	{
		Array.Copy(buffer, index, target, targetOffset, count);
		return count;
	}

	public override void ReleaseBuffer()
	{
		buffer = null;
	}

	public override int WriteTo(StreamWriter writer, int offset, int count)
	{
		writer.Flush();
		Stream stream = writer.BaseStream;
		// Flushing first sends any text already buffered in the writer to the base stream ahead of
		// these raw bytes, so the output stays in order.
		stream.Write(buffer, offset, count);
		return count;
	}
}

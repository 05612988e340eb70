/*
 * Packs bit fields, lowest bit first, into a 64-bit accumulator and spills them as 32-bit
 * little-endian words into a memory buffer that grows by 1024 bytes at a time. WriteTo copies only
 * completed bytes, so WriteBytes must run first to pad any leftover bits out to whole bytes.
 */
using System.IO;
internal sealed class BitWriter3 : DisposableBase4
{
	private long bitBuffer;

	private readonly MemoryBuffer buffer;

	private int position;

	private int bitCount;

	public BitWriter3(int capacity)
	{
		buffer = new MemoryBuffer(capacity);
		position = 0;
	}

	internal IBinaryBuffer GetBuffer()
	{
		return buffer;
	}

	public void WriteBytes()
	{
		// Pending bits round up to whole bytes, e.g. 13 bits needs (13+7)>>3 = 2.
		if (position + (bitCount + 7 >> 3) > buffer.GetLength())
		{
			Grow();
		}
		for (; bitCount > 0; bitCount -= 8)
		{
			buffer[position++] = (byte)bitBuffer;
			bitBuffer >>= 8;
		}
		bitCount = 0;
	}

	public void WriteTo(Stream stream)
	{
		buffer.WriteRange(stream, 0L, position);
	}

	public int GetLength()
	{
		return position + (bitCount + 7 >> 3);
	}

	public void WriteBits(int value, int count)
	{
		if (count <= 0)
		{
			return;
		}
		// The flush check runs before the new bits are added, so the accumulator can exceed 32
		// bits until the next call.
		if (bitCount >= 32)
		{
			FlushWord();
		}
		bitBuffer |= (long)(uint)value << bitCount;
		bitCount += count;
	}

	protected override void OnDisposing()
	{
		base.OnDisposing();
	}

	private void FlushWord()
	{
		if (position + 4 > buffer.GetLength())
		{
			Grow();
		}
		ByteConversions.WriteInt32LittleEndian(buffer, (int)bitBuffer, position);
		position += 4;
		bitBuffer >>= 32;
		bitCount -= 32;
	}

	private void Grow()
	{
		buffer.SetLength(buffer.GetLength() + 1024);
	}
}

/*
 * Buffers up to 64 input bytes over a hash state taken from another instance and produces a
 * 32-byte digest.
 */
using System;

internal sealed class BufferedBlockWriter : BlockHashBase
{
	public BufferedBlockWriter(BlockHashBase source)
	{
		state = source.state;
	}

	public string Name()
	{
		return StringTable.Get(-301615762);
	}

	public int DigestSize()
	{
		return 32;
	}

	public void AppendByte(byte value)
	{
		if (bufferLength > 63)
		{
			throw new ArgumentException(StringTable.Get(-301818899));
		}
		buffer[bufferLength++] = value;
	}

	public void AppendBytes(byte[] source, int offset, int count)
	{
		// Rejects input that would push the buffer past 64 bytes; with 60 bytes held, a count of 5
		// throws.
		if (bufferLength > 64 - count)
		{
			throw new ArgumentException(StringTable.Get(-301818899));
		}
		Array.Copy(source, offset, buffer, bufferLength, count);
		bufferLength += count;
	}

	public int ComputeHash(byte[] output, int offset)
	{
		byte[] block = new byte[64];
		this.WriteFinal(block);
		// Builds the 32 output bytes from three slices of the finished block and the buffer (8 at
		// 8, 16 at 24, 8 at 48), then resets so the instance can be reused.
		BlockHashBase.MergeInto(block, 8, buffer, 8, output, offset, 8);
		BlockHashBase.MergeInto(block, 24, buffer, 24, output, offset + 8, 16);
		BlockHashBase.MergeInto(block, 48, buffer, 48, output, offset + 24, 8);
		this.Reset();
		return 32;
	}
}

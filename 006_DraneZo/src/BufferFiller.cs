using System;
using System.Diagnostics.Tracing;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Dynamic;

internal sealed class BufferFiller
{
	public static int FillBuffer(IStreamState state, byte[] data, int count, BinaryWriterWrapper writer)
	{
		return FillBufferRange(state, data, 0, count, writer);
	}

	public static int FillBufferRange(IStreamState state, byte[] data, int offset, int count, BinaryWriterWrapper writer)
	{
		// An offset equal to data.Length is allowed and yields a zero-byte copy.
		if (offset > data.Length)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581190049));
		}
		// A count reaching past the end of data is clipped to what remains, then again to one
		// block.
		if (offset + count > data.Length)
		{
			count = data.Length - offset;
		}
		int blockSize = state.GetBlockSize();
		if (count > blockSize)
		{
			count = blockSize;
		}
		byte[] array = new byte[blockSize];
		ArrayHelper2.Fill(array, 0, array.Length, (byte)0);
		Array.Copy(data, offset, array, 0, count);
		// The pending row gets its own copy, so later writes into the live buffer do not change
		// it.
		byte[] array2 = new byte[array.Length];
		Array.Copy(array, array2, array.Length);
		state.SetTag(new RasterEncoder2.PendingRow(state, array2));
		state.SetBuffer(array);
		state.SetPosition(count);
		// The full block size is returned even when fewer bytes were copied; the zero-filled
		// remainder counts as data.
		return blockSize;
	}
}

/*
 * Packs bits most-significant first into bytes kept in an in-memory stream, writing each byte as
 * soon as its eighth bit arrives. Flush must run before ToArray so a trailing partial byte is
 * emitted, zero-padded on the right.
 */
using System;
using System.IO;

internal sealed class BitWriter : IDisposable
{
	private MemoryStream stream;

	private BinaryWriter writer;

	private byte currentByte;

	private int bitCount;

	private bool disposed;

	public BitWriter()
	{
		stream = new MemoryStream();
		writer = new BinaryWriter(stream);
	}

	public void WriteBit(int bit)
	{
		currentByte |= (byte)(bit << 7 - bitCount);
		bitCount++;
		if (bitCount == 8)
		{
			writer.Write(currentByte);
			currentByte = 0;
			bitCount = 0;
		}
	}

	public void WriteBit(bool bit)
	{
		WriteBit(bit ? 1 : 0);
	}

	public void WriteBits(int bits, int count)
	{
		for (int shift = count - 1; shift >= 0; shift--)
		{
			// Writes the low count bits of bits, highest first: WriteBits(5, 3) emits 1, 0, 1.
			WriteBit(bits >> shift & 1);
		}
	}

	public void Flush()
	{
		if (bitCount > 0)
		{
			writer.Write(currentByte);
			currentByte = 0;
			bitCount = 0;
		}
	}

	public byte[] ToArray()
	{
		return stream.ToArray();
	}

	public void Dispose()
	{
		Dispose(disposing: true);
	}

	private void Dispose(bool disposing)
	{
		if (!disposed)
		{
			if (disposing)
			{
				stream.Close();
			}
			disposed = true;
		}
	}
}

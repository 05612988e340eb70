/*
 * Packs bits into bytes, most significant bit first, in an in-memory buffer. A byte reaches the
 * buffer only when its eighth bit arrives or when Flush pads it with zero bits, so Flush must be
 * called before ToArray.
 */
using System;
using System.IO;

/// <summary>
/// Writes bits, most significant first, into a byte buffer.
/// </summary>
internal sealed class BitWriter : IDisposable
{
	private MemoryStream stream;

	private BinaryWriter writer;

	private byte currentByte;

	private int bitCount;

	private bool disposed;

	public BitWriter()
	{
		this.stream = new MemoryStream();
		this.writer = new BinaryWriter(stream);
	}

	public void WriteBit(int bit)
	{
		// Expects 0 or 1; the first bit of each byte lands at bit 7.
		currentByte |= (byte)(bit << (7 - bitCount));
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

	public void WriteBits(int value, int count)
	{
		// Takes the low count bits of value, highest first: (5, 3) writes 1, 0, 1.
		for (var i = count - 1; i >= 0; --i)
		{
			WriteBit((value >> i) & 1);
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
		return this.stream.ToArray();
	}

	/// <summary>
	/// Releases resources.
	/// </summary>
	public void Dispose()
	{
		this.Dispose(true);
	}

	private void Dispose(bool disposing)
	{
		if (!this.disposed)
		{
			if (disposing)
			{
				this.stream.Close();
			}
			disposed = true;
		}
	}
}

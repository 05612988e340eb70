/*
 * Packs single bits into bytes, most significant bit first, and writes each byte to the stream
 * once eight bits are in or Flush is called.
 */
using System.IO;

internal sealed class BitWriter6 {
	private Stream stream;
	private byte currentByte;
	private byte bitCount;

	public BitWriter6(Stream stream)
	{
		this.stream = stream;
	}

	public void WriteBit(byte bit)
	{
		// Only the low bit of the argument counts; for example the third bit written (bitCount 2)
		// lands under mask 0x20.
		currentByte = (byte)(currentByte | ((bit & 1) << (int)(7 - bitCount)));
		bitCount++;
		if (bitCount == 8)
		{
			Flush();
		}
	}

	public void Flush()
	{
		// A partial byte is written with its unused low bits left at zero, and Flush does nothing
		// when no bits are pending.
		if (bitCount != 0)
		{
			stream.WriteByte(currentByte);
			currentByte = 0;
			bitCount = 0;
		}
	}
}

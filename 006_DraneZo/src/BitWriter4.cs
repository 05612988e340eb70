/*
 * Packs bits most-significant first into bytes held in memory: WriteBits(5, 3) writes 1, 0, 1, and
 * after Flush the result is 0xA0.
 */
using System.Linq;
using System.Xml.Serialization;
using System.IO;
internal sealed class BitWriter4
{
	private StreamWriter writer;
	private byte currentByte;
	private int bitCount;

	public BitWriter4()
	{
		writer = new StreamWriter(new MemoryStream());
		writer.AutoFlush = true;
		bitCount = 0;
		currentByte = 0;
	}

	public void WriteBit(int bit)
	{
		// Bit 0 goes into position 7, so the first bit written is the top bit; callers pass 0 or
		// 1.
		currentByte |= (byte)(bit << 7 - bitCount);
		bitCount++;
		if (bitCount == 8)
		{
			writer.BaseStream.WriteByte(currentByte);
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
		for (int i = count - 1; i >= 0; i--)
		{
			WriteBit(value >> i & 1);
		}
	}

	/// <summary>
	/// Pads the unused low bits with zeros; ToArray4 omits a partial byte until this runs.
	/// </summary>
	public void Flush()
	{
		if (bitCount > 0)
		{
			writer.BaseStream.WriteByte(currentByte);
			currentByte = 0;
			bitCount = 0;
		}
	}

	public byte[] ToArray4()
	{
		return ((MemoryStream)writer.BaseStream).ToArray();
	}
}

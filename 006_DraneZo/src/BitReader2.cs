using System;

/// <summary>
/// Reads single bits from a byte array, either from the high bit down or from the low bit up,
/// depending on reverseBits.
/// </summary>
internal sealed class BitReader2
{
	private byte[] data;

	private int position;

	private bool reversed;

	private int currentByte;

	private int bitIndex;

	public BitReader2(byte[] bytes, bool reverseBits)
	{
		data = bytes;
		reversed = reverseBits;
		// The start index is one step past the first bit to be read, so the first read always
		// loads a fresh byte.
		bitIndex = (reverseBits ? 7 : 0);
	}

	public int GetBytePosition()
	{
		return position;
	}

	public void SetBytePosition(int value)
	{
		if (value < 0)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580592551));
		}
		if (value > data.Length)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580592146));
		}
		position = value;
		// Moving the byte position drops any partly read byte.
		bitIndex = (reversed ? 7 : 0);
	}

	public bool ReadBit()
	{
		if (!reversed)
		{
			return ReadBitMsbFirst();
		}
		return ReadBitLsbFirst();
	}

	/// <summary>
	/// Bits are packed first-read-most-significant; for example reading 1, 0, 1 with count 3 gives
	/// 5. A count above 32 shifts early bits out.
	/// </summary>
	public int ReadBits(int count)
	{
		int value = 0;
		for (int i = count - 1; i >= 0; i--)
		{
			value <<= 1;
			if (ReadBit())
			{
				value |= 1;
			}
		}
		return value;
	}

	private bool ReadBitMsbFirst()
	{
		bitIndex--;
		if (bitIndex < 0)
		{
			// Past the end of data this throws IndexOutOfRangeException.
			currentByte = data[position];
			position++;
			bitIndex = 7;
		}
		return (currentByte & (1 << bitIndex)) == 1 << bitIndex;
	}

	private bool ReadBitLsbFirst()
	{
		bitIndex++;
		if (bitIndex > 7)
		{
			currentByte = data[position];
			position++;
			bitIndex = 0;
		}
		return (currentByte & (1 << bitIndex)) == 1 << bitIndex;
	}
}

/// <summary>
/// Holds a fixed number of bytes, zeroed on construction. Clone and CopyFrom copy the first length
/// bytes, so CopyFrom needs a source at least this long. SetContext stores state*2+bit, so state 3
/// with bit 1 gives 7.
/// </summary>
internal sealed class BitBuffer
{
	public byte[] Bytes;

	private int length;

	public BitBuffer(int length)
	{
		this.length = length;
		Bytes = new byte[this.length];
		Clear();
	}

	public BitBuffer Clone()
	{
		BitBuffer copy = new BitBuffer(length);
		for (int i = 0; i < length; i++)
		{
			copy.Bytes[i] = Bytes[i];
		}
		return copy;
	}

	public void Clear()
	{
		for (int i = 0; i < length; i++)
		{
			Bytes[i] = 0;
		}
	}

	public int GetLength()
	{
		return length;
	}

	public void CopyFrom(BitBuffer that)
	{
		for (int i = 0; i < length; i++)
		{
			Bytes[i] = that.Bytes[i];
		}
	}

	public void SetContext(uint index, int state, int bit)
	{
		Bytes[(int)index] = (byte)((state << 1) + bit);
	}
}

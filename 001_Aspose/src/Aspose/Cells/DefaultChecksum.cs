/*
 * Adds and strips padding in which every pad byte holds the pad length; SetEncoding ignores its
 * argument.
 */
namespace Aspose.Cells;

using System.Runtime.CompilerServices;

internal sealed class DefaultChecksum : ITextSink
{
	public DefaultChecksum()
	{
	}

	public void SetEncoding(RandomSource3 random)
	{
	}

	[SpecialName]
	public string Text()
	{
		return StringTable.GetString(-301848436);
	}

	public int Decode(byte[] data, int offset)
	{
		// For example, length 16 and offset 13 give a count of 3 and fill bytes 13 to 15 with 3.
		// An offset equal to the length writes nothing and returns 0.
		int count = data.Length - offset;
		byte padValue = (byte)count;
		while (offset < data.Length)
		{
			data[offset++] = padValue;
		}
		return count;
	}

	public int DecodeAll(byte[] data)
	{
		byte padValue = data[data.Length - 1];
		int padLength = padValue;
		int padStart = data.Length - padLength;
		// This is negative, and so all ones after the shift, when the pad is longer than the data
		// or the last byte is 0.
		int error = (padStart | (padLength - 1)) >> 31;
		for (int i = 0; i < data.Length; i++)
		{
			// The mask is all ones only for i at or past padStart, so only pad bytes are compared.
			// Every byte is still visited for every input.
			error |= (data[i] ^ padValue) & (~((i - padStart) >> 31));
		}
		if (error != 0)
		{
			throw new PaddingException(StringTable.GetString(-301847720));
		}
		return padLength;
	}
}

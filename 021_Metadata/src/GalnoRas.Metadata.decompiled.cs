/*
 * Maps small integer codes to display names drawn from a shared string table, trims and left-pads
 * byte arrays, and holds a block of ten integers. It also copies a shared volatile value into
 * caller variables and wraps Array.Clear. Each label table is a static dictionary built once per
 * type, and several tables reuse the same string ids for the same codes.
 */
using System;
using System.Collections.Generic;

internal sealed class ShortLabelTable : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510310054) },
		{ 1, StringTable.GetTagName(-510310112) }
	};
}
internal sealed class ToggleLabelTable : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510332882) },
		{ 1, StringTable.GetTagName(-510332917) }
	};
}
/// <summary>
/// Keys run from -1 to 3. Codes 0 and 2 use the same string ids as codes 0 and 1 in
/// ShortLabelTable.
/// </summary>
internal sealed class StateLabelTable : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
	{
		{
			-1,
			StringTable.GetTagName(-510310068)
		},
		{
			0,
			StringTable.GetTagName(-510310054)
		},
		{ 1, StringTable.GetTagName(-510316115) },
		{ 2, StringTable.GetTagName(-510310112) },
		{ 3, StringTable.GetTagName(-510308702) }
	};
}
internal sealed class ByteArrayUtil
{
	/// <summary>
	/// Returns the same array instance when the first byte is nonzero, and a new, shorter copy
	/// otherwise. An empty array makes the first read of data[0] throw.
	/// </summary>
	public static byte[] TrimLeadingZeros(byte[] data)
	{
		int offset = 0;
		// The loop stops on the first nonzero byte or at the last element, leaving offset one past
		// that index. For {0,0,5} it stops with offset 3, and the decrement makes it 2, so {5} is
		// returned.
		while (true)
		{
			int index = offset++;
			if (data[index] != 0)
			{
				break;
			}
			if (offset < data.Length)
			{
				continue;
			}
			break;
		}
		// For an all-zero array such as {0,0}, offset ends at 1 after this step, so a single zero
		// byte is kept instead of an empty array.
		offset--;
		if (offset > 0)
		{
			byte[] trimmed = new byte[data.Length - offset];
			Buffer.BlockCopy(data, offset, trimmed, 0, trimmed.Length);
			return trimmed;
		}
		return data;
	}

	/// <summary>
	/// Right-aligns data in a zero-filled array of the given length, so {5} with length 3 gives
	/// {0,0,5}. If data is longer than length, the destination offset is negative and BlockCopy
	/// throws.
	/// </summary>
	public static byte[] PadLeft(byte[] data, int length)
	{
		byte[] padded = new byte[length];
		Buffer.BlockCopy(data, 0, padded, padded.Length - data.Length, data.Length);
		return padded;
	}

	public static byte[] Transform(KeyPair keyPair, byte[] data)
	{
		// The result is whatever KeyPair.Transform returns, with no trimming or padding applied
		// here.
		return keyPair.Transform(data);
	}
}
internal sealed class ThreeStateLabelTable : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510326929) },
		{ 1, StringTable.GetTagName(-510326914) },
		{ 2, StringTable.GetTagName(-510326945) }
	};
}
internal sealed class BinaryLabelTable : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510310708) },
		{ 1, StringTable.GetTagName(-510310719) }
	};
}
internal sealed class PairLabelTable : EnumValueInterpreter<int>
{
	private static readonly Dictionary<int, string> labels = new Dictionary<int, string>
	{
		{ 0, StringTable.GetTagName(-510310054) },
		{ 1, StringTable.GetTagName(-510310112) }
	};
}
/// <summary>
/// The setters are internal, so only code in this assembly can fill the ten values. Values not set
/// stay at 0.
/// </summary>
internal sealed class CounterBlock : BinaryRecord
{
	private int firstValue;

	private int secondValue;

	private int thirdValue;

	private int fourthValue;

	private int fifthValue;

	private int sixthValue;

	private int seventhValue;

	private int eighthValue;

	private int ninthValue;

	private int tenthValue;

	public int FirstValue()
	{
		return firstValue;
	}

	internal void FirstValue(int value)
	{
		firstValue = value;
	}

	public int SecondValue()
	{
		return secondValue;
	}

	internal void SecondValue(int value)
	{
		secondValue = value;
	}

	public int ThirdValue()
	{
		return thirdValue;
	}

	internal void ThirdValue(int value)
	{
		thirdValue = value;
	}

	public int FourthValue()
	{
		return fourthValue;
	}

	internal void FourthValue(int value)
	{
		fourthValue = value;
	}

	public int FifthValue()
	{
		return fifthValue;
	}

	internal void FifthValue(int value)
	{
		fifthValue = value;
	}

	public int SixthValue()
	{
		return sixthValue;
	}

	internal void SixthValue(int value)
	{
		sixthValue = value;
	}

	public int SeventhValue()
	{
		return seventhValue;
	}

	internal void SeventhValue(int value)
	{
		seventhValue = value;
	}

	public int EighthValue()
	{
		return eighthValue;
	}

	internal void EighthValue(int value)
	{
		eighthValue = value;
	}

	public int NinthValue()
	{
		return ninthValue;
	}

	internal void NinthValue(int value)
	{
		ninthValue = value;
	}

	public int TenthValue()
	{
		return tenthValue;
	}

	internal void TenthValue(int value)
	{
		tenthValue = value;
	}
}
internal static class VolatileSync
{
	private static volatile int source;

	private static volatile int sink;

	public static void Refresh(ref byte value)
	{
		// The cast keeps only the low 8 bits, so a source value of 300 becomes 44.
		value = (byte)source;
		sink = value;
	}

	public static void Refresh(ref int value)
	{
		value = source;
		sink = value;
	}

	public static void Refresh(ref long value)
	{
		value = source;
		// The long receives the full int source value, while sink receives only the low 32 bits.
		sink = (int)value;
	}

	public static void Refresh(ref char value)
	{
		value = (char)source;
		sink = value;
	}

	public static void ClearRange(Array array, int index, int length)
	{
		Array.Clear(array, index, length);
	}

	public static void ClearAll(Array array)
	{
		// For a one-dimensional array, GetLength(0) is its length, so every element is cleared.
		ClearRange(array, 0, array.GetLength(0));
	}
}

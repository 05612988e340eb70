/*
 * A record whose length is set to ten bytes, carrying two integers that are serialized as a marker
 * byte followed by four value bytes, once for each integer.
 */
using System;

internal sealed class ByteRecord : RecordBase
{
	private int firstValue;

	private int secondValue;

	public ByteRecord()
		: base(10)
	{
	}

	public int GetFirstValue()
	{
		return firstValue;
	}

	public void SetFirstValue(int value)
	{
		firstValue = value;
	}

	public int GetSecondValue()
	{
		return secondValue;
	}

	public void SetSecondValue(int value)
	{
		secondValue = value;
	}

	public override string FormatText(params string[] whispers)
	{
		return string.Format(StringTable.GetString2(-231421945), (object[])whispers);
	}

	public override byte[] SerializeBytes()
	{
		byte[] array = new byte[GetLength()];
		// Layout is [162][first x4][160][second x4], which fills exactly ten bytes. BitConverter
		// writes in machine byte order.
		array[0] = 162;
		Array.Copy(BitConverter.GetBytes(firstValue), 0, array, 1, 4);
		array[5] = 160;
		Array.Copy(BitConverter.GetBytes(secondValue), 0, array, 6, 4);
		return array;
	}
}

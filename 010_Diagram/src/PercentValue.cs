/*
 * Holds a percentage as a fraction: the double constructor stores value/100, and FormatText
 * multiplies by 100 and rounds to four decimals, so 12.5 is stored as 0.125. SerializeBytes writes
 * tag byte 33, then the double's bytes.
 */
using System;

internal sealed class PercentValue : NumericRecord
{
	public PercentValue(byte[] data, int offset)
		: base(data, offset)
	{
	}

	public PercentValue(double value)
		: base(value)
	{
		SetValue(value / 100.0);
	}

	public override string FormatText(params string[] units)
	{
		double value = Math.Round(GetValue() * 100.0, 4);
		return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(value), StringTable.GetString2(-231431463));
	}

	public override byte[] SerializeBytes()
	{
		byte[] array = new byte[GetLength()];
		array[0] = 33;
		byte[] array2 = BinaryConverter.CreateDoubleBytes(GetValue());
		Array.Copy(array2, 0, array, 1, array2.Length);
		return array;
	}
}

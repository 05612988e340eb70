/*
 * Numeric record whose stored value is in days, while its constructor and its text use minutes,
 * converted with precision argument 4.
 */
using System;

internal sealed class DoubleValue4 : NumericRecord
{
	public DoubleValue4(byte[] data, int offset)
		: base(data, offset)
	{
	}

	public DoubleValue4(double minutes)
		: base(0d)
	{
		SetValue(DiagramValueConverter.MinutesToDays(minutes, 4));
	}

	public override string FormatText(params string[] args)
	{
		double minutes = DiagramValueConverter.DaysToMinutes(GetValue(), 4);
		return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(minutes), StringTable.GetString2(-231450818));
	}

	public override byte[] SerializeBytes()
	{
		// Byte 0 holds the tag 46 and the double's bytes follow from byte 1, so GetLength must
		// cover one tag byte plus the value bytes.
		byte[] bytes = new byte[GetLength()];
		bytes[0] = 46;
		byte[] valueBytes = BinaryConverter.CreateDoubleBytes(GetValue());
		Array.Copy(valueBytes, 0, bytes, 1, valueBytes.Length);
		return bytes;
	}
}

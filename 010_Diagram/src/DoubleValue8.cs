/*
 * A numeric record that stores a double in inches but takes it in and shows it in picas,
 * converting with precision 4 in both directions.
 */
using System;

internal sealed class DoubleValue8 : NumericRecord
{
	public DoubleValue8(byte[] data, int offset) : base(data, offset)
	{
	}

	public DoubleValue8(double value) : base(0.00D)
	{
		SetValue(DiagramValueConverter.PicasToInches(value, 4));
	}

	public override string FormatText(params string[] args)
	{
		double number = DiagramValueConverter.InchesToPicas(GetValue(), 4);
		return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(number), StringTable.GetString2(-231453848));
	}

	public override byte[] SerializeBytes()
	{
		byte[] array = new byte[GetLength()];
		// Layout: tag byte 51 at index 0, then the double's bytes from index 1 onward. GetLength
		// must leave room for all of them.
		array[0] = 51;
		byte[] valueBytes = BinaryConverter.CreateDoubleBytes(GetValue());
		Array.Copy(valueBytes, 0, array, 1, valueBytes.Length);
		return array;
	}
}

/*
 * Numeric record holding one double that passes through ScaleFactorBToInches on construction and
 * through InchesToScaleFactorB before display; it is serialized as the byte 53 followed by the
 * double's bytes.
 */
using System;

internal sealed class DoubleValue2 : NumericRecord
{
	public DoubleValue2(byte[] data, int offset) : base(data, offset)
	{
	}
	public DoubleValue2(double value) : base(0D)
	{
			// The base is built with 0 and then overwritten with the converted value.
			SetValue(DiagramValueConverter.ScaleFactorBToInches(value, 4));
	}
	public override string FormatText(params string[] args)
	{
			double converted = DiagramValueConverter.InchesToScaleFactorB(GetValue(), 4);
			return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(converted), StringTable.GetString2(-231421462));
	}
	public override byte[] SerializeBytes()
	{
			// The array is sized by GetLength(), which must cover 1 plus the double's byte count
			// for the copy at offset 1 to fit.
			byte[] result = new byte[GetLength()];
			result[0] = 53;
			byte[] valueBytes = BinaryConverter.CreateDoubleBytes(GetValue());
				Array.Copy(valueBytes, 0, result, 1, valueBytes.Length);
			return result;
	}
}

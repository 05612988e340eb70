/*
 * Numeric record holding one double that DiagramValueConverter converts on construction and
 * converts back for display, serialized as the byte 66 followed by the double's bytes.
 */
using System;

internal sealed class AltDoubleValue : NumericRecord
{
	public AltDoubleValue(byte[] data, int offset) : base(data, offset)
	{
	}
	public AltDoubleValue(double value) : base(0D)
	{
			// The base is built with 0 and then overwritten, so the stored value is always the
			// converted one.
			SetValue(DiagramValueConverter.FeetToInchesAlternate(value, 4));
	}
	public override string FormatText(params string[] args)
	{
			double converted = DiagramValueConverter.InchesToFeetOther(GetValue(), 4);
			return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(converted), StringTable.GetString2(-231453526));
	}
	public override byte[] SerializeBytes()
	{
			// GetLength() must be at least 1 plus the double's byte count or Array.Copy throws.
			byte[] result = new byte[GetLength()];
			result[0] = 66;
			byte[] valueBytes = BinaryConverter.CreateDoubleBytes(GetValue());
				Array.Copy(valueBytes, 0, result, 1, valueBytes.Length);
			return result;
	}
}

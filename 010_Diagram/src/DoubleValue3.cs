/*
 * Numeric record holding one double, shown as text rounded to four decimals and serialized as tag
 * byte 83 followed by the double's bytes.
 */
using System;

using Aspose.Diagram;

internal sealed class DoubleValue3 : NumericRecord
{
	// Constructors
	public DoubleValue3(byte[] data, int length) : base(data, length) {}
	public DoubleValue3(double value) : base(value) {}

	// Functions
	public override string FormatText(params string[] a)
	{
		double num = System.Math.Round(this.GetValue(), 4);
		return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(num), StringTable.GetString2(-231453831));
	}
	
	public override byte[] SerializeBytes()
	{
		// GetLength sets the buffer size, so it must cover the tag byte plus the double bytes
		// copied from offset 1.
		byte[] array = new byte[this.GetLength()];
		array[0] = 83;
		byte[] value = BinaryConverter.CreateDoubleBytes(this.GetValue());
		System.Array.Copy(value, 0, array, 1, value.Length);
		return array;
	}
}

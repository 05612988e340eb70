/*
 * Numeric record that stores a length in inches while exposing it in points. The points
 * constructor converts to inches, FormatText converts back to points for display, and
 * SerializeBytes emits a one-byte tag followed by the double.
 */
using System;

internal sealed class FloatingPointValue : NumericRecord
{
	public FloatingPointValue(byte[] data, int offset) : base(data, offset)
	{
	}

	public FloatingPointValue(double points) : base(0.0)
	{
		this.SetValue(DiagramValueConverter.PointsToInches(points, 4));
	}

	public override string FormatText(params string[] args)
	{
		double num = DiagramValueConverter.InchesToPoints(this.GetValue(), 4);
		return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(num), StringTable.GetString2(-231453487));
	}

	public override byte[] SerializeBytes()
	{
		// GetLength must cover the tag byte plus the double's bytes, otherwise Array.Copy throws.
		byte[] array = new byte[this.GetLength()];
		array[0] = 50;
		byte[] array2 = BinaryConverter.CreateDoubleBytes(this.GetValue());
		Array.Copy(array2, 0, array, 1, array2.Length);
		return array;
	}
}

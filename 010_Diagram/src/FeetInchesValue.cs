/*
 * Numeric record for a length. The second constructor builds the value from two parts through
 * DiagramValueConverter. FormatText splits the value back into a whole part and a converted
 * remainder. SerializeBytes writes a tag byte followed by the value's double bytes.
 */
using System;

internal sealed class FeetInchesValue : NumericRecord
{
	public FeetInchesValue(byte[] e, int f) : base(e, f)
	{
	}

	public FeetInchesValue(double e, double f) : base((double)0)
	{
		this.SetValue(DiagramValueConverter.ScaleFactorAToInches(e + DiagramValueConverter.InchesToFeet(f, 4), 4));
	}

	public override string FormatText(params string[] e)
	{
		double num = DiagramValueConverter.InchesToScaleFactorA(this.GetValue(), 4);
		// Casting to int truncates toward zero, so 2.75 gives a whole part of 2, and the 0.75
		// remainder is converted on its own.
		double value = (int)num;
		double num1 = DiagramValueConverter.FeetToInches(num - value, 4);
		return string.Format(StringTable.GetString2(-231421975), DiagramValueConverter.FormatInvariantNumber(value), StringTable.GetString2(-231422198), DiagramValueConverter.FormatInvariantNumber(num1));
	}

	public override byte[] SerializeBytes()
	{
		byte[] numArray = new byte[this.GetLength()];
		// Tag 52 goes at index 0 and the double bytes are copied from index 1, so GetLength must
		// cover one byte plus those bytes or Array.Copy throws.
		numArray[0] = 52;
		byte[] numArray1 = BinaryConverter.CreateDoubleBytes(this.GetValue());
		Array.Copy(numArray1, 0, numArray, 1, (int)numArray1.Length);
		return numArray;
	}
}

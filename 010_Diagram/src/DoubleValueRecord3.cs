/// <summary>
/// Numeric record that stores inches, while its double constructor takes centimetres and FormatText
/// shows centimetres; DiagramValueConverter converts in each direction.
/// </summary>
internal sealed class DoubleValueRecord3 : NumericRecord
{
	public DoubleValueRecord3(byte[] data, int offset)
		: base(data, offset)
	{
	}

	public DoubleValueRecord3(double value)
		: base(0.0)
	{
		this.SetValue(DiagramValueConverter.CentimetresToInches(value, 4));
	}

	public override string FormatText(params string[] args)
	{
		double value = DiagramValueConverter.InchesToCentimetres(this.GetValue(), 4);
		return string.Format(StringTable.GetString2(-231418400), (object)DiagramValueConverter.FormatInvariantNumber(value), (object)StringTable.GetString2(-231422106));
	}

	public override byte[] SerializeBytes()
	{
		// The output is a marker byte followed by the double's bytes, in an array sized by
		// GetLength, which must leave room for both or the copy throws.
		byte[] array = new byte[this.GetLength()];
		array[0] = 69;
		byte[] array2 = BinaryConverter.CreateDoubleBytes(this.GetValue());
		System.Array.Copy(array2, 0, array, 1, array2.Length);
		return array;
	}
}

/*
 * Numeric record whose text form formats the value invariantly with a fixed suffix, and whose
 * bytes begin with a marker byte.
 */
using Aspose.Diagram;

using System;
using System.Xml.XPath;

internal sealed class NumericRecord2 : NumericRecord
{
	public NumericRecord2(byte[] data, int offset)
		: base(data, offset)
	{
	}

	public NumericRecord2(double value)
		: base(value)
	{
	}

	public override string FormatText(params string[] args)
	{
		return string.Format(StringTable.GetString2(-231418400), DiagramValueConverter.FormatInvariantNumber(GetValue()), StringTable.GetString2(-231453533));
	}

	public override byte[] SerializeBytes()
	{
		// Byte 0 is 65 and the double's bytes follow from index 1, so wuu() must be at least one
		// more than their length or Array.Copy throws.
		byte[] array = new byte[wuu()];
		array[0] = 65;
		byte[] bytes = BinaryConverter.CreateDoubleBytes(GetValue());
		Array.Copy(bytes, 0, array, 1, bytes.Length);
		return array;
	}
}

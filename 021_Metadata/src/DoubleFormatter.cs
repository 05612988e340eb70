/*
 * Exposes a payload as a floating-point element; the double is decoded from the raw bytes on every
 * read and formatted into the identifier text.
 */
using System.Runtime.CompilerServices;

internal sealed class DoubleFormatter : BinaryPayload<double>
{
	[SpecialName]
	public override ElementDataType GetDataType()
	{
		return ElementDataType.Float;
	}

	[SpecialName]
	public override double GetSourceValue()
	{
		return ByteConverter.ReadDouble(GetRawBytes());
	}

	public override string GetIdentifier()
	{
		return string.Format(StringTable.GetTagName(-510349361), GetSourceValue());
	}
}

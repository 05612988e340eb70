/// <summary>
/// Decodes its raw bytes as an unsigned 64-bit integer and uses that number's decimal text as its
/// identifier.
/// </summary>
internal sealed class UnsignedLongTag : BinaryPayload<ulong>
{
	public override ElementDataType GetDataType()
	{
		return ElementDataType.UnsignedInteger;
	}

	public override ulong GetSourceValue()
	{
		return ByteConverter.ReadULong(this.GetRawData());
	}

	public override string GetIdentifier()
	{
		return this.GetSourceValue().ToString();
	}
}

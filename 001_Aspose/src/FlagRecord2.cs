/// <summary>
/// Type 25 record whose payload is one boolean, written by BinaryCodec.EncodeBool and read back by
/// GetFlag.
/// </summary>
internal sealed class FlagRecord2 : EncodedBlock
{
	public FlagRecord2(bool c, bool e, byte[] g)
		: base((RecordType)25, c, e, g)
	{
	}

	public FlagRecord2(bool c, bool e)
		: base((RecordType)25, c, false, BinaryCodec.EncodeBool(e))
	{
	}

	public bool GetFlag()
	{
		return BinaryCodec.DecodeBool(GetPayload());
	}
}

/// <summary>
/// Record of type cblx whose payload is a 32-bit unsigned value. When a long is encoded, only its
/// low 32 bits are kept.
/// </summary>
internal sealed class UIntRecord : EncodedBlock
{
	public UIntRecord(bool c, bool e, byte[] g) : base(RecordType.cblx, c, e, g)
	{
	}

	public UIntRecord(bool c, long e) : base(RecordType.cblx, c, false, BinaryCodec.EncodeUInt32((uint)e))
	{
	}

	protected static byte[] EncodeValue(long c)
	{
		return BinaryCodec.EncodeUInt32((uint)c);
	}

	public long DecodeValue()
	{
		return BinaryCodec.DecodeUInt32(GetPayload());
	}
}

/// <summary>
/// A record of type xfFrtRef whose payload holds a long value. The long constructor stores the
/// value's bits as ulong bytes through ByteConverter2, and GetValue and GetStoredValue read it back
/// from payload offset 0.
/// </summary>
internal sealed class IntegerRecord2:EncodedBlock
{
	public IntegerRecord2(bool fCm, bool fFc, byte[] rgce)
		: base(RecordType.xfFrtRef, fCm, fFc, rgce)
	{
	}

	public IntegerRecord2(bool fCm, long lA)
			: base(RecordType.xfFrtRef, fCm, false, ByteConverter2.ToBytes((ulong)lA))
	{
	}

	protected static byte[] EncodeValue(long lA)
	{
		return ByteConverter2.ToBytes((ulong)lA);
	}

	public long GetValue()
	{
		return IntegerCodec.ReadAt(GetPayload(), 0);
	}

	public long GetStoredValue()
	{
		return GetValue();
	}
}

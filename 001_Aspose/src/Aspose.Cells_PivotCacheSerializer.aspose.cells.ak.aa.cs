/// <summary>
/// SetScope must run before Scope. It casts the record to ResultWrapper2 and caches it together
/// with the record's random source and a mode value from its context. Each Scope call has the
/// context's KeyedCipher fill a fresh, cipher-sized header and payload, then wraps both in an
/// OperandPair.
/// </summary>
internal sealed class PivotCacheSerializer : IScopeHolder
{
	private ResultWrapper2 result;

	private int mode;

	private RandomSource3 random;

	public PivotCacheSerializer()
	{
	}

	private void Initialize(RecordBase3 record)
	{
		result = (ResultWrapper2)record;
		random = record.bymx();
		mode = result.GetContext().anun();
	}

	private OperandPair CreatePair()
	{
		KeyedCipher cipher = result.GetContext().anup();
		byte[] payload = new byte[cipher.GetTotalLength()];
		byte[] header = new byte[cipher.GetOffsetC()];
		cipher.EncryptPayload(header, payload, random);
		return new OperandPair(new EncodedBlob(result.GetContext(), header), new fhf(result.GetContext(), payload));
	}

	public void SetScope(RecordBase3 record)
	{
		Initialize(record);
	}

	public OperandPair Scope()
	{
		return CreatePair();
	}
}

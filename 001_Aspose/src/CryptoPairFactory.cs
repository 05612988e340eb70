/// <summary>
/// Builds an OperandPair from two new buffers sized and filled by the context's decoder with the
/// random source. SetScope must run first to supply both.
/// </summary>
internal sealed class CryptoPairFactory : IScopeHolder
{
	private ChannelContext context;
	private RandomSource3 random;

	public CryptoPairFactory()
	{
	}

	public void SetScope(RecordBase3 param)
	{
		kbp d = (kbp)(object)param;
		this.context = d.bxbi();
		this.random = d.bymx();
	}

	public OperandPair Scope()
	{
		RecordReader reader = this.context.GetDecoder();
		byte[] abyte0 = new byte[reader.avvt()];
		byte[] abyte1 = new byte[reader.avvu()];
		reader.avvr(abyte1, abyte0, this.random);
		return new OperandPair(new RecordWrapper(this.context, abyte1), new PayloadMessage(this.context, abyte0));
	}
}

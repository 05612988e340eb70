/// <summary>
/// Record created with a fixed 256 passed to its base; it carries a ReaderContext that GetPayload
/// returns.
/// </summary>
internal sealed class PayloadMessage3 : RecordBase3
{
	private ReaderContext context;

	public PayloadMessage3(RandomSource3 source, ReaderContext context)
		: base(source, 256)
	{
		this.context = context;
	}

	public ReaderContext GetPayload()
	{
		return context;
	}
}

/// <summary>
/// Wraps a byte payload, passing it through ArrayCopier.acrp when stored and again in each of the
/// two identical getters.
/// </summary>
internal sealed class PayloadMessage : ContextualBase
{
	internal readonly byte[] payload;

	public PayloadMessage(ChannelContext context, byte[] data)
		: base(true, context)
	{
		payload = ArrayCopier.acrp(data);
	}

	public byte[] CopyPayload()
	{
		return ArrayCopier.acrp(payload);
	}

	public byte[] ClonePayload()
	{
		return ArrayCopier.acrp(payload);
	}
}

/// <summary>
/// Attaches to a graphics writer with subscription options, and detaches from it again.
/// </summary>
internal interface IAttachable
{
	void Detach(IGraphicsWriter writer);
	void Attach(IGraphicsWriter writer, ISubscriptionOptions options);
}

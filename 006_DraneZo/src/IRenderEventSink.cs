/// <summary>
/// Sink that is attached to a document writer through Attach.
/// </summary>
internal interface IRenderEventSink
{
	void Attach(IDocumentWriter5 writer);
}

/// <summary>
/// Receives an IDocumentWriter2 through Receive, returning nothing to the caller.
/// </summary>
internal interface IPayloadReceiver

{
	void Receive(IDocumentWriter2 writer);

}

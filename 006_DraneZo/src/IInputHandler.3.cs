/// <summary>
/// Contract that processes input against a document session.
/// </summary>
internal interface IInputHandler
{
	void Handle(IDocumentSession session);
}

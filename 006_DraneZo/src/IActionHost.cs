/// <summary>
/// Document node returning separate INamedItem values for open and close actions.
/// </summary>
internal interface IActionHost : IDocumentNode
{
	INamedItem GetOpenActions();

	INamedItem GetCloseActions();
}

/// <summary>
/// Declares a single getter that returns an IDocumentElement.
/// </summary>
internal interface IContextProvider2
{
	IDocumentElement GetContext();
}

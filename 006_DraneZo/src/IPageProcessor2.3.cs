using DraneZo;

/// <summary>
/// Processes one DraneZo Page within the given document context.
/// </summary>
internal interface IPageProcessor2
{
	FormResult Process(IDocumentContext2 context, Page page);
}

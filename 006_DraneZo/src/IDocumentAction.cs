internal interface IDocumentAction
{
	string GetName();

	/// <summary>
	/// Acts on a whole DraneZo.Document, not on a single page.
	/// </summary>
	void Execute(DraneZo.Document document, IActionContext context);
}

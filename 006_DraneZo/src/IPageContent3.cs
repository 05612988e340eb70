/// <summary>
/// Disposable page content node with a settable visibility flag.
/// </summary>
internal interface IPageContent3 : rwr, IDocumentReader, INode2, System.IDisposable
{
	bool IsVisible();

	void SetVisible(bool visible);
}

/// <summary>
/// Mutable holder for a document model, its current page content writer and an active flag; nothing
/// ties the three together, so callers must keep them consistent.
/// </summary>
internal sealed class DocumentState
{
	#region Fields

	private bool active;
	private DocumentModel document;
	private IPageContentWriter cursor;

	#endregion

	#region Properties

	public DocumentModel GetDocument() => this.document;
	
	public void SetDocument(DocumentModel value)
	{
		this.document = value;
	}

	public IPageContentWriter GetCursor() => this.cursor;

	public void SetCursor(IPageContentWriter value)
	{
		this.cursor = value;
	}

	public bool IsActive()
	{
		return this.active;
	}

	public void SetActive(bool value)
	{
		this.active = value;
	}

	#endregion
}

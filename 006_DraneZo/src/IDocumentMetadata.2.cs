/// <summary>
/// Write-only setters for a document's author and title strings.
/// </summary>
internal interface IDocumentMetadata
{
	void SetAuthor(string author);

	void SetTitle(string title);
}

/// <summary>
/// Returns six document regions, header through columns, each as its own type.
/// </summary>
internal interface IDocumentParts
{
	aaev GetHeader();

	IListItemProvider GetBody();

	IResourceLoader3 GetFooter();

	IRendererFactory GetSidebar();

	IEntryCollection GetMargins();

	gca GetColumns();
}

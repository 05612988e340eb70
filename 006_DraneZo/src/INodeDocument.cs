/// <summary>
/// Document node contract that redeclares GetRoot, GetMetadata and GetContent with new, hiding the
/// inherited members of the same names.
/// </summary>
internal interface INodeDocument : IStyledNode, PdfObject, IObjectNode
{
	new IContainerNode GetRoot();

	new MetadataNode GetMetadata();

	new ContentNode GetContent();
}

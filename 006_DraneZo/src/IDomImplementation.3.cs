/// <summary>
/// Script-exposed DOM implementation contract for checking features and for creating document
/// types, documents and HTML documents, with each method bound to its script name and some creation
/// parameters carrying an execution hint attribute.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("DOMImplementation")]
[ElementType(ElementKind.Exposed)]
internal interface IDomImplementation
{
	[BindingName("hasFeature")]
	bool HasFeature();

	[BindingName("createDocumentType")]
	DocumentTypeNode CreateDocumentType(string qualifiedName, string publicId, string systemId);

	[BindingName("createDocument")]
	NamespaceScope CreateDocument([ExecutionHint] string namespaceUri, string qualifiedName, [ExecutionHint] DocumentTypeNode doctype);

	[BindingName("createHTMLDocument")]
	NamespaceScope CreateHTMLDocument([ExecutionHint] string title);
}

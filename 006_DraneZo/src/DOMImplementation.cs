/// <summary>
/// Script-visible factory for document types, namespaced documents and HTML documents, with each
/// method exposed to script under a lower-camel-case JsName.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("DOMImplementation")]
[InterfaceVersion(VersionKind.Version3)]
internal interface DOMImplementation
{
	[JsName("hasFeature")]
	bool HasFeature();

	[JsName("createDocumentType")]
	DocumentTypeNode CreateDocumentType(string qualifiedName, string publicId, string systemId);

	/// <summary>
	/// CreateDocument takes a namespace, a qualified name and an optional doctype node.
	/// </summary>
	[JsName("createDocument")]
	DomDocument CreateDocument([NamespaceUri] string nspace, string qualifiedName, [NamespaceUri] DocumentTypeNode doctype);

	[JsName("createHTMLDocument")]
	DomDocument CreateHtmlDocument([NamespaceUri] string title);
}

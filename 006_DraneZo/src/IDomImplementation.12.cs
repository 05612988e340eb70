/*
 * Factory exposed to script for document types, documents and HTML documents.
 */
using System.Runtime.InteropServices;

#pragma warning disable CS1591
[ComVisible(true)]
[ElementMarker]
[ElementName("DOMImplementation")]
[ExtensionKind(ElementKind.Public)]
internal interface IDomImplementation
{
	[ElementName("hasFeature")]
	bool HasFeature();

	[ElementName("createDocumentType")]
	DocumentType CreateDocumentType(string qualifiedName, string publicId, string systemId);

	/// <summary>
	/// namespaceUri and doctype are marked CanBeNull, but qualifiedName is not.
	/// </summary>
	[ElementName("createDocument")]
	NodeSource CreateDocument([CanBeNull] string namespaceUri, string qualifiedName, [CanBeNull] DocumentType doctype);

	/// <summary>
	/// title is marked CanBeNull, so an HTML document can be requested without one.
	/// </summary>
	[ElementName("createHTMLDocument")]
	NodeSource CreateHtmlDocument([CanBeNull] string title);
}
#pragma warning restore CS1591

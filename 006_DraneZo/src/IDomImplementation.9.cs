/*
 * Script-visible DOMImplementation offering a feature check and creation of document types,
 * generic documents and HTML documents; the namespaceUri, doctype and title parameters are marked
 * pcp.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("DOMImplementation")]
[Provider(ProviderKind.Script)]
internal interface IDomImplementation
{
	[SerialName("hasFeature")]
	bool HasFeature();

	[SerialName("createDocumentType")]
	tzl CreateDocumentType(string qualifiedName, string publicId, string systemId);

	[SerialName("createDocument")]
	ParentNode CreateDocument([pcp] string namespaceUri, string qualifiedName, [pcp] tzl doctype);

	[SerialName("createHTMLDocument")]
	ParentNode CreateHtmlDocument([pcp] string title);
}

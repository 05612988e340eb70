/*
 * Script-exposed DOMImplementation in which each method carries its script name through JsName,
 * covering hasFeature and the creation of document types, documents and HTML documents.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[JsName("DOMImplementation")]
[ComInterfaceKind((VersionLevel)3)]
internal interface IDomImplementation
{
	[JsName("hasFeature")]
	bool HasFeature();

	[JsName("createDocumentType")]
	aayt CreateDocumentType(string qualifiedName, string publicId, string systemId);

	/// <summary>
	/// The namespace and doctype parameters are marked with jxj, as is the title of
	/// CreateHtmlDocument; qualifiedName is not.
	/// </summary>
	[JsName("createDocument")]
	InsertRule CreateDocument([jxj] string namespaceUri, string qualifiedName, [jxj] aayt doctype);

	[JsName("createHTMLDocument")]
	InsertRule CreateHtmlDocument([jxj] string title);
}

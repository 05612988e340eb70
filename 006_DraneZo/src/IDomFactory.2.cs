/// <summary>
/// COM-visible DOM implementation object, exposed under the DOMImplementation name. It reports
/// feature support and creates document types, generic documents and HTML documents. Several of its
/// parameters carry the Browser attribute.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InteropMarker]
[DomProperty("DOMImplementation")]
[ComVersionAttribute(ComVersion.i4)]
internal interface IDomFactory
{
  [DomProperty("hasFeature")]
  bool HasFeature();
  [DomProperty("createDocumentType")]
  nf CreateDocumentType(string qualifiedName, string publicId, string systemId);
  [DomProperty("createDocument")]
  HtmlDocument CreateDocument([Browser]string namespaceUri, string qualifiedName, [Browser]nf doctype);
  [DomProperty("createHTMLDocument")]
  HtmlDocument CreateHtmlDocument([Browser]string title);
}

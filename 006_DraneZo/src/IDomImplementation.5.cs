/*
 * Script-facing DOMImplementation whose DomName attributes bind its four members to the standard
 * DOM methods for a feature test and for creating document types, XML documents and HTML
 * documents.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("DOMImplementation")]
[Exposure(ExposureLevel.Full)]
internal interface IDomImplementation
{
    [DomName("hasFeature")]
    bool HasFeature();

    [DomName("createDocumentType")]
    nbb CreateDocumentType(string qualifiedName, string publicId, string systemId);

    [DomName("createDocument")]
    GraphicsStateValue CreateDocument([mob] string namespaceUri, string qualifiedName, [mob] nbb doctype);

    [DomName("createHTMLDocument")]
    GraphicsStateValue CreateHtmlDocument([mob] string title);
}

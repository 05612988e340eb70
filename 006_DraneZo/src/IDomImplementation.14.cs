/// <summary>
/// Mirrors the DOM name DOMImplementation: a feature test, plus factories for a document type built
/// from a qualified name and public and system ids, a document whose namespace and doctype may be
/// null, and an HTML document with an optional title.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("DOMImplementation")]
[ComVisible(CompatibilityLevel.Full)]
internal interface IDomImplementation
{
    [DomName("hasFeature")]
    bool HasFeature();
    [DomName("createDocumentType")]
    DocumentTypeNode CreateDocumentType(string qualifiedName, string publicId, string systemId);
    [DomName("createDocument")]
    Document3 CreateDocument([NullableHint]   string namespaceUri, string qualifiedName, [NullableHint]   DocumentTypeNode doctype);
    [DomName("createHTMLDocument")]
    Document3 CreateHTMLDocument([NullableHint]   string title);
}

/// <summary>
/// Exposed to script as DOMImplementation, with a feature check that takes no arguments and
/// factories for a document type, a generic document and an HTML document.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("DOMImplementation")]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IDomImplementation
{
    [DomName("hasFeature")]
    bool HasFeature();
    [DomName("createDocumentType")]
    cjr CreateDocumentType(string qualifiedName, string publicId, string systemId);
    /// <summary>
    /// Optional marks namespaceUri and doctype as parameters COM callers may omit; qualifiedName,
    /// which sits between them, carries no such mark.
    /// </summary>
    [DomName("createDocument")]
    DocumentNode2 CreateDocument
    (
        [System.Runtime.InteropServices.Optional]
        string namespaceUri, string qualifiedName,
        [System.Runtime.InteropServices.Optional]
        cjr doctype);
    /// <summary>
    /// title carries Optional, so COM callers may omit it.
    /// </summary>
    [DomName("createHTMLDocument")]
    DocumentNode2 CreateHtmlDocument
    (
        [System.Runtime.InteropServices.Optional]
        string title);
}

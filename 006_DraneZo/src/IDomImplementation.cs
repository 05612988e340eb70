/*
 * Scriptable interface tagged DOMImplementation. Each of its four members is tagged with a
 * camel-case script name: a feature check, plus factories for a document type, a namespaced
 * document, and an HTML document built from a title.
 */
using System.Runtime.InteropServices;

[Scriptable]
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Interface)]
[Tag("DOMImplementation")]
internal interface IDomImplementation
{
    [Tag("hasFeature")]
    bool HasFeature();

    [Tag("createDocumentType")]
    DocumentTypeNode CreateDocumentType(string qualifiedName, string publicId, string systemId);

    [Tag("createDocument")]
    DomDocument CreateDocument([Exposed] string namespaceUri, string qualifiedName, [Exposed] DocumentTypeNode doctype);

    [Tag("createHTMLDocument")]
    DomDocument CreateHtmlDocument([Exposed] string title);
}

/*
 * COM-visible contract mirroring the DOM DOMImplementation interface: a feature check plus
 * factories for a document type, a generic document and an HTML document.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace DraneZo;

[ComVisible(true)]
[Exposed]
[DomName("DOMImplementation")]
[RemoteAccess(AccessFlags.All)]
internal interface IDomImplementation
{
    [DomName("hasFeature")]
    bool HasFeature();

    [DomName("createDocumentType")]
    IDocumentTypeNode CreateDocumentType(string qualifiedName, string publicId, string systemId);

    /// <summary>
    /// namespaceUri and doctype carry NullableMarker, in line with the DOM signature where both may
    /// be null; qualifiedName carries no marker.
    /// </summary>
    [DomName("createDocument")]
    Document3 CreateDocument([NullableMarker] string namespaceUri, string qualifiedName, [NullableMarker] IDocumentTypeNode doctype);

    /// <summary>
    /// The title is marked nullable, as in the DOM, where leaving it out creates no title element.
    /// </summary>
    [DomName("createHTMLDocument")]
    Document3 CreateHtmlDocument([NullableMarker] string title);
}

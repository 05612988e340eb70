/*
 * Declares the script-visible DOMImplementation interface, with a feature check and factories for
 * document types, documents and HTML documents.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("DOMImplementation")]
[Flags2(DispatchKind.Dual)]
internal interface IDomImplementation
{
    [ScriptName("hasFeature")]
    bool HasFeature();

    [ScriptName("createDocumentType")]
    IDocumentTypeNode CreateDocumentType(string qualifiedName, string publicId, string systemId);

    /// <summary>
    /// The namespace URI and the doctype carry OptionalParameter, while the qualified name between
    /// them does not.
    /// </summary>
    [ScriptName("createDocument")]
    Annotation3 CreateDocument([OptionalParameter] string namespaceUri, string qualifiedName, [OptionalParameter] IDocumentTypeNode doctype);

    [ScriptName("createHTMLDocument")]
    Annotation3 CreateHtmlDocument([OptionalParameter] string title);
}

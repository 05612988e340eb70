/// <summary>
/// Exposes to COM a DOM implementation object with script names such as createDocument. It reports
/// feature support and creates document types and documents.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
[AccessHint]
[ScriptName("DOMImplementation")]
internal interface IDomImplementation
{
    /// <summary>
    /// hasFeature takes no arguments here and returns a plain bool.
    /// </summary>
    [ScriptName("hasFeature")]
    bool HasFeature();

    [ScriptName("createDocumentType")]
    kti CreateDocumentType(string qualifiedName, string publicId, string systemId);

    /// <summary>
    /// The namespace URI and the doctype carry the mrg attribute, but the qualified name does not.
    /// </summary>
    [ScriptName("createDocument")]
    DrawCommand CreateDocument([mrg] string namespaceUri, string qualifiedName, [mrg] kti doctype);

    [ScriptName("createHTMLDocument")]
    DrawCommand CreateHtmlDocument([mrg] string title);
}

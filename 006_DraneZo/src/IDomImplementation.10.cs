using System.Runtime.InteropServices;

/// <summary>
/// Provides general facilities for creating complete DOM structures of diverse nature such as SVG or XHTML.
/// </summary>
[ComVisible(true)]
[Dom]
[ApiName("DOMImplementation")]
[ComponentVersion(AttributeTarget.Both)]
internal interface IDomImplementation
{
    /// <summary>
    /// Checks if we support particular part of the DOM for an particular extension.
    /// </summary>
    [ApiName("hasFeature")]
    bool HasFeature();

    /// <summary>
    /// Creates a new empty DTD object to be filled (external document type), it can be used in combination with createDocument.
    /// </summary>
    [ApiName("createDocumentType")]
    NodeOptions CreateDocumentType(string qualifiedName, string publicId, string systemId);

    /// <summary>
    /// Allows to create and initialize a full representation of the resource indicated by ns and identifier.
    /// </summary>
    [ApiName("createDocument")]
    Document4 CreateDocument([Legacy] string ns, string qualifiedName, [Legacy] NodeOptions doctype);

    /// <summary>
    /// Creates a new HTML Document with the basic structure (head, body and title).
    /// </summary>
    [ApiName("createHTMLDocument")]
    Document4 CreateHTMLDocument([Legacy] string title);
}

/*
 * Script-visible DOMImplementation that answers hasFeature and creates document types, XML
 * documents and HTML documents.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[BindingName("DOMImplementation")]
[ComPolicy(CompatibilityMode.Full)]
internal interface IDomImplementation
{
    [BindingName("hasFeature")]
    bool HasFeature();

    [BindingName("createDocumentType")]
    ugw CreateDocumentType(string qualifiedName, string publicId, string systemId);

    /// <summary>
    /// Following the DOM standard, the namespace and doctype may be null, and both carry
    /// JsNullable, unlike qualifiedName.
    /// </summary>
    [BindingName("createDocument")]
    ElementProperties CreateDocument([JsNullable] string namespaceURI, string qualifiedName, [JsNullable] ugw doctype);

    [BindingName("createHTMLDocument")]
    ElementProperties CreateHtmlDocument([JsNullable] string title);
}

/// <summary>
/// IDocumentSaver2 that exposes a namespace URI and a DraneZo.XmpPdfAExtensionSchema.
/// </summary>
internal interface IXmpExtension : IDocumentSaver2
{
    string GetNamespaceUri();
    DraneZo.XmpPdfAExtensionSchema GetSchema();
}

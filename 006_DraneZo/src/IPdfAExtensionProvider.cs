/// <summary>
/// Declares a namespace URI and an XMP PDF/A extension schema for document transfer.
/// </summary>
internal interface IPdfAExtensionProvider : IDocumentTransfer {
    string GetNamespaceUri();

    DraneZo.XmpPdfAExtensionSchema GetSchema();
}

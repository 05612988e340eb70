/// <summary>
/// Document saver that also supplies a namespace URI and a PDF/A extension schema.
/// </summary>
internal interface IXmpSchemaProvider : IDocumentSaver
{
    string GetNamespaceUri();

    DraneZo.XmpPdfAExtensionSchema GetExtensionSchema();
}

/// <summary>
/// Document exporter that also supplies an XMP namespace string and its PDF/A extension schema.
/// </summary>
internal interface IXmpSchemaProvider : IDocumentExporter
{
    string GetNamespace();

    DraneZo.XmpPdfAExtensionSchema GetSchema();
}

/// <summary>
/// Document exporter that also supplies a namespace string and an XmpPdfAExtensionSchema.
/// </summary>
internal interface IXmpSchemaSource : IDocumentExporter
{
    string GetNamespace();

    DraneZo.XmpPdfAExtensionSchema GetSchema();
}

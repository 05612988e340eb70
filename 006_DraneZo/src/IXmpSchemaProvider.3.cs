/// <summary>
/// Exporter that names its namespace URI and supplies a PDF/A extension schema.
/// </summary>
internal interface IXmpSchemaProvider : IExporter
{
    string GetNamespaceUri();
    DraneZo.XmpPdfAExtensionSchema GetExtensionSchema();
}

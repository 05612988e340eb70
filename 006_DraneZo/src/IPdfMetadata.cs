/*
 * Exporter that reports a namespace string and builds an XmpPdfAExtensionSchema.
 */
#nullable disable
internal interface IPdfMetadata : IPdfExporter
{
  string GetNamespace();

  DraneZo.XmpPdfAExtensionSchema BuildExtensionSchema();
}

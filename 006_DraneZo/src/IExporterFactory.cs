/*
 * Creates exporters and importers from an fsa; both are returned as Color32.
 */
#nullable disable
internal interface IExporterFactory
{
  Color32 CreateExporter(fsa p0);

  Color32 CreateImporter(fsa p0);
}

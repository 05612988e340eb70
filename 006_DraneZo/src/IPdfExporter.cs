/// <summary>
/// Validate and Update both take a document, an entry cache and a path.
/// </summary>
internal interface IPdfExporter
{
  void Validate(DraneZo.Document document, EntryCache cache, string path);

  void Update(DraneZo.Document document, EntryCache cache, string path);
}

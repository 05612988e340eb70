/// <summary>
/// Loads resources from a file path or a stream and exposes a reader.
/// </summary>
internal interface IResourceLoader3 {
  IDocumentNode3 GetReader();
  void Load(string path);
  void Load(System.IO.Stream stream);
}

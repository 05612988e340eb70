/// <summary>
/// Exports an ISerializable source either into a given stream or to a file path.
/// </summary>
internal interface IFileExporter {
  void Export(ISerializable source, System.IO.Stream stream);
  void Export(ISerializable source, string path);
}

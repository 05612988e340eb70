/// <summary>
/// File or folder entry with a read-only flag, path, byte contents, a size lookup by name, and
/// Accept for an ITextRenderer.
/// </summary>
internal interface IFileEntry2 {
  bool IsFolder();
  bool IsReadOnly();
  string GetPath();
  byte[] GetData();
  void SetData(byte[] data);
  int GetSize(string name);
  void Accept(ITextRenderer renderer);
  string ToString();
}

/// <summary>
/// Disposable stream and node entry with a path and a settable modified flag.
/// </summary>
internal interface IDocumentEntry : IStreamBase, INodeContainer, INode2, System.IDisposable {
  string GetPath();
  bool IsModified();
  void SetModified(bool modified);
}

/// <summary>
/// Disposable opener that returns a FileEntry for a path, with a create option.
/// </summary>
internal interface IStreamOpener : System.IDisposable {
  FileEntry OpenStream(string path, bool create);
}

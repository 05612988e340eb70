/// <summary>
/// Disposable output destination holding a settable text writer, stream, path and title.
/// </summary>
internal interface IOutputTarget : System.IDisposable {
    System.IO.TextWriter GetWriter();
    void SetWriter(System.IO.TextWriter writer);
    System.IO.Stream GetStream();
    void SetStream(System.IO.Stream stream);
    string GetPath();
    void SetPath(string path);
    string GetTitle();
    void SetTitle(string title);
}

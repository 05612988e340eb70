/// <summary>
/// A disposable saver that writes to a path, to a stream, or with options alone, and exposes its
/// document and options.
/// </summary>
internal interface IDocumentSaver2 : System.IDisposable {
    IStreamContainer GetOptions();
    IStyledElement GetDocument();
    void Save(string path, DraneZo.SaveOptions options);
    void SaveToStream(System.IO.Stream stream, DraneZo.SaveOptions options);
    void SaveDefault(DraneZo.SaveOptions options);
}

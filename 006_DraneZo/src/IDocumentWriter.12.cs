/// <summary>
/// Disposable writer that exposes its stream source and structure and saves to a path, to a stream,
/// or with options alone.
/// </summary>
internal interface IDocumentWriter : System.IDisposable
{
    IStreamSource GetSource();
    tfs GetStructure();
    void Save(string path, DraneZo.SaveOptions options);
    void Save(System.IO.Stream stream, DraneZo.SaveOptions options);
    void Save(DraneZo.SaveOptions options);
}

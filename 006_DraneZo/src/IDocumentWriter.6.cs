/// <summary>
/// Disposable writer that saves a document with SaveOptions to a path, to a stream, or to its
/// default target.
/// </summary>
internal interface IDocumentWriter : System.IDisposable
{
    IStreamReader GetDocument();
    IContentRoot GetWriterOptions();
    void Save(string p0, DraneZo.SaveOptions p1);
    void Save(System.IO.Stream p0, DraneZo.SaveOptions p1);
    void Save(DraneZo.SaveOptions p0);
}

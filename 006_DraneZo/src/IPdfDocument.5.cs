/// <summary>
/// Disposable PDF document that exposes its IStreamContainer writer and its aahj pages. It saves
/// with SaveOptions to a file path, to a stream, or with the options alone. Each save form has an
/// async twin that returns a Task and takes a CancellationToken.
/// </summary>
internal interface IPdfDocument : System.IDisposable
{
    IStreamContainer GetWriter();
    aahj GetPages();
    void Save(string path, DraneZo.SaveOptions options);
    void Save(System.IO.Stream stream, DraneZo.SaveOptions options);
    void Save(DraneZo.SaveOptions options);
    System.Threading.Tasks.Task SaveAsync(string path, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(System.IO.Stream stream, DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
    System.Threading.Tasks.Task SaveAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken);
}

/// <summary>
/// Copies a PdfObject to a byte writer, either synchronously or as a task, with both returning a
/// long. Read fills a target by reference.
/// </summary>
internal interface IAsyncStreamCopier
{
    System.Threading.Tasks.Task<long> CopyAsync(IByteWriter writer, PdfObject source);
    long Copy(IByteWriter writer, PdfObject source);
    void Read(IStreamReader reader, ref PdfObject target);
}

/// <summary>
/// Tracks offsets and positions over a stream as long values.
/// </summary>
internal interface IContainerState : IStyleContext2, IDocumentNode
{
    long GetOffset();
    void SetOffset(long value);
    long GetPosition();
    void SetPosition(long value);
    long GetLength();
    IStreamReader GetReader();
    bool IsModified();
    PdfDictionary GetTrailer();
    long GetStartXref();
    /// <summary>
    /// Objects are addressed by object number plus generation, as in PDF indirect references.
    /// </summary>
    IContentElement GetObject(int number, int generation);
    PdfDictionary GetCatalog();
    void SetCatalog(PdfDictionary value);
    void Close();
}

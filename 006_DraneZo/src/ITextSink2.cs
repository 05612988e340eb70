/// <summary>
/// Disposable document sink with a reader, a replaceable output stream, and settable title, author,
/// subject, keywords and creator metadata, plus an open flag that can be read and set.
/// </summary>
internal interface ITextSink2 : System.IDisposable
{
    System.IO.TextReader GetReader();
    System.IO.Stream GetOutputStream();
    void SetOutputStream(System.IO.Stream stream);
    string GetTitle();
    void SetTitle(string title);
    string GetAuthor();
    void SetAuthor(string author);
    string GetSubject();
    void SetSubject(string subject);
    string GetKeywords();
    void SetKeywords(string keywords);
    string GetCreator();
    void SetCreator(string creator);
    bool IsOpen();
    void SetOpen(bool open);
}

/// <summary>
/// Reads and writes document metadata as typed pairs: strings for title, author, subject, keywords,
/// creator and version, DateTime for creation and modification, and TimeSpan for duration and time
/// offset. It also holds a trusted flag. The producer can only be read, and GetDictionary exposes
/// an IDictionaryNode.
/// </summary>
internal interface IDocumentInfo2 {
    IDictionaryNode GetDictionary();
    string GetTitle();
    void SetTitle(string value);
    string GetAuthor();
    void SetAuthor(string value);
    string GetSubject();
    void SetSubject(string value);
    string GetKeywords();
    void SetKeywords(string value);
    string GetCreator();
    void SetCreator(string value);
    string GetProducer();
    System.DateTime GetCreationDate();
    void SetCreationDate(System.DateTime value);
    System.TimeSpan GetDuration();
    void SetDuration(System.TimeSpan value);
    System.DateTime GetModifiedDate();
    void SetModifiedDate(System.DateTime value);
    System.TimeSpan GetTimeOffset();
    void SetTimeOffset(System.TimeSpan value);
    bool IsTrusted();
    void SetTrusted(bool value);
    string GetVersion();
    void SetVersion(string value);
}

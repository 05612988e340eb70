/// <summary>
/// Read-only document metadata: author, creation value, title, subject, keywords, producer and an
/// encryption flag.
/// </summary>
internal interface IDocumentInfo
{
    bzx GetAuthor();

    bool IsEncrypted();

    string GetKeywords();

    pjv GetCreated();

    string GetTitle();

    string GetSubject();

    string GetProducer();
}

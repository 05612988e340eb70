/// <summary>
/// Reports a document's version and title, and whether it is encrypted.
/// </summary>
internal interface IDocumentInfo
{
    DocumentVersion GetVersion();
    string GetTitle();
    bool IsEncrypted();
}

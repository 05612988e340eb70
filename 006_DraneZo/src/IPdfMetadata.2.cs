/// <summary>
/// Reads document info, permissions, title, author, subject and keywords.
/// </summary>
internal interface IPdfMetadata
{
    mce GetInfo();

    bool HasMetadata();

    string GetTitle();

    yua GetPermissions();

    string GetAuthor();

    string GetSubject();

    string GetKeywords();
}

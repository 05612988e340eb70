/// <summary>
/// Loads documents from a DocumentSource, a FileReference or a path string, optionally with
/// LoadSettings and a base path. Each overload that takes a password returns a LoadedDocument, and
/// a matching overload without the password returns a LoadResult typed on DocumentSource instead. A
/// caller therefore chooses the result shape by whether it passes a password.
/// </summary>
internal interface IDocumentLoader
{
    LoadedDocument Load(DocumentSource source, LoadOptions options, LoadContext context, string password);
    
    LoadedDocument Load(FileReference file, LoadOptions options, LoadContext context, string password);
    
    LoadedDocument Load(FileReference file, LoadSettings settings, LoadOptions options, LoadContext context, string password);
    
    LoadedDocument Load(string path, LoadOptions options, LoadContext context, string password);
    
    LoadedDocument Load(string path, LoadSettings settings, LoadOptions options, LoadContext context, string password);
    
    /// <summary>
    /// In the two-string overloads the base path comes first and the path second; both are strings,
    /// so passing them in the wrong order still compiles.
    /// </summary>
    LoadedDocument Load(string basePath, string path, LoadOptions options, LoadContext context, string password);
    
    LoadedDocument Load(string basePath, string path, LoadSettings settings, LoadOptions options, LoadContext context, string password);
    
    LoadResult<DocumentSource> Load(DocumentSource source, LoadOptions options, LoadContext context);

    LoadResult<DocumentSource> Load(FileReference file, LoadOptions options, LoadContext context);

    LoadResult<DocumentSource> Load(FileReference file, LoadSettings settings, LoadOptions options, LoadContext context);

    LoadResult<DocumentSource> Load(string path, LoadOptions options, LoadContext context);

    LoadResult<DocumentSource> Load(string path, LoadSettings settings, LoadOptions options, LoadContext context);

    LoadResult<DocumentSource> Load(string basePath, string path, LoadOptions options, LoadContext context);

    LoadResult<DocumentSource> Load(string basePath, string path, LoadSettings settings, LoadOptions options, LoadContext context);
}

/// <summary>
/// Loads a named resource through a scan cursor, or tries loading by id, name and table kind.
/// </summary>
internal interface IResourceLoader {
    LoadedResource LoadResource(string name, ScanCursor cursor);
    bool TryLoad(int id, string name, OpenTypeTableKind kind);
}

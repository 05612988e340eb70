/// <summary>
/// Exposes resource names, entries, an integer version and a source.
/// </summary>
internal interface IResourceSet
{
    ResourceNames GetNames();
    MatrixValue GetEntries();
    int GetVersion();
    ResourceSource GetSource();
}

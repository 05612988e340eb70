/// <summary>
/// Resource store that also writes and reads bytes, with existence checks, opening by path with or
/// without a mode, copying, and stream writes.
/// </summary>
internal interface IResourceStore : IWriter, IBytesReader
{
    bool Exists(string path);
    ResourcePath Open(string path, ResourcePath.OpenMode mode);
    System.IO.Stream Open(string path);
    void Copy(ResourcePath source, ResourcePath target);
    void Write(ResourcePath target, System.IO.Stream content);
}

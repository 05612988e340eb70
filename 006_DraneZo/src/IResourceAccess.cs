/// <summary>
/// Reports a resource's read-only, seekable, valid and existing states, and opens it as a Stream.
/// </summary>
internal interface IResourceAccess
{
    bool IsReadOnly();
    bool IsSeekable();
    bool IsValid();
    bool Exists();
    object GetValue();
    string GetName();
    System.IO.Stream Open();
}

/// <summary>
/// Blob that also carries a name and a last-modified value held as a long.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IFileBlob : IBlob2
{
    string Name { get; }
    long LastModified { get; }
}

/// <summary>
/// COM-visible, scriptable blob with an unsigned size, a content type, and a Slice that returns
/// another IBlob2 for a start and end range with its own content type.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IBlob2
{
    [DomName("size")]
    ulong Size { get; }
    [DomName("type")]
    string ContentType { get; }
    [DomName("slice")]
    IBlob2 Slice(ulong start, ulong end, string contentType);
}

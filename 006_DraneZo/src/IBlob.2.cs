/*
 * Blob-like object with a byte size, a type string and a slice operation that returns another
 * IBlob. Each member carries a DomName attribute, and IFileEntry extends this interface.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

[ComVisible(true)]
[DomObject]
[Config(ElementFlags.Visible | ElementFlags.Scriptable)]
internal interface IBlob
{
    [DomName("size")]
    ulong Size { get; }

    /// <summary>
    /// The DomName here is "type", while the C# member is named MimeType.
    /// </summary>
    [DomName("type")]
    string MimeType { get; }

    /// <summary>
    /// Start and end are ulong, so negative offsets cannot be expressed through this signature.
    /// </summary>
    [DomName("slice")]
    IBlob Slice(ulong start, ulong end, string contentType);
}

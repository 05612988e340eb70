/*
 * Script-facing blob description with a size, a MIME type and slicing by start and end position
 * with a content type.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptInterface]
[Provider(ProviderKind.Shared)]
internal interface IBlobInfo {
    [SerialName("size")]
    ulong Size {
        get;
    }
    [SerialName("type")]
    string MimeType {
        get;
    }
    /// <summary>
    /// Returns another IBlobInfo, so a slice can itself be sliced.
    /// </summary>
    [SerialName("slice")]
    IBlobInfo Slice(ulong start, ulong end, string contentType);
}

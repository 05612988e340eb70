/*
 * COM-visible interface for binary data of known size and content type that can be cut into
 * smaller pieces of the same interface type. Each member is exposed to scripts under the lowercase
 * name given by its ApiName attribute.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Definition]
[ComponentVersion(AttributeTarget.Public)]
internal interface IBlobSlice
{
    [ApiName("size")]
    ulong Size { get; }

    [ApiName("type")]
    string Type { get; }

    [ApiName("slice")]
    IBlobSlice Slice(ulong start, ulong end, string contentType);
}

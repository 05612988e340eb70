/*
 * Script-exposed image header giving width and height as ulong and the pixel data as csz, each
 * under a lowercase DomName.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ApiVersion(ApiVersionKind.Level1)]
internal interface IImageHeader
{
    [DomName("width")]
    ulong Width { get; }

    [DomName("height")]
    ulong Height { get; }

    [DomName("data")]
    csz Data { get; }
}

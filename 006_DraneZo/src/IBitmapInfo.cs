/*
 * Read-only, COM-visible bitmap description whose unsigned width, height and hne data reach script
 * under the lowercase names width, height and data.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InterfaceVersion(VersionKind.Level1)]
[xch]
internal interface IBitmapInfo
{
    [JsName("width")]
    ulong Width { get; }

    [JsName("height")]
    ulong Height { get; }

    [JsName("data")]
    hne Data { get; }
}

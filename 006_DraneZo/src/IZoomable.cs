/*
 * Scriptable browser API property tagged zoomAndPan, held as a readable and writable ushort.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.All)]
internal interface IZoomable
{
    [Tag("zoomAndPan")]
    ushort ZoomAndPan2 { get; set; }
}

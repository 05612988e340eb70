/*
 * Script-facing contract exposing zoomAndPan as a settable ushort.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.All)]
internal interface IZoomable
{
    [DomName("zoomAndPan")]
    ushort ZoomAndPan { get; set; }
}

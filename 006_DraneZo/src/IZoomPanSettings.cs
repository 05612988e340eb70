/*
 * Exposes a zoomAndPan code, COM-visible, as an unsigned short that can be set.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[vgw]
[obp]
[jcd(oad.All)]
internal interface IZoomPanSettings
{
    [fxe("zoomAndPan")]
    ushort ZoomAndPan { get; set; }
}

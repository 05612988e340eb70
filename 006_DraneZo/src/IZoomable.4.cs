/*
 * A COM-visible contract with one ushort ZoomAndPan property, tagged with the serial name
 * zoomAndPan.
 */
using System.Runtime.InteropServices;

[Exclude]
[yov]
[Provider(ProviderKind.Interface)]
[ComVisible(true)]
internal interface IZoomable
{
    [SerialName("zoomAndPan")]
    ushort ZoomAndPan
    {
        get;
        set;
    }
}

/// <summary>
/// Script-visible object with a readable and writable ushort ZoomAndPan property.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[ptc]
[pmt((kar)3)]
internal interface IZoomable {
    [odl("zoomAndPan")]
    ushort ZoomAndPan { get; set; }
}

/// <summary>
/// Exposes the SVG zoomAndPan value to script as a readable and writable ushort.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisible((CompatibilityLevel)3)]
internal interface ISvgViewport
{
    [DomName("zoomAndPan")]
    ushort ZoomAndPan { get; set; }
}

using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[Dispatch]
[ComPolicy(CompatibilityMode.Scriptable)]
internal interface IZoomPanControl
{
    /// <summary>
    /// Script sees this ushort property as zoomAndPan.
    /// </summary>
    [BindingName("zoomAndPan")]
    ushort ZoomAndPan { get; set; }
}

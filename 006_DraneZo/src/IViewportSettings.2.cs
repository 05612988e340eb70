/// <summary>
/// Exposes a readable and writable ushort property under the DOM name zoomAndPan.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Dom]
[JsAccess(JsExposureKind.Exposed)]
internal interface IViewportSettings
{
	[CssName("zoomAndPan")]
	ushort zoomAndPan { get; set; }
}

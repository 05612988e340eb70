/// <summary>
/// Exposes setTransform to scripts, taking an SvgMatrix.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[JsAccess(JsExposureKind.Public)]
internal interface ISvgTransformable
{
	[CssName("setTransform")]
	void SetTransform(SvgMatrix A_0);
}

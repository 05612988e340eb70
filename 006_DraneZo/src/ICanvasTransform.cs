/// <summary>
/// COM-visible, window-scoped interface whose one member is bound to setTransform and takes an
/// SvgMatrix.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[BrowserApi]
[Scope(ElementKind.Window)]
internal interface ICanvasTransform
{
	[Tag("setTransform")]
	void SetTransform(SvgMatrix matrix);
}

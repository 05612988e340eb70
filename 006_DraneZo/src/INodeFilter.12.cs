/// <summary>
/// NodeFilter exposed to scripts whose acceptNode returns a short verdict for a DomNode.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("NodeFilter")]
[JsAccess(JsExposureKind.Public)]
internal interface INodeFilter
{
	[CssName("acceptNode")]
	short AcceptNode(DomNode A_0);
}

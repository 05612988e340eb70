/// <summary>
/// Script-visible DOM interface exposing a read-only href property of type aawd.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[DomAttribute]
[JsAccessAttribute(JsExposureKind.IE10)]
internal interface IHrefLink {
	[CssNameAttribute("href")]
	aawd Href { get; }
}

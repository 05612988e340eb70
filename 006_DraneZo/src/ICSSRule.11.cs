/// <summary>
/// CSSRule with type, cssText, parentStyleSheet and parentRule under their DOM names; only cssText
/// has a setter.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("CSSRule")]
[JsAccess(JsExposureKind.Full)]
internal interface ICSSRule
{
	[CssName("type")]
	short Type { get; }

	[CssName("cssText")]
	string CssText { get; set; }

	[CssName("parentStyleSheet")]
	IMarkup ParentStyleSheet { get; }

	[CssName("parentRule")]
	ICSSRule ParentRule { get; }
}

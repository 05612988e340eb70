/// <summary>
/// CSSPageRule interface extending ICSSRule with a read-write selectorText and a read-only style
/// declaration.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("CSSPageRule")]
[JsAccess(JsExposureKind.Full)]
internal interface ICssPageRule : ICSSRule
{
	[CssName("selectorText")]
	string SelectorText
	{
		get;
		set;
	}

	[CssName("style")]
	ICssDeclaration Style
	{
		get;
	}
}

/// <summary>
/// CSS rule adding a read-only name and style declaration, each tagged with a lowercase CssName.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)][ComVisible][CssName("CSSMarginRule")][JsAccess(JsExposureKind.Full)]
internal interface ICssMarginRule : ICSSRule
{
	[CssName("name")] string Name { get; }
	[CssName("style")] ICssDeclaration Style { get; }

}

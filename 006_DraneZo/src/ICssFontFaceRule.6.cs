/// <summary>
/// CSS rule whose only added member is a read-only style declaration.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)][ComVisible][CssName("CSSFontFaceRule")][JsAccess(JsExposureKind.Full)]
internal interface ICssFontFaceRule : ICSSRule
{
	ICssDeclaration Style { get; }

}

/// <summary>
/// Exposes a font-face style rule to script under the binding name CSSFontFaceRule, adding to
/// ICssRule a get-only declaration block, so the block can't be replaced through this interface.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSFontFaceRule")]
[ElementType(ElementKind.Interface)]
internal interface ICSSFontFaceRule : ICssRule
{
	ICSSStyleDeclaration Style
	{
		get;
	}
}

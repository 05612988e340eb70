/// <summary>
/// CSS rule exposed to script as CSSFontFaceRule; it adds a read-only Style declaration to
/// ICssRule.
/// </summary>
[BindingName("CSSFontFaceRule")]
[Attribute2((IAttributeValue2)3)]
[Exposed]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface ICssFontFaceRule : ICssRule
{
	ICssStyleDeclaration Style
	{
		get;
	}
}

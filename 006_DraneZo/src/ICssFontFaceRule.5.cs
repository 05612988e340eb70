/*
 * COM-visible CSSFontFaceRule, a CSS rule whose only addition is a read-only Style declaration.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[DomProperty("CSSFontFaceRule")]
[ComVersionAttribute(ComVersion.Version3)]
internal interface ICssFontFaceRule : ICssRule
{
	ICssStyleDeclaration Style
	{
		get;
	}
}

/*
 * COM-visible CSSStyleRule: a CSS rule adding read-only selector text and a style declaration,
 * exposed under the DOM names selectorText and style.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[DomProperty("CSSStyleRule")]
[ComVersionAttribute(ComVersion.Version3)]
internal interface ICssStyleRule : ICssRule
{
	[DomProperty("selectorText")]
	string SelectorText
	{
		get;
	}

	[DomProperty("style")]
	ICssStyleDeclaration Style
	{
		get;
	}
}

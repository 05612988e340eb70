/*
 * Script binding for CSSPageRule: a CSS rule with settable selector text and a read-only style
 * declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Legacy]
[Binding("CSSPageRule")]
[ComponentFlags(SpecLevel.Level3)]
internal interface ICssPageRule : ICssRule
{
	[Binding("selectorText")]
	string SelectorText
	{
		get;
		set;
	}

	[Binding("style")]
	ICssStyleDeclaration Style
	{
		get;
	}
}

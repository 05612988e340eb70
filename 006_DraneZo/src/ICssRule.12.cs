/*
 * Base contract for CSS rules exposed to script. It has a short type code, editable cssText, and
 * read-only links to the owning style sheet and the parent rule.
 */
using System.Runtime.InteropServices;

#pragma warning disable CS1591
[ComVisible(true)]
[ElementMarker]
[ElementName("CSSRule")]
[ExtensionKind(ElementKind.Public)]
internal interface ICssRule
{
	[ElementName("type")]
	short RuleType
	{
		get;
	}

	[ElementName("cssText")]
	string CssText
	{
		get;
		set;
	}

	[ElementName("parentStyleSheet")]
	ICssStyleSheet ParentStyleSheet
	{
		get;
	}

	[ElementName("parentRule")]
	ICssRule ParentRule
	{
		get;
	}
}
#pragma warning restore CS1591

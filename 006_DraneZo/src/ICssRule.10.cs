/*
 * Script binding for CSSRule: a short numeric rule type, settable CSS text, and read-only links to
 * the owning style sheet and the parent rule.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Legacy]
[Binding("CSSRule")]
[ComponentFlags(SpecLevel.Level3)]
internal interface ICssRule
{
	[Binding("type")]
	short Type
	{
		get;
	}

	[Binding("cssText")]
	string CssText
	{
		get;
		set;
	}

	[Binding("parentStyleSheet")]
	ICssStyleSheet ParentStyleSheet
	{
		get;
	}

	[Binding("parentRule")]
	ICssRule ParentRule
	{
		get;
	}
}

/*
 * Models the CSS media rule DOM interface. The CssName attributes bind each member to its DOM
 * name, such as media, cssRules, insertRule (which returns a long) and deleteRule.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("CSSMediaRule")]
[Binding(DomVersion.Level3)]
internal interface ICssMediaRule : ICssRule
{
	[CssName("media")]
	IStringList Media { get; }

	[CssName("cssRules")]
	ICssRuleList CssRules { get; }

	[CssName("insertRule")]
	long InsertRule(string rule, long index);

	[CssName("deleteRule")]
	void DeleteRule(long index);
}

/*
 * Script binding for CSSMediaRule: a media string list, a nested rule list, and inserting or
 * deleting rules by a long index. Each TSName attribute sets the member name that scripts see.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[TSType]
[TSName("CSSMediaRule")]
[TSModuleOf(TSModule.Dom)]
internal interface ICssMediaRule : CssRule
{
	[TSName("media")]
	IStringList Media { get; }

	[TSName("cssRules")]
	ICssRuleList CssRules { get; }

	[TSName("insertRule")]
	long InsertRule(string rule, long index);

	[TSName("deleteRule")]
	void DeleteRule(long index);
}

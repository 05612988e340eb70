/*
 * Script-visible CSS keyframes rule with a read-only name and rule list, and methods that append,
 * delete and find keyframes by key string.
 */
using DraneZo;
using System.Runtime.InteropServices;


#pragma warning disable 1591

[ComVisible(true), DomInterface, JsName("CSSKeyframesRule"), ComInterfaceKind(VersionLevel.Level3)]
internal interface ICssKeyframesRule : ICssRule
{
	string Name
	{
		get;
	}
	CssRuleList CSSRules
	{
		get;
	}
	void DeleteRule(string key);
	void AppendRule(string rule);
	ICssKeyframe FindRule(string key);
}
#pragma warning restore 1591

/*
 * COM-visible style sheet contract built on IMediaRule that exposes its owning rule and its rule
 * list, and inserts or deletes rules by integer index.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[DomProperty("CSSStyleSheet")]
[ComVersion(ComVersion.Version3)]
internal interface CSSStyleSheet : IMediaRule
{
	[DomProperty("ownerRule")]
	[Browser]
	ICssRule OwnerRule
	{
		get;
	}

	[DomProperty("cssRules")]
	CSSRuleList CssRules
	{
		get;
	}

	[DomProperty("insertRule")]
	long InsertRule(string rule, int index);

	[DomProperty("deleteRule")]
	void DeleteRule(int index);
}

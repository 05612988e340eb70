/// <summary>
/// Script-facing CSSStyleSheet node exposing an optional owner rule and its rule list. Rules are
/// inserted and deleted by integer index, and insertRule takes the rule text and returns a long.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]

[Exposed]

[DomName("CSSStyleSheet")]

[ApiVersion(ApiVersionKind.Level3)]

internal interface ICssStyleSheet : INode2

{
	[DomName("ownerRule")]

	[Optional]

	ICssRule OwnerRule

	{
		get;
	}

	[DomName("cssRules")]

	ICssRuleList CssRules

	{
		get;
	}

	[DomName("insertRule")]

	long InsertRule(string rule, int index);

	[DomName("deleteRule")]

	void DeleteRule(int index);

}

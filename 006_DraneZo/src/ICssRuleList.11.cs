/// <summary>
/// CSSRuleList interface: an enumerable of ICSSRule items with a read-only length and an int
/// indexer.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("CSSRuleList")]
[JsAccess(JsExposureKind.Full)]
internal interface ICssRuleList : System.Collections.Generic.IEnumerable<ICSSRule>
{
	[CssName("length")]
	int Length
	{
		get;
	}

	/// <summary>
	/// IndexerName makes the indexer show up to reflection and other .NET languages as a property
	/// named Item.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	[CssName("item")]
	[xso]
	ICSSRule this[int index]
	{
		get;
	}
}

/*
 * Script-visible rule list that can be counted, indexed by position and enumerated as ICssRule
 * items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.ComVisible(true)]
[WebIdl]
[JsName("CSSRuleList")]
[InterfaceVersion(VersionKind.Version3)]
internal interface CSSRuleList : IEnumerable<ICssRule>, IEnumerable
{
	[JsName("length")]
	int Length
	{
		get;
	}

	/// <summary>
	/// The CLR indexer is named Item, and script sees it as item.
	/// </summary>
	[IndexerName("Item")]
	[JsName("item")]
	[NamespaceUri]
	ICssRule this[int index]
	{
		get;
	}
}

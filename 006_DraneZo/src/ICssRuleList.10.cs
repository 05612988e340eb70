/*
 * Script binding for CSSRuleList: an enumerable of rules with a length and an integer indexer
 * bound to script as item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Legacy]
[Binding("CSSRuleList")]
[ComponentFlags(SpecLevel.Level3)]
internal interface ICssRuleList : IEnumerable<ICssRule>, IEnumerable
{
	[Binding("length")]
	int Length
	{
		get;
	}

	[Binding("item")]
	[NodeResult]
	ICssRule this[int index]
	{
		get;
	}
}

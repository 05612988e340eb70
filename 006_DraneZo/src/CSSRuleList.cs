/*
 * Script-visible list of CSS rules with a length and an index getter, both exposed under script
 * binding names, and enumerable over ICssRule.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementAttribute]
[BindingName("CSSRuleList")]
[ComPolicy(CompatibilityMode.Both)]
internal interface CSSRuleList : IEnumerable<ICssRule>, System.Collections.IEnumerable
{
	[BindingName("length")]
	int Length { get; }

	/// <summary>
	/// IndexerName keeps the CLR name of the indexer as Item, the same name as its script binding.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	[BindingName("item")]
	[JsNullable]
	ICssRule this[int index] { get; }
}

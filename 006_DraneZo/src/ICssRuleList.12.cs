/*
 * Read-only, enumerable list of CSS rules with an int length and an item indexer.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable CS1591
[ComVisible(true)]
[ElementMarker]
[ElementName("CSSRuleList")]
[ExtensionKind(ElementKind.Public)]
internal interface ICssRuleList : IEnumerable<ICssRule>, System.Collections.IEnumerable
{
	[ElementName("length")]
	int Length
	{
		get;
	}

	/// <summary>
	/// Marked CanBeNull, so callers must check the returned rule for null.
	/// </summary>
	[IndexerName("Item")]
	[ElementName("item")]
	[CanBeNull]
	ICssRule this[int index] { get; }
}
#pragma warning restore CS1591

/*
 * Script-facing CSS rule list: a read-only, enumerable sequence of ICssRule2 with a length and an
 * integer indexer, which the DomName attribute publishes as item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[ElementMarker]
[DomName("CSSRuleList")]
[Config(ElementFlags.Html | ElementFlags.Svg)]
internal interface ICSSRuleList : IEnumerable<ICssRule2>, IEnumerable
{
	[DomName("length")]
	int Length { get; }

	[IndexerName("Item")]
	[DomName("item")]
	[efo]
	ICssRule2 this[int index] { get; }
}

/*
 * COM-visible, read-only list of CSS rules exposed to script through the DOM names length and
 * item, and also enumerable both generically and non-generically.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[DomProperty("CSSRuleList")]
[ComVersion(ComVersion.Version3)]
internal interface CSSRuleList : IEnumerable<ICssRule>, System.Collections.IEnumerable
{
	[DomProperty("length")]
	int Length
	{
		get;
	}

	[DomProperty("item")]
	[Browser]
	ICssRule this[int index]
	{
		get;
	}
}

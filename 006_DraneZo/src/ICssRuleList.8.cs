/*
 * Script-visible, read-only CSS rule list serialized as CSSRuleList, with a length, item access by
 * index, and enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("CSSRuleList")]
[Provider(ProviderKind.Script)]
internal interface ICssRuleList : IEnumerable<ICssRule2>, IEnumerable
{
	[SerialName("length")]
	int Length
	{
		get;
	}

	[SerialName("item")]
	[pcp]
	ICssRule2 this[int index]
	{
		get;
	}
}

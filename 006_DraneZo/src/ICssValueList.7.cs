/*
 * COM-visible DOM list serialized as CSSValueList, with a read-only length and an int indexer
 * named item.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("CSSValueList")]
[Provider(ProviderKind.Dom)]
internal interface ICssValueList
{
	[SerialName("length")]
	int Length
	{
		get;
	}

	[SerialName("item")]
	CssValue this[int p0]
	{
		get;
	}
}

/*
 * Yields eight fixed content items in set order; as an iterator, each enumeration builds new
 * instances instead of reusing earlier ones.
 */
using System.Collections.Generic;

internal static class DefaultItemFactory
{
	internal static IEnumerable<ContentItem> CreateItems()
	{
		yield return new DefaultFirstItem();
		yield return new DefaultSecondItem();
		yield return new DefaultItemThird();
		yield return new DefaultItemFourth();
		yield return new DefaultItemFifth();
		yield return new DefaultItemSixth();
		yield return new DefaultItemSeventh();
		yield return new DefaultItemEighth();
	}
}

/*
 * Yields four content items; only BookmarkNode receives the caller's source, the rest are built
 * without arguments.
 */
using System.Collections.Generic;

internal static class StaticItemFactory
{
	internal static IEnumerable<ContentItem> CreateItems(DocumentSource source)
	{
		yield return new BookmarkNode(source);
		yield return new CellNode();
		yield return new DefaultItemThird();
		yield return new DefaultItemEighth();
	}
}

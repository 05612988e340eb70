/*
 * Document node and item source that processes lists of source regions, tests them for items,
 * extracts ranges, and reads or writes values by item key.
 */
#pragma warning disable 1591
internal interface IItemProcessor : IDocumentNode5, IItemSource
{
	System.Collections.Generic.List<ISourceRegion> ProcessItems(System.Collections.Generic.List<ISourceRegion> items);
	/// <summary>
	/// The overloads with a start index are offset variants of the whole-list ProcessItems and
	/// HasItems calls.
	/// </summary>
	System.Collections.Generic.List<ISourceRegion> ProcessItems(System.Collections.Generic.List<ISourceRegion> items, int start);
	/// <summary>
	/// Reads return a string while writes take an ItemValue, so the two sides are typed
	/// differently.
	/// </summary>
	string GetKeyValue(ItemKey key);
	void SetKeyValue(ItemKey key, ItemValue value);
	bool HasItems(System.Collections.Generic.List<ISourceRegion> items);
	bool HasItems(System.Collections.Generic.List<ISourceRegion> items, int start);
	System.Collections.Generic.List<ISourceRegion> ExtractRange(System.Collections.Generic.List<ISourceRegion> items, int start, int count);
}

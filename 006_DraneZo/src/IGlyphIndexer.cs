/// <summary>
/// Assigns ushort indexes to elements and to node options, and reports a total count as a ulong;
/// the return type limits each index to the range 0 to 65535.
/// </summary>
internal interface IGlyphIndexer
{
	ushort GetElementIndex(ElementNode element);

	ushort GetOptionsIndex(INodeOptions options);

	ulong GetCount();
}

/*
 * Presents four block sources as named child entries in field order, and reports an empty table
 * list.
 */
using System.Collections.Generic;

internal sealed class EntryCollection : IBlockProvider
{
	private BlockSource firstBlock;

	private BlockSource secondBlock;

	private BlockSource thirdBlock;

	private BlockSource fourthBlock;

	/// <summary>
	/// Builds a new four-entry array on each call; a field that is null is passed on as a null
	/// provider rather than skipped.
	/// </summary>
	public ChildNode[] GetGlyphs()
	{
		List<ChildNode> list = new List<ChildNode>();
		list.Add(new ChildNode(StringTable5.Lookup(-844748791), (IBlockProvider)firstBlock));
		list.Add(new ChildNode(StringTable5.Lookup(-844736838), (IBlockProvider)secondBlock));
		list.Add(new ChildNode(StringTable5.Lookup(-844726677), (IBlockProvider)thirdBlock));
		list.Add(new ChildNode(StringTable5.Lookup(-844726658), (IBlockProvider)fourthBlock));
		return list.ToArray();
	}

	public QualifiedName2[] GetTables()
	{
		return new QualifiedName2[0];
	}
}

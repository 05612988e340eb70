/*
 * Appends kyo items to the last dpk chunk and flattens every chunk's items back out in list order.
 */
using System.Collections.Generic;

internal sealed class ChunkCollector
{
	private List<dpk> chunks;

	internal void AddItems(List<kyo> items)
	{
		// Always targets the last chunk; an empty list makes the index -1 and the indexer throws.
		this.chunks[this.chunks.Count - 1].bdhy(items);
	}

	internal List<kyo> CollectItems()
	{
		List<kyo> list = new List<kyo>();
		foreach (dpk chunk in this.chunks)
		{
			list.AddRange(chunk.bdhz());
		}
		return list;
	}
}

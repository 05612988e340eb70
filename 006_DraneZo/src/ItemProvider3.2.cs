/*
 * Holds the owning element and a list of tree nodes; GetItem returns null for every position.
 */
using System.Collections.Generic;

internal sealed class ItemProvider3 : ElementHost
{
	private List<ITreeNode> items;

	public ItemProvider3(ElementSource owner, List<ITreeNode> nodes)
		: base((ElementBase4)owner)
	{
		items = nodes;
	}

	public GraphNodeBase GetItem(int position)
	{
		return null;
	}
}

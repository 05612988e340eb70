/*
 * Supplies three container items, with the document walker last, plus one document-bound file
 * entry; content items are inherited.
 */
using System.Collections.Generic;

internal sealed class LeafItemProvider : DocumentSource
{
	protected override IEnumerable<IContainerItem> GetContainerItems()
	{
		yield return new LeafFirstItem();
		yield return new FinalItem();
		yield return new NodeWalker(GetDocument());
	}

	protected override IEnumerable<IEntryItem> GetEntryItems()
	{
		yield return new FileEntryNode(GetDocument());
	}
}

/*
 * Supplies a single NodeWalker container item and a single LinkNode entry item, both built from
 * the current document.
 */
using System.Collections.Generic;

internal sealed class ItemSequenceProvider : DocumentSource
{
	protected override IEnumerable<IContainerItem> GetContainerItems()
	{
		yield return new NodeWalker(GetDocument());
	}

	protected override IEnumerable<IEntryItem> GetEntryItems()
	{
		yield return new LinkNode(GetDocument());
	}
}

/*
 * Supplies one document walker as its container item and one document-bound field node as its
 * entry item.
 */
using System.Collections.Generic;

internal sealed class SimpleItemProvider : DocumentSource
{
	protected override IEnumerable<IContainerItem> GetContainerItems()
	{
		yield return new NodeWalker(GetDocument());
	}

	protected override IEnumerable<IEntryItem> GetEntryItems()
	{
		yield return new FieldNode(GetDocument());
	}
}

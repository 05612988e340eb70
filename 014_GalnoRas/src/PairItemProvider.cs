/*
 * Supplies one document walker container item and two entry items, a field node then a report ban,
 * both document-bound.
 */
using System.Collections.Generic;

internal sealed class PairItemProvider : DocumentSource
{
	protected override IEnumerable<IContainerItem> GetContainerItems()
	{
		yield return new NodeWalker(GetDocument());
	}

	protected override IEnumerable<IEntryItem> GetEntryItems()
	{
		yield return new FieldNode(GetDocument());
		yield return new ReportBan(GetDocument());
	}
}

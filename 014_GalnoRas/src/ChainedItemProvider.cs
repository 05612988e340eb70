/*
 * Supplies three container items and two entry items, built afresh on every enumeration; content
 * items are left to the base class.
 */
using System.Collections.Generic;

internal sealed class ChainedItemProvider : DocumentSource
{
	protected override IEnumerable<IContainerItem> GetContainerItems()
	{
		yield return new ContentBlock();
		yield return new NodeWalker(GetDocument());
		yield return new FinalItem();
	}

	protected override IEnumerable<IEntryItem> GetEntryItems()
	{
		yield return new ReportRecord(GetDocument());
		yield return new ReportBan(GetDocument());
	}
}

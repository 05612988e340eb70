/*
 * Supplies four container items with the document walker third, and two document-bound entry
 * items: a report record, then a child node walker.
 */
using System.Collections.Generic;

internal sealed class ReportItemProvider : DocumentSource
{
	protected override IEnumerable<IContainerItem> GetContainerItems()
	{
		yield return new NullFirstItem();
		yield return new NullSecondItem();
		yield return new NodeWalker(GetDocument());
		yield return new FinalItem();
	}

	protected override IEnumerable<IEntryItem> GetEntryItems()
	{
		yield return new ReportRecord(GetDocument());
		yield return new ChildNodeWalker(GetDocument());
	}
}

/*
 * Supplies six content items, two of them built from the document, and one entry item; its
 * container sequence is empty.
 */
using System.Collections.Generic;

internal sealed class ExtendedItemProvider : DocumentSource
{
	protected override IEnumerable<ContentItem> GetContentItems()
	{
		// GetDocument() is called once per bound item, at the moment enumeration reaches it.
		yield return new NodeWalker(GetDocument());
		yield return new BookmarkNode(GetDocument());
		yield return new ChainedSecondItem();
		yield return new ExtendedItem();
		yield return new ExtendedSecondItem();
		yield return new DefaultItemThird();
	}

	protected override IEnumerable<IEntryItem> GetEntryItems()
	{
		yield return new ReportBan(GetDocument());
	}

	protected override IEnumerable<IContainerItem> GetContainerItems()
	{
		yield break;
	}
}

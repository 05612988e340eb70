/*
 * Supplies six content items, two entry items and four container items; only BookmarkNode,
 * NodeWalker and the two Ban items receive the document.
 */
using System.Collections.Generic;

internal sealed class MultiStepProvider : DocumentSource
{
	protected override IEnumerable<ContentItem> GetContentItems()
	{
		yield return new MultiStepFirstItem();
		yield return new DefaultItemFourth();
		yield return new DefaultItemFifth();
		yield return new BookmarkNode(GetDocument());
		yield return new MultiStepSecondItem();
		yield return new MultiStepThirdItem();
	}

	protected override IEnumerable<IEntryItem> GetEntryItems()
	{
		yield return new BanFirstItem(GetDocument());
		yield return new BanSecondItem(GetDocument());
	}

	protected override IEnumerable<IContainerItem> GetContainerItems()
	{
		// Items come out in the written order, so consumers see NullFirstItem before the walker
		// and CellNode last.
		yield return new NullFirstItem();
		yield return new NodeWalker(GetDocument());
		yield return new FinalItem();
		yield return new CellNode();
	}
}
